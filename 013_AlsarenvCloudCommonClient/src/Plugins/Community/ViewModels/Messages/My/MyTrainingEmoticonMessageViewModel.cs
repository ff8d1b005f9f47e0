/*
 * Shows a training emoticon sent by the current user. The code, tip and image bytes are copied
 * from the supplied EmoticonInfo. The given userName is displayed in place of the translated
 * "Myself" unless it is null.
 */
using Alsaren.vCloud.Chat.Emoticons;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    public class MyTrainingEmoticonMessageViewModel : MyMessageBaseViewModel, IEmoticonMessageViewModel
    {
        public string Code { get; }
        public string Tip { get; }
        public byte[] ImageBytes { get; }

		public MyTrainingEmoticonMessageViewModel(LocalMessage message, EmoticonInfo emoticonInfo, string userName)
			: base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId, userName)
		{
			Code = emoticonInfo.Code;
			Tip = emoticonInfo.Tip;
			ImageBytes = emoticonInfo.ImageBytes;
		}

		protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
			// No send parameter is built for this type. A resend triggered by the base OnTouch
			// hands null to IMessageManager.SendMessage.
			return null;
        }
    }
}
