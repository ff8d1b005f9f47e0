/*
 * Shows a received emoticon in a training session. Code, tip and image bytes are copied from the
 * given EmoticonInfo. The isManager flag is passed on as the base class's canForbidSpeaking flag.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Interfaces;
    using Managers.Interfaces.Data;

    public class OtherTrainingEmoticonMessageViewModel : OtherTrainingMessageBaseViewModel
        , IEmoticonMessageViewModel
    {
        public string Code { get; }

        public string Tip { get; }

        public byte[] ImageBytes { get; }

        public OtherTrainingEmoticonMessageViewModel(LocalMessage message, Chat.Emoticons.EmoticonInfo emoticonInfo,
            string userId, string userName, bool isManager) :
            base(message.TableId, message.Id, message.UpdateTime, userId, userName, isManager)
        {
            Code = emoticonInfo.Code;
            Tip = emoticonInfo.Tip;
            ImageBytes = emoticonInfo.ImageBytes;
        }
    }
}
