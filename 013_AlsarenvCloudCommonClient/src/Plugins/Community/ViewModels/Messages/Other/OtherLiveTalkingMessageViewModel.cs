/*
 * Shows a received live-call notice as a text message. Text comes from the content when it parses,
 * and stays null otherwise. IsSpeech is parsed separately from the same content, so it is set even
 * when the text parse fails.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Interfaces;
    using Managers;
    using Managers.Interfaces;
    using Managers.Interfaces.Data;

    public class OtherLiveTalkingMessageViewModel : UserMessageBaseViewModel, ITextMessageViewModel
    {
        public string Text { get; }

        public bool IsSpeech { get; }

        public OtherLiveTalkingMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar) :
            base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            if (Managers.vCloudClient.LiveTalkingMessageParameter.TryParseContent(message.Content, out string text))
            {
                Text = text;
            }

            IsSpeech = Managers.vCloudClient.LiveTalkingMessageParameter.TryParseIsSpeech(message.Content);
        }
    }
}
