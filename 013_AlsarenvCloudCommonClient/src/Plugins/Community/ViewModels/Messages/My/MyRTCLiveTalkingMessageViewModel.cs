/*
 * Shows an RTC live-talking record sent by the current user as text. The parsed content becomes
 * Text, and IsSpeech is read separately from the same raw content. Only Text is sent again on
 * resend, and touch uses the base behaviour: it resends on SendFail or NoPermissionSpeaking.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    public class MyRTCLiveTalkingMessageViewModel : MyMessageBaseViewModel, ITextMessageViewModel
    {
        public string Text { get; }
        public bool IsSpeech { get; }


        public MyRTCLiveTalkingMessageViewModel(LocalMessage message)
            : base(message.TableId, message.Id, message.UpdateTime,message.SenderId, message.Status, message.TransferId)
        {
            string content;
            // If parsing fails, Text stays null, and a resend then carries null text.
            if (RTCLiveTalkingMessageParameter.TryParseContent(message.Content, out content))
            {
                Text = content;
            }
            IsSpeech = RTCLiveTalkingMessageParameter.TryParseIsSpeech(message.Content);
        }

        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            return new RTCLiveTalkingMessageParameter(messageId, chatTableId,  Text);
        }

    }
}
