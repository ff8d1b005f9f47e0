/*
 * Shows an image received from another user. Its preview is fetched through the message manager's
 * file queue, and its full image is fetched directly from storage on request. The constructor
 * parses the full and preview tokens, then reads a local preview or shows a placeholder and
 * enqueues the preview download. OnFileReceived swaps in the preview when the matching transfer
 * succeeds, and OnTouch either hurries the download or raises ImageTapped. GetFullImage reads the
 * full image from its local path, or downloads it from the storage server named in the token,
 * stores it through the local data manager and returns the bytes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.vCloud.Common.Storage;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other
{
    /// <summary>
    /// 他人图片聊天记录ViewModel。
    /// </summary>
    class OtherImageMessageViewModel : UserMessageBaseViewModel, IImageMessageViewModel
    {
        // UI上有多张图片，需要从1开始标记。
        public static int ImageSequenceIndex = 1;
        /// <summary>
        /// Set once the preview is read from disk; it decides what OnTouch does.
        /// </summary>
        bool _hasDownloaded = false;
        byte[] _previewImage;
        readonly IMessageManager _messageManager;
        /// <summary>
        /// Id of the preview transfer; file events with any other id are ignored.
        /// </summary>
        TransferId _transferId;
        readonly string _previewImageToken;
        readonly string _previewImagePath;
        readonly string _imageToken;

        /// <summary>
        /// 用于查看大图的Token。
        /// </summary>
        public string ImageToken => _imageToken;

        /// <summary>
        /// 预览图片。
        /// </summary>
        public byte[] PreviewImage
        {
            get { return _previewImage; }
            set
            {
                // This compares references, so each newly read array raises a change.
                if (value != _previewImage)
                {
                    _previewImage = value;
                    OnPropertyChanged(nameof(PreviewImage));
                }
            }
        }

        /// <summary>
        /// 图片被点击触发的事件。
        /// </summary>
        public event EventHandler ImageTapped;

        /// <summary>
        /// 初始化<see cref="OtherImageMessageViewModel"></see>。
        /// </summary>
        /// <param name="message">本地存储的聊天消息。</param>
        /// <param name="userId">用户Id。</param>
        /// <param name="userName">用户姓名。</param>
        /// <param name="userAvatar">用户头像。</param>
        public OtherImageMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar)
            : base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // The handler is attached before the preview download is enqueued below.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += OnFileReceived;
            // If parsing fails, both tokens stay null, no download starts and PreviewImage stays
            // null.
            if (ImageMessageParameter.TryParseReceiveContent(message.Content, out string imageToken, out string previewImageToken))
            {
                _imageToken = imageToken;
                _previewImageToken = previewImageToken;
                _previewImagePath = ImageMessageParameter.GetReceivedImagePath(TableId, _previewImageToken);
                if (File.Exists(_previewImagePath))
                {
                    this.PreviewImage = File.ReadAllBytes(_previewImagePath);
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
            return new OtherFullImageViewModel(this.TableId, this.MessageId, _imageToken);
        }

        /// <summary>
        /// 获取大图。
        /// </summary>
        public async Task<byte[]> GetFullImage()
        {
            // Every failure ends in an empty array: exceptions are logged and swallowed, and an
            // empty download falls through to the final return.
            try
            {
                // The local path of the full image comes from the same helper as the preview's,
                // keyed by the full-image token.
                var imagePath = ImageMessageParameter.GetReceivedImagePath(TableId, _imageToken);
                if (!File.Exists(imagePath))
                {
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    // Both the storage server and the token id are taken from the full-image
                    // token.
                    var storageServer = MessageBaseParameter.GetStorageServerPathFromToken(_imageToken);
                    var tokenId = MessageBaseParameter.GetTokenIdFromToken(_imageToken);
                    ITcpCreator tcpCreator = new TcpCreator(storageServer);
                    // The result may be an in-memory ByteBuffer or a FileBuffer; any other result
                    // leaves the data empty.
                    IBuffer buffer = await StorageHelper.GetFileAsync(tcpCreator, tokenId, null, null, 10000);
                    var data = new byte[0];
                    if (buffer is ByteBuffer fullData)
                    {
                        data = fullData.GetBytes();
                    }
                    else if (buffer is FileBuffer fileBuffer)
                    {
                        // A FileBuffer is read whole into memory and its backing file is deleted,
                        // so the caller still gets a single byte array.
                        data = fileBuffer.ReadBytes(0, fileBuffer.Size);
                        fileBuffer.DeleteFile();
                        Logger.WriteLineWarn(" Get file size large than 4M(OtherImageMessageViewModel GetFullImage) tokenId " + tokenId + " ,it shoud be fileBuffer");
                    }

                    // Only a non-empty download is stored as ImageDownloadData for this table and
                    // token id and then returned.
                    if (data.Any())
                    {
                        ImageDownloadData downloadData = new ImageDownloadData(TableId, tokenId, data);
                        localDataManager.Store(downloadData);
                        return data;
                    }
                }
                else
                {
                    return File.ReadAllBytes(imagePath);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Full Image Error:{e}");
            }
            return new byte[0];
        }

        protected override void OnTouch(object obj)
        {
            // Before the preview is on disk, a touch requests an immediate download rather than
            // opening the image.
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
                    // Reads the file that was downloaded for this transfer.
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
    }
}
