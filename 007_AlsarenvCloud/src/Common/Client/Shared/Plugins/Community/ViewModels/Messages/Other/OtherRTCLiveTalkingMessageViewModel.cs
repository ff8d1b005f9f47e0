/*
 * Shows an RTC live-talking message sent by another user as text, in the same way as the plain
 * live-talking view model but using the RTC parameter helpers. Text stays null when parsing fails,
 * while IsSpeech is evaluated separately from the same content.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other
{
    internal class OtherRTCLiveTalkingMessageViewModel : UserMessageBaseViewModel, ITextMessageViewModel
    {
        public string Text { get; }
        public bool IsSpeech { get;}

        public OtherRTCLiveTalkingMessageViewModel(LocalMessage message, string userId, string userName,
            byte[] userAvatar)
            : base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            if (RTCLiveTalkingMessageParameter.TryParseContent(message.Content, out var content))
            {
                Text = content;
            }

            IsSpeech = RTCLiveTalkingMessageParameter.TryParseIsSpeech(message.Content);
        }
    }
}
