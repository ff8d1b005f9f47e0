/*
 * Presents an image message sent by the current user. The constructor parses the content into
 * relative full-image and preview paths, makes both absolute under the account folder, and reads
 * the preview bytes when the file exists. Touch resends a failed send or raises ImageTapped. The
 * view can then call CreateFullImage, which reads the full image from disk. GetMessageParameter
 * hands both the relative and the absolute paths back for resend.
 */
using System;
using System.IO;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
	public class MyImageMessageViewModel: MyMessageBaseViewModel, IImageMessageViewModel
	{
        private readonly string _relativePreviewImpagePath;
        private readonly string _absolutePreviewImpagePath;
        private readonly string _relativeImagePath;
        private readonly string _absoluteImagePath;
        public byte[] PreviewImage { get; }
        public event EventHandler ImageTapped;

		public MyImageMessageViewModel(LocalMessage message)
            : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId)
        {
            string relativeImagePath;
            string relativePreviewImpagePath;
            // If parsing fails, every path and PreviewImage stay null. CreateFullImage then yields
            // an empty DisplayImage, because File.Exists(null) returns false.
            if (ImageMessageParameter.TryParseSendContent(message.Content, out relativeImagePath, out relativePreviewImpagePath))
            {
                _relativeImagePath = relativeImagePath;
                _relativePreviewImpagePath = relativePreviewImpagePath;
                _absolutePreviewImpagePath = Path.Combine(PlatformManager.AccountIdFolder, _relativePreviewImpagePath);
                _absoluteImagePath = Path.Combine(PlatformManager.AccountIdFolder, _relativeImagePath);
                // A missing preview file leaves PreviewImage null rather than throwing.
                if (File.Exists(_absolutePreviewImpagePath))
                {
                    PreviewImage = File.ReadAllBytes(_absolutePreviewImpagePath);
                }
            }
        }

		public IFullImageViewModel CreateFullImage()
		{
			return new MyFullImageViewModel(_absoluteImagePath);
		}

		protected override void OnTouch(Object obj)
		{
			// Unlike the base OnTouch, a NoPermissionSpeaking status falls through and raises
			// ImageTapped instead of resending.
			if (Status == MessageStatus.SendFail)
			{
				ResendMessage();
				return;
			}

			ImageTapped?.Invoke(this, EventArgs.Empty);
		}

		protected override IMessageContentParameter GetMessageParameter(String messageId, String chatTableId)
		{
			// The relative and absolute pairs are passed preview first, then full image.
			return new ImageMessageParameter(messageId, chatTableId, _relativePreviewImpagePath, _relativeImagePath, _absolutePreviewImpagePath, _absoluteImagePath);
		}
	}
}
