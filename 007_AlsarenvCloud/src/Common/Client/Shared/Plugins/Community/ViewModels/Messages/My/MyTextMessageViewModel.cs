/*
 * Shows a text message the user sent. The text is parsed from the message content in the
 * constructor, and a resend rebuilds the content from Text.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    internal class MyTextMessageViewModel : MyMessageBaseViewModel, ITextMessageViewModel
    {
        private string _text;
        public string Text
        {
            get => _text;
            protected set
            {
                // A change notification is raised only when the text actually changes.
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged(nameof(Text));
                }
            }
        }

        public MyTextMessageViewModel(LocalMessage message) : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId)
        {
            // When parsing fails, Text stays null and a resend carries null text.
            if(TextMessageParameter.TryParseContent(message.Content,out var content))
                Text = content;
        }

        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            return new TextMessageParameter(messageId, chatTableId, Text);
        }
    }
}
