/*
 * Turns a picked image or a recorded audio file into an outgoing chat message. Each method
 * generates a message id, builds a local media object from the source path, and stores it through
 * the local data manager. It sends a parameter built from that object's paths through the message
 * manager only when the required absolute paths are non-blank. SendMessageContext pairs a content
 * parameter with a LocalMessage.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    /// <summary>
    /// Holds a message content parameter together with the local message it belongs to; both are
    /// set once in the constructor.
    /// </summary>
    internal class SendMessageContext
    {
        public IMessageContentParameter Parameter { get; }

        public Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.LocalMessage Message { get; }

        public SendMessageContext(IMessageContentParameter parameter, Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.LocalMessage message)
        {
            Parameter = parameter;

            Message = message;
        }
    }

    internal class SendMessageHelper
    {
        public static void SendImageMessage(string chatTableId, string originalImagePath)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            // The same generated id is used for the stored local object and for the outgoing
            // parameter, which ties the two together.
            var messageId = IdHelper.Generate<string>();

            var userPickedImage = new UserPickedImage(messageId, originalImagePath, chatTableId);

            localDataManager.Store(userPickedImage);

            // If either absolute path is null, empty or whitespace, nothing is sent and no error
            // is raised, even though the picked image was already stored.
            if (!string.IsNullOrWhiteSpace(userPickedImage.AbsoluteNewImagePath) && !string.IsNullOrWhiteSpace(userPickedImage.AbsolutePreviewImagePath))
            {
                var messageManager = AppManager.Instance.GetManager<IMessageManager>();

                messageManager.SendMessage(new ImageMessageParameter(messageId, chatTableId, userPickedImage.RelativePreviewImagePath, userPickedImage.RelativeNewImagePath, userPickedImage.AbsolutePreviewImagePath, userPickedImage.AbsoluteNewImagePath));
            }
        }

        public static void SendAudioMessage(string chatTableId, float durationSeconds, string originalAudioPath)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            var messageId = IdHelper.Generate<string>();

            var userRecordAudio = new UserRecordAudio(messageId, originalAudioPath, chatTableId);

            localDataManager.Store(userRecordAudio);

            // Sending depends only on the absolute audio path; when it is blank the message is
            // skipped silently and durationSeconds goes unused.
            if (!string.IsNullOrWhiteSpace(userRecordAudio.AbsoluteAudioPath))
            {
                var messageManager = AppManager.Instance.GetManager<IMessageManager>();

                messageManager.SendMessage(new AudioMessageParameter(messageId, chatTableId, userRecordAudio.RelativeAudioPath, durationSeconds, userRecordAudio.AbsoluteAudioPath));
            }
        }
    }
}
