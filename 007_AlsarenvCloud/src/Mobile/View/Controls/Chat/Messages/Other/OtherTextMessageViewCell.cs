/*
 * Text-message chat cell under the Other namespace, built on UserMessageBaseViewCell and exposing
 * the same kind of bindable Text string.
 */
using Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    class OtherTextMessageViewCell : UserMessageBaseViewCell
    {
        /// <summary>
        /// Registered with this type as owner, so it is a separate property from the My cell's
        /// TextProperty.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(OtherTextMessageViewCell),null,BindingMode.OneWay,null,null,null,null,null);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public OtherTextMessageViewCell()
        {
        }
    }
}
