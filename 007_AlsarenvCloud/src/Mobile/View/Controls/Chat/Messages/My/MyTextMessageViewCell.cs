/*
 * Text-message chat cell under the My namespace, adding a bindable Text string to its base cell.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My
{
    class MyTextMessageViewCell : MyMessageBaseViewCell
    {
        /// <summary>
        /// Defaults to null, and OneWay means changes flow only from the binding source to the
        /// cell.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(MyTextMessageViewCell),null,BindingMode.OneWay,null,null,null,null,null);

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
