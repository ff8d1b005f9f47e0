/*
 * Shows a received image message as a preview. The content parses into a full-image token and a
 * preview token. If the preview file exists, it is read at once. Otherwise a placeholder image is
 * shown while the preview downloads through the shared ReceiveFileDataQueue. A tap raises
 * ImageTapped once the preview is present, and CreateFullImage builds the full-size view model
 * from the other token.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
    using Interfaces;
    using Managers;
    using Managers.Interfaces;
    using Managers.Interfaces.Data;
    using Managers.Interfaces.Data.Community;
    using global::System;
    using global::System.IO;
    using Common.Utilities;

    public class OtherImageMessageViewModel : UserMessageBaseViewModel, IImageMessageViewModel
    {
        public event EventHandler ImageTapped;

        /// <summary>
        /// This is a plain field with no change notification. It becomes true once the preview
        /// bytes have been loaded from disk.
        /// </summary>
        private bool _hasDownloaded;

        private byte[] _previewImage;

        public string ImageToken => _imageToken;

        public byte[] PreviewImage
        {
            get => _previewImage;

            set
            {
                // The comparison is by array reference, so swapping the placeholder for the
                // downloaded bytes always raises a change.
                if (value == _previewImage)
                {
                    return;
                }

                _previewImage = value;
                OnPropertyChanged(nameof(PreviewImage));
            }
        }

        private readonly IMessageManager _messageManager;

        private TransferId _transferId;

        private readonly string _previewImageToken;
        
        private readonly string _previewImagePath;
        
        private readonly string _imageToken;

        public OtherImageMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar) :
            base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // The handler is attached even when parsing fails; DoDispose detaches it.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += OnFileReceived;
            // If parsing fails, both tokens and the path stay null and PreviewImage stays null.
            if (Managers.vCloudClient.ImageMessageParameter.TryParseReceiveContent(message.Content, out string imageToken, out string previewToken))
            {
                _imageToken = imageToken;
                _previewImageToken = previewToken;
                _previewImagePath = Managers.vCloudClient.ImageMessageParameter.GetReceivedImagePath(TableId, _previewImageToken);
                if (File.Exists(_previewImagePath))
                {
                    PreviewImage = File.ReadAllBytes(_previewImagePath);
                    _hasDownloaded = true;
                }
                else
                {
                    DownloadPreviewImage();
                }
            }
        }

        /// <summary>
        /// Each call builds a new OtherFullImageViewModel, which reads the full image from disk or
        /// starts its own download.
        /// </summary>
        public IFullImageViewModel CreateFullImage()
        {
            return new OtherFullImageViewModel(TableId, MessageId, _imageToken);
        }

        protected override void OnTouch(object obj)
        {
            if (!_hasDownloaded)
            {
                // Before the preview arrives, a tap only asks the queue to fetch this message now.
                _messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(MessageId);
            }
            else
            {
                if (File.Exists(_previewImagePath))
                {
                    ImageTapped?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void OnFileReceived(object sender, MessageData e)
        {
            // Other messages' transfers and unsuccessful statuses are ignored, so the placeholder
            // stays until a successful transfer arrives.
            if (_transferId == e.TransferId && e.Status == MessageStatus.ReceiveSuccess)
            {
                PreviewImage = File.ReadAllBytes(_previewImagePath);
                _hasDownloaded = true;
            }
        }

        private void DownloadPreviewImage()
        {
            // A placeholder image, loaded under the key "ImageDownloading", is shown until
            // OnFileReceived replaces it with the downloaded preview.
            PreviewImage = LoadImageHelper.LoadImageBytes(
                "ImageDownloading");
            _transferId = _messageManager.ReceiveFileDataQueue.Enqueue(TableId, MessageId, _previewImageToken, DownloadDataType.Image);
        }

        protected override void DoDispose()
        {
            _messageManager.ReceiveFileDataQueue.FileDataReceived -= OnFileReceived;
            base.DoDispose();
        }

        public static int ImageSequenceIndex = 1;
    }
}
