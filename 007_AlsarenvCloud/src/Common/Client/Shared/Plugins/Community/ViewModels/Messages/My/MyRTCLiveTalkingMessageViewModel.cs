/*
 * Wraps an RTC live-talking message sent by the current account as a text chat item. Text and
 * IsSpeech are parsed separately from the same stored content, so IsSpeech is set even when no
 * text parses. GetMessageParameter rebuilds the content from Text alone.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    class MyRTCLiveTalkingMessageViewModel : MyMessageBaseViewModel, ITextMessageViewModel
    {
        public string Text { get; }

        public bool IsSpeech { get; }

        public MyRTCLiveTalkingMessageViewModel(LocalMessage message) :
           base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId)
        {
            if (RTCLiveTalkingMessageParameter.TryParseContent(message.Content, out string text))
            {
                this.Text = text;
            }

            this.IsSpeech = RTCLiveTalkingMessageParameter.TryParseIsSpeech(message.Content);

        }

        /// <summary>
        /// Only Text goes back into the parameter; IsSpeech is not passed on.
        /// </summary>
        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            return new RTCLiveTalkingMessageParameter(messageId, chatTableId, Text);
        }
    }
}
