/*
 * A Label that turns taps into either a Command execution or a Click event. It drops taps while
 * disabled and those that ClickHelper reports as double clicks, as ClickableItem does.
 */
using System;
using System.Windows.Input;

using Alsaren.vCloud.Mobile.Utilities;

using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    class ClickableLabel : Label
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(ClickableLabel), null,
           BindingMode.TwoWay);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        public event EventHandler Click;

        private readonly ClickHelper _clickHelper = new ClickHelper();
        /// <summary>
        /// The recognizer goes on the label itself, so the whole label area is tappable.
        /// </summary>
        public ClickableLabel()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnTapped;

            GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void OnTapped(object sender, EventArgs e)
        {
            // Disabled labels return before ClickHelper is consulted.
            if (!IsEnabled)
                return;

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
