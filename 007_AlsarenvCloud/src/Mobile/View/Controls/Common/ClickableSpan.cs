/*
 * A Span inside formatted text that turns taps into either a Command execution or a Click event.
 * Unlike ClickableLabel it has no enabled check, so every tap goes straight to the ClickHelper
 * double-click filter.
 */
using System;
using System.Windows.Input;

using Alsaren.vCloud.Mobile.Utilities;

using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    class ClickableSpan : Span
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(ClickableSpan), null,
           BindingMode.TwoWay);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        public event EventHandler Click;

        private readonly ClickHelper _clickHelper = new ClickHelper();
        public ClickableSpan()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;
            // Each single tap fires Tapped. Rapid repeats are left to ClickHelper to drop.
            tapGestureRecognizer.NumberOfTapsRequired = 1;

            GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // There is no IsEnabled guard here, so taps are filtered only by ClickHelper.
            if (_clickHelper.IsDoubleClick())
                return;

            // When a Command is bound it runs with a null parameter, and Click is not raised.
            if (Command != null)
            {
                Command.Execute(null);
            }
            else
            {
                OnClick();
            }
        }

        /// <summary>
        /// An override that skips the base call stops Click from being raised.
        /// </summary>
        protected virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
