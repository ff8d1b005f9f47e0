/*
 * Shows an image the user sent, using the full image path and preview path stored in the message
 * content. Both paths are kept relative and also resolved against the account's folder. The
 * preview bytes are read once, in the constructor. A touch on a failed message resends it; any
 * other touch raises ImageTapped, and CreateFullImage opens the full image from its absolute path.
 */
using System;
using System.IO;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using ImageMessageParameter = Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.ImageMessageParameter;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    internal class MyImageMessageViewModel : MyMessageBaseViewModel, IImageMessageViewModel
    {
        private readonly string _relativePreviewImpagePath;

        private readonly string _absolutePreviewImpagePath;

        private readonly string _relativeImagePath;

        private readonly string _absoluteImagePath;

        public byte[] PreviewImage { get; }

        public event EventHandler ImageTapped;

        public MyImageMessageViewModel(LocalMessage message) : base(message.TableId, message.Id, message.UpdateTime, message.SenderId,
            message.Status, message.TransferId)
        {
            // When parsing fails, all four paths and PreviewImage stay null, and CreateFullImage
            // then gets a null path.
            if (ImageMessageParameter.TryParseSendContent(message.Content, out var path, out var thumbnail))
            {
                _relativeImagePath = path;
                _relativePreviewImpagePath = thumbnail;
                _absolutePreviewImpagePath = Path.Combine(PlatformManager.AccountIdFolder, _relativePreviewImpagePath);
                _absoluteImagePath = Path.Combine(PlatformManager.AccountIdFolder, _relativeImagePath);
                // A missing preview file leaves PreviewImage null instead of throwing.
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

        protected override void OnTouch(object obj)
        {
            // Only SendFail resends here. Unlike the base OnTouch, a NoPermissionSpeaking message
            // raises ImageTapped instead.
            if (Status == MessageStatus.SendFail)
            {
                ResendMessage();
            }
            else
            {
                ImageTapped?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            // Both the relative and the absolute form of each path go into the resent parameter,
            // preview first.
            return new ImageMessageParameter(messageId, chatTableId, _relativePreviewImpagePath, _relativeImagePath, _absolutePreviewImpagePath, _absoluteImagePath);
        }
    }
}
