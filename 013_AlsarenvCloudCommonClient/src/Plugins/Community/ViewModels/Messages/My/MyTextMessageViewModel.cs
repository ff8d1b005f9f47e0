/*
 * A plain text message sent by the current user. The content is parsed into Text at construction
 * and sent back as a TextMessageParameter on resend. Touch uses the base behaviour: it resends on
 * SendFail or NoPermissionSpeaking.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    public class MyTextMessageViewModel : MyMessageBaseViewModel, ITextMessageViewModel
    {
        private string _text;
        public string Text
        {
            get
            {
                return this._text;
            }
            protected set
            {
                // The "Text" change is raised only when the value actually differs. The setter is
                // protected, so only this class and its subclasses can change it.
                if (this._text != value)
                {
                    this._text = value;
                    this.OnPropertyChanged("Text");
                }
            }
        }

        public MyTextMessageViewModel(LocalMessage message)
            : base(message.TableId, message.Id, message.UpdateTime,message.SenderId, message.Status, message.TransferId)
        {
            string content;
            // If parsing fails, Text stays null, and a resend sends null text.
            if (TextMessageParameter.TryParseContent(message.Content, out content))
            {
                Text = content;
            }
        }

        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            return new TextMessageParameter(messageId, chatTableId,  Text);
        }

    }
}
