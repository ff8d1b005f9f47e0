/*
 * Represents a video message the current user sent. The message token can hold a video token and
 * an image token separated by a comma, and both are mapped to local paths. The first frame is
 * taken from a .image file, then from a .jpg beside the video; failing both, a placeholder is
 * shown and the image is queued. A missing video is queued as mp4. When a matching transfer
 * succeeds, OnFileReceived marks the video downloaded, extracts the first frame into ImagePath if
 * it is absent and republishes it. A touch before download requests it immediately; afterwards
 * VideoTapped is raised if the file exists.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    public class SelfVideoMessageViewModel : UserMessageBaseViewModel, IVideoMessageViewModel
    {
        public event EventHandler VideoTapped;
        private bool _hasDownloaded;
        private readonly IPlatformManager _platformManager;
        private readonly IMessageManager _messageManager;
        /// <summary>
        /// Set by each enqueue call, in GetTheFirstFrame and DownloadVideo, and compared in
        /// OnFileReceived.
        /// </summary>
        private TransferId _transferId;
        private readonly string _videoToken;
        private readonly string _imageToken;
        public string VideoToken => _videoToken;
        public string ImageToken => _imageToken;

        public string AbsoluteVideoToken
        {
            get; set;
}

        public string Ab
        {
            get;set;
        }
        public byte[] FirstFrame
        {
            get; set;
        }
        public static int VideoSequenceIndex = 1;
        public string ImagePath { get; set; }
        public string Tip { get; }

        public SelfVideoMessageViewModel(LocalMessage message) : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, TranslateHelper.Translate("Myself"), UserAvatarHelper.GetMyAvatar())
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _messageManager.ReceiveFileDataQueue.FileDataReceived += this.OnFileReceived;

            if (VideoMessageParameter.TryParseSelfSendContent(message.Content, out var token,out var previewImageToken))
            {
                // For example "v1,i1" gives video token "v1" and image token "i1"; a token with no
                // comma leaves the image token null.
                string[] text = token.Split(',');
                this._videoToken = text[0];
                if(text.Length > 1)
                {
                    this._imageToken = text[1];
                    var imageName = VideoMessageParameter.GetReceivedVideoPath(this.TableId, this._imageToken);
                    // The last three characters are replaced, so a path ending "i1.mp4" becomes
                    // "i1.image".
                    ImagePath = imageName.Substring(0, imageName.Length - 3) + "image";
                }
                this.AbsoluteVideoToken = VideoMessageParameter.GetReceivedVideoPath(this.TableId, this._videoToken);
                // Without an image token, the .image path is derived from the video path instead.
                if (string.IsNullOrEmpty(ImagePath))
                {
                    ImagePath = AbsoluteVideoToken.Substring(0, AbsoluteVideoToken.Length - 3) + "image";
                }
                // A .jpg next to the video is the second choice for the first frame.
                string fisterFrame = AbsoluteVideoToken.Substring(0, AbsoluteVideoToken.Length - 3) + "jpg";
                if (!string.IsNullOrEmpty(ImagePath))
                {
                    if (File.Exists(ImagePath))
                    {
                        FirstFrame = File.ReadAllBytes(ImagePath);
                    }
                    else if (File.Exists(fisterFrame))
                    {
                        FirstFrame = File.ReadAllBytes(fisterFrame);
                    }
                    else
                    {
                        //The first frame of the video is stored in a temporary picture. Once received, it will be replaced
                        FirstFrame = LoadImageHelper.LoadImageBytes("ImageDownloading", false);
                        // A download is queued only when an image token exists; otherwise the
                        // placeholder stays until the video arrives.
                        GetTheFirstFrame();
                    }
                    OnPropertyChanged(() => FirstFrame);
                }
                if (!string.IsNullOrEmpty(AbsoluteVideoToken))
                {
                    if (File.Exists(AbsoluteVideoToken))
                    {
                        this._hasDownloaded = true;
                    }
                    else
                    {
                        DownloadVideo();
                    }
                    // Ab is published even while the video is still downloading, so it can name a
                    // file that is not yet on disk.
                    Ab= AbsoluteVideoToken;
                    OnPropertyChanged(() => Ab);
                }
            }
            Tip = TranslateHelper.Translate("MessageTip");
        }

        private void GetTheFirstFrame()
        {
            if (!string.IsNullOrEmpty(_imageToken))
            {
                _transferId = this._messageManager.ReceiveFileDataQueue.Enqueue(this.TableId, this.MessageId, _imageToken, DownloadDataType.Image);
            }
        }

        protected override void OnTouch(object obj)
        {
            // Before the download completes, a touch pushes this message's download forward
            // instead of playing.
            if (!this._hasDownloaded)
            {
                this._messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(this.MessageId);
                return;
            }
            else
            {
                // VideoTapped fires only while the video file is still on disk.
                if(File.Exists(AbsoluteVideoToken))
                {
                      VideoTapped?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void OnFileReceived(object sender, MessageData e)
        {
            if (this._transferId != e.TransferId)
                return;

            if (e.Status == MessageStatus.ReceiveSuccess)
            {
                this._hasDownloaded = true;
                Ab = AbsoluteVideoToken;
                OnPropertyChanged(() => Ab);
                if (!string.IsNullOrEmpty(ImagePath) && !File.Exists(ImagePath))
                {
                    // The first frame is extracted from the downloaded video only when ImagePath
                    // is not already on disk; it is then read from ImagePath either way.
                    ChatStorage.GetTheFirstFrameOfVideo(AbsoluteVideoToken, ImagePath);
                }
                FirstFrame = File.ReadAllBytes(ImagePath);
                OnPropertyChanged(() => FirstFrame);
            }
        }

        private void DownloadVideo()
        {
            // The queued mp4 download's id replaces any earlier transfer id held in _transferId.
            _transferId = this._messageManager.ReceiveFileDataQueue.Enqueue(this.TableId, this.MessageId, _videoToken, DownloadDataType.mp4);
        }
    }
}
