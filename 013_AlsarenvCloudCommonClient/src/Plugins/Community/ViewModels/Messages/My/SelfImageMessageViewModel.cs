/*
 * Represents an image message the current user sent. It holds preview bytes for display and the
 * full-image token for CreateFullImage. The constructor subscribes to the receive queue, parses
 * both tokens, and either loads the preview from its local path or shows a downloading placeholder
 * and queues the preview download. OnFileReceived swaps in the real preview when that transfer
 * succeeds. A touch before the preview arrives asks the queue to download now; after that it
 * raises ImageTapped.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    public class SelfImageMessageViewModel : UserMessageBaseViewModel, IImageMessageViewModel
    {
        public event EventHandler ImageTapped;
        private bool _hasDownloaded;
        private byte[] _previewImage;
        private readonly IMessageManager _messageManager;
        /// <summary>
        /// Id of the preview download, matched against each completion event.
        /// </summary>
        private TransferId _transferId;
        private readonly string _previewImageToken;
        private readonly string _previewImagePath;
        private readonly string _imageToken;

        public byte[] PreviewImage
        {
            get => _previewImage;
            set
            {
                // The comparison is by reference, so assigning a new array with the same bytes
                // still raises a notification.
                if (value != _previewImage)
                {
                    _previewImage = value;
                    OnPropertyChanged("PreviewImage");
                }
            }
        }

        public byte[] SendStatusImage => LoadImageHelper.LoadImageBytes("SendSuccess");

        public SelfImageMessageViewModel(LocalMessage message) : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, TranslateHelper.Translate("Myself"), UserAvatarHelper.GetMyAvatar())
        {
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // This handler is removed once the preview is available locally, when nothing is to be
            // downloaded, or in DoDispose.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += this.OnFileReceived;

            if (ImageMessageParameter.TryParseSelfSendContent(message.Content, out var imageToken, out var previewImageToken))
            {
                this._imageToken = imageToken;
                this._previewImageToken = previewImageToken;

                // Only the preview token is mapped to a local file here; the full image goes
                // through the view model that CreateFullImage returns.
                this._previewImagePath = ImageMessageParameter.GetReceivedImagePath(this.TableId, this._previewImageToken);
                if (File.Exists(_previewImagePath))
                {
                    this.PreviewImage = File.ReadAllBytes(_previewImagePath);
                    this._hasDownloaded = true;
                    _messageManager.ReceiveFileDataQueue.FileDataReceived -= this.OnFileReceived;
                    return;
                }
                DownloadPreviewImage();
            }
            else
            {
                _messageManager.ReceiveFileDataQueue.FileDataReceived -= this.OnFileReceived;
            }
        }

        public IFullImageViewModel CreateFullImage()
        {
            // Passes the full-image token, not the preview token.
            return new OtherFullImageViewModel(TableId, MessageId, this._imageToken);
        }

        protected override void OnTouch(object obj)
        {
            if (!this._hasDownloaded)
            {
                this._messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(this.MessageId);
                return;
            }
            else
            {
                // ImageTapped fires only while the preview file is still on disk.
                if(File.Exists(_previewImagePath))
                {
                    this.ImageTapped?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void OnFileReceived(object sender, MessageData e)
        {
            if (this._transferId != e.TransferId)
                return;

            if (e.Status == MessageStatus.ReceiveSuccess)
            {
                // The preview is read from the path computed in the constructor, replacing the
                // placeholder, and the handler then unsubscribes.
                this.PreviewImage = File.ReadAllBytes(this._previewImagePath);
                this._hasDownloaded = true;
                this._messageManager.ReceiveFileDataQueue.FileDataReceived -= this.OnFileReceived;
            }
        }

        private void DownloadPreviewImage()
        {
            // The placeholder is shown until OnFileReceived replaces it.
            this.PreviewImage = LoadImageHelper.LoadImageBytes("ImageDownloading", false);
            _transferId = this._messageManager.ReceiveFileDataQueue.Enqueue(this.TableId, this.MessageId, this._previewImageToken, DownloadDataType.Image);
        }

        protected override void DoDispose()
        {
            this._messageManager.ReceiveFileDataQueue.FileDataReceived -= this.OnFileReceived;
            base.DoDispose();
        }
    }
}
