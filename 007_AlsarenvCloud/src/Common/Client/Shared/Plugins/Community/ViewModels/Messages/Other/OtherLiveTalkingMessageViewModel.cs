/*
 * Shows a live-talking message sent by another user as text. Text is set only when the content
 * parses and stays null otherwise. IsSpeech is read from the same content on its own, so it can be
 * true even when Text is null.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other
{
    internal class OtherLiveTalkingMessageViewModel : UserMessageBaseViewModel, ITextMessageViewModel
    {
        public string Text { get; }
        public bool IsSpeech { get;}

        public OtherLiveTalkingMessageViewModel(LocalMessage message, string userId, string userName,
            byte[] userAvatar)
            : base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            if (LiveTalkingMessageParameter.TryParseContent(message.Content, out var content))
            {
                Text = content;
            }

            IsSpeech = LiveTalkingMessageParameter.TryParseIsSpeech(message.Content);
        }
    }
}
