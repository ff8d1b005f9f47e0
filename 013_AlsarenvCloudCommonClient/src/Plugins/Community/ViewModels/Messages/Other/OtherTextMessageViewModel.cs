/*
 * Shows a received plain text message. The constructor parses the message content, and Text stays
 * null when parsing fails. Text has a guarded protected setter that raises a change only when the
 * value differs.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Interfaces;
    using Managers;
    using Managers.Interfaces.Data;

    public class OtherTextMessageViewModel : UserMessageBaseViewModel, ITextMessageViewModel
    {
        private string _text;

        public string Text
        {
            get => _text;

            protected set
            {
                if (_text == value)
                {
                    return;
                }

                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        public OtherTextMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar) :
            base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            if (Managers.vCloudClient.TextMessageParameter.TryParseContent(message.Content, out string text))
            {
                Text = text;
            }
        }
    }
}
