/*
 * Shows a received RTC live-call notice as a text message. Text is set only when the RTC parameter
 * parses the content. IsSpeech is read independently from the same content, so each value can be
 * set without the other.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Interfaces;
    using Managers;
    using Managers.Interfaces;
    using Managers.Interfaces.Data;

    public class OtherRTCLiveTalkingMessageViewModel : UserMessageBaseViewModel, ITextMessageViewModel
    {
        public string Text { get; }

        public bool IsSpeech { get; }

        public OtherRTCLiveTalkingMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar) :
            base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            if (Managers.vCloudClient.RTCLiveTalkingMessageParameter.TryParseContent(message.Content, out string text))
            {
                Text = text;
            }

            IsSpeech = Managers.vCloudClient.RTCLiveTalkingMessageParameter.TryParseIsSpeech(message.Content);                
        }
    }
}
