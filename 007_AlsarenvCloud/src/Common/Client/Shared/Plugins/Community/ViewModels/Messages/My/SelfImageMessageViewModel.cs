/*
 * Shows an image sent by the current account, with a preview that is fetched the same way as a
 * received file. The constructor parses the full-image and preview tokens and reads the preview
 * from its local path if it is there. Otherwise it shows a downloading placeholder and enqueues
 * the preview on the message manager's file queue. OnFileReceived loads the preview from disk when
 * the matching transfer succeeds, and OnTouch either requests an immediate download or raises
 * ImageTapped. CreateFullImage passes the full-image token to an OtherFullImageViewModel, and
 * DoDispose detaches the queue handler before the base cleanup.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    /// <summary>
    /// 自己发送的图片聊天记录ViewModel。
    /// </summary>
    class SelfImageMessageViewModel : UserMessageBaseViewModel, IImageMessageViewModel
    {
        /// <summary>
        /// Set once the preview bytes are read from disk; OnTouch uses it to choose between
        /// fetching and raising ImageTapped.
        /// </summary>
        bool _hasDownloaded = false;
        byte[] _previewImage;

        readonly IMessageManager _messageManager;
        /// <summary>
        /// Id of the preview transfer; only file events carrying this id are handled.
        /// </summary>
        TransferId _transferId;
        readonly string _previewImageToken;
        readonly string _previewImagePath;
        readonly string _imageToken;

        /// <summary>
        /// 预览图片。
        /// </summary>
        public byte[] PreviewImage
        {
            get { return _previewImage; }
            set
            {
                // This is a reference comparison, so a newly read array always differs from the
                // old one and raises a notification.
                if (value != _previewImage)
                {
                    _previewImage = value;
                    OnPropertyChanged(nameof(PreviewImage));
                }
            }
        }

        /// <summary>
        /// 消息状态图片
        /// </summary>
        public byte[] SendStatusImage { get => LoadImageHelper.LoadImageBytes("SendSuccess", true); }

        /// <summary>
        /// 图片被点击触发的事件。
        /// </summary>
        public event EventHandler ImageTapped;

        /// <summary>
        /// 初始化<see cref="SelfImageMessageViewModel"></see>。
        /// </summary>
        /// <param name="message">本地存储的聊天消息。</param>
        public SelfImageMessageViewModel(LocalMessage message)
            : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, TranslateHelper.Translate("Myself"), UserAvatarHelper.GetMyAvatar())
        {
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // The handler is detached in DoDispose.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += OnFileReceived;
            // If the content does not parse, the preview path stays null, no download starts and
            // PreviewImage stays null.
            if (ImageMessageParameter.TryParseSelfSendContent(message.Content, out string imageToken, out string previewImageToken))
            {
                _imageToken = imageToken;
                _previewImageToken = previewImageToken;
                _previewImagePath = ImageMessageParameter.GetReceivedImagePath(TableId, _previewImageToken);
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
        /// 创建图片显示ViewModel。
        /// </summary>
        /// <returns>全屏图片显示ViewModel。</returns>
        public IFullImageViewModel CreateFullImage()
        {
            // The full image is addressed by the full-image token, not by the preview token or
            // path.
            return new OtherFullImageViewModel(this.TableId, this.MessageId, _imageToken);
        }

        protected override void OnTouch(object obj)
        {
            // Until the preview is on disk, a touch asks the queue to fetch this message at once.
            if (!_hasDownloaded)
            {
                _messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(MessageId);
            }
            else if (File.Exists(_previewImagePath))
            {
                ImageTapped?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnFileReceived(object sender, MessageData e)
        {
            if (this._transferId == e.TransferId)
            {
                if (e.Status == MessageStatus.ReceiveSuccess)
                {
                    // On ReceiveSuccess the preview is read from _previewImagePath, where the
                    // queued download is relied on to have written it.
                    this.PreviewImage = File.ReadAllBytes(_previewImagePath);
                    _hasDownloaded = true;
                }
            }
        }

        private void DownloadPreviewImage()
        {
            // The placeholder stays visible until OnFileReceived replaces it with the real
            // preview.
            PreviewImage = LoadImageHelper.LoadImageBytes("ImageDownloading", false);
            _transferId = _messageManager.ReceiveFileDataQueue.Enqueue(TableId, MessageId, _previewImageToken, DownloadDataType.Image);
        }

        protected override void DoDispose()
        {
            _messageManager.ReceiveFileDataQueue.FileDataReceived -= OnFileReceived;
            base.DoDispose();
        }
    }
}
