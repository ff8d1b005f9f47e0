/*
 * Static entry points for sending a picked image, recorded audio or picked video into a chat. Each
 * one generates a new message id, wraps the source file in a user media object and stores it
 * locally. Only if that produced the needed absolute paths does it build a message parameter and
 * pass it to the message manager. Storing happens first, so a failed check leaves the media stored
 * but unsent, with no error raised.
 */
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class SendMessageHelper
    {
        /// <summary>
        /// Send image message
        /// </summary>
        public static void SendImageMessage(string chatTableId, string originalImagePath)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            // The same id names the local media and the outgoing message, linking the two.
            var messageId = IdHelper.Generate<string>();
            var pickedImage = new UserPickedImage(messageId, originalImagePath, chatTableId);
            localDataManager.Store(pickedImage);
            // Both the new and preview paths must be non-blank; otherwise nothing is sent.
            if (!string.IsNullOrWhiteSpace(pickedImage.AbsoluteNewImagePath) && !string.IsNullOrWhiteSpace(pickedImage.AbsolutePreviewImagePath))
            {
                AppManager.Instance.GetManager<IMessageManager>().SendMessage(new ImageMessageParameter(
                    messageId, chatTableId,
                    pickedImage.RelativePreviewImagePath, pickedImage.RelativeNewImagePath,
                    pickedImage.AbsolutePreviewImagePath, pickedImage.AbsoluteNewImagePath));
            }
        }

        /// <summary>
        /// Send audio message
        /// </summary>
        public static void SendAudioMessage(string chatTableId, float durationSeconds, string originalAudioPath)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            var messageId = IdHelper.Generate<string>();
            var pickedAudio = new UserRecordAudio(messageId, originalAudioPath, chatTableId);
            localDataManager.Store(pickedAudio);
            // A blank audio path means no message is sent; durationSeconds is forwarded unchecked.
            if (!string.IsNullOrWhiteSpace(pickedAudio.AbsoluteAudioPath))
            {
                AppManager.Instance.GetManager<IMessageManager>().SendMessage(new AudioMessageParameter(
                    messageId, chatTableId, pickedAudio.RelativeAudioPath, durationSeconds,
                    pickedAudio.AbsoluteAudioPath));
            }
        }

        public static void SendVideoMessage(string chatTableId, string originalVideoPath)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            var messageId = IdHelper.Generate<string>();
            var pickedVideo = new UserPickedVideo(messageId, originalVideoPath, chatTableId);
            localDataManager.Store(pickedVideo);
            // Video also requires the file to exist on disk, a check the image and audio methods
            // do not make.
            if (!string.IsNullOrWhiteSpace(pickedVideo.AbsoluteNewVideoPath)&& File.Exists(pickedVideo.AbsoluteNewVideoPath))
            {
                AppManager.Instance.GetManager<IMessageManager>().SendMessage(new VideoMessageParameter(
                        messageId, chatTableId, pickedVideo.RelativeNewVideoPath, pickedVideo.AbsoluteNewVideoPath)
                    {
                        OriginalBuffer = pickedVideo.OriginalBuffer,
                        FirstFrameImage = pickedVideo.FirstFrameImage
                    }
                );
            }
        }
    }
}
