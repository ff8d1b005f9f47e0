/*
 * Gives a list cell a destructive "Delete" context action on iOS only. The action forwards the
 * row's data to a bindable DeleteCommand. On other platforms no action is added, so the command is
 * never invoked from this cell.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    internal class DeletedViewCell : ViewCell
    {
        public static readonly BindableProperty DeleteCommandProperty = BindableProperty.Create(nameof(DeleteCommand), typeof(ICommand), typeof(DeletedViewCell), null, BindingMode.TwoWay);

        public ICommand DeleteCommand
        {
            get => (ICommand)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

		private readonly ClickHelper _clickHelper = new ClickHelper();

		public DeletedViewCell()
        {
            if (Device.RuntimePlatform == "iOS")
            {
                MenuItem item = new MenuItem { Text = TranslateHelper.Translate("Delete"), IsDestructive = true };
                // Binding "." makes the parameter the cell's whole binding context, which is the
                // row's item.
                item.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));
                item.Clicked += OnDelete;

                ContextActions.Add(item);
            }
        }

        private void OnDelete(object sender, EventArgs e)
        {
			// Taps that _clickHelper flags are dropped, so the command does not run twice for one
			// gesture.
			if (_clickHelper.IsDoubleClick()) return;

			DeleteCommand?.Execute(((MenuItem)sender).CommandParameter);
        }
    }
}
