/*
 * Shows a video message received from another user and manages its download. The constructor
 * parses the content as "videoToken[,imageToken]" and derives local paths for the video and its
 * first-frame image. It loads any of these files already on disk and queues downloads through the
 * shared receive queue for the missing ones. OnFileReceived matches completions by _transferId,
 * marks the video as downloaded, extracts a first frame if none exists yet, and refreshes
 * bindings. Touch either asks the queue to download immediately or, once the video file exists,
 * raises VideoTapped.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.Other
{
	public class OtherVideoMessageViewModel: UserMessageBaseViewModel, IVideoMessageViewModel
	{
		public static int VideoSequenceIndex = 1;
		/// <summary>
		/// Set when the video is already on disk at construction or after a matching successful
		/// transfer. OnTouch uses it to choose between requesting the download and playing.
		/// </summary>
		private bool _hasDownloaded;
		private readonly IPlatformManager _platformManager;
		private readonly IMessageManager _messageManager;
		/// <summary>
		/// Holds the id of the last queued transfer. Only a completion carrying this id is handled.
		/// </summary>
		private TransferId _transferId;
		private readonly string _videoToken;
		private readonly string _imageToken;
		public string VideoToken { get { return _videoToken; } }
		public string ImageToken { get { return _imageToken; } }
		/// <summary>
		/// Despite its name, this holds the local file path of the video, as returned by
		/// GetReceivedVideoPath.
		/// </summary>
		public string AbsoluteVideoToken { get; set; }
		public byte[] PreviewVideo { get; set; }
		public event EventHandler VideoTapped;
        public string Ab { get; set; }
        public byte[] FirstFrame { get; set; }
        public string ImagePath { get; set; }
        public string Tip { get; }
        public OtherVideoMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar)
            : base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // Subscribed until a queued transfer succeeds or DoDispose runs. Every completed
            // transfer in the queue reaches this handler, which filters by _transferId.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += OnFileReceived;
            string videoToken;
            if (VideoMessageParameter.TryParseReceiveContent(message.Content, out videoToken))
            {
                // For example, "vid1,img1" gives video token vid1 and image token img1; a content
                // with no comma has no image token.
                string[] splitTarget = videoToken.Split(',');
                _videoToken = splitTarget[0];
                if (splitTarget.Length > 1)
                {
                    _imageToken = splitTarget[1];
					string path = VideoMessageParameter.GetReceivedVideoPath(TableId, _imageToken);
					// Drops the last three characters of the path for the image token and appends
					// "image"; a path ending in "mp4" would become one ending in "image". A path
					// shorter than three characters would throw here.
					ImagePath = path.Substring(0, path.Length - 3) + "image";
				}
				AbsoluteVideoToken = VideoMessageParameter.GetReceivedVideoPath(TableId, _videoToken);
				if (string.IsNullOrEmpty(ImagePath))
				{
					// Without an image token, the frame path is derived from the video path in the
					// same way.
					ImagePath = AbsoluteVideoToken.Substring(0, AbsoluteVideoToken.Length - 3) + "image";
				}
				// A ".jpg" file beside the video serves as a second choice for the first frame.
				string imagePath2 = AbsoluteVideoToken.Substring(0, AbsoluteVideoToken.Length - 3) + "jpg";
				if (!string.IsNullOrEmpty(ImagePath))
				{
					if (File.Exists(ImagePath))
					{
						FirstFrame = File.ReadAllBytes(ImagePath);
					}
					else if (File.Exists(imagePath2))
					{
						FirstFrame = File.ReadAllBytes(imagePath2);
					}
					else
					{
						// A placeholder image is shown while a frame is missing. GetTheFirstFrame
						// queues an image download only when an image token exists.
						FirstFrame = LoadImageHelper.LoadImageBytes("ImageDownloading", false);
						GetTheFirstFrame();
					}
					OnPropertyChanged(() => FirstFrame);
				}
				if (!string.IsNullOrEmpty(AbsoluteVideoToken))
				{
					if (File.Exists(AbsoluteVideoToken))
					{
						PreviewVideo = File.ReadAllBytes(AbsoluteVideoToken);
						_hasDownloaded = true;
					}
					else
					{
						// If the frame and the video are both missing, this Enqueue overwrites the
						// _transferId set by GetTheFirstFrame. Only the video transfer's
						// completion is then handled, and the frame is extracted from the video in
						// OnFileReceived.
						DownloadVideo();
					}
				}
				Ab = AbsoluteVideoToken;
				OnPropertyChanged(() => Ab);
            }
            Tip = TranslateHelper.Translate("MessageTip");
        }

        private void GetTheFirstFrame()
        {
            // Without an image token, nothing is queued and _transferId is left unchanged.
            if (!string.IsNullOrEmpty(_imageToken))
            {
                _transferId = _messageManager.ReceiveFileDataQueue.Enqueue(TableId, MessageId, _imageToken, DownloadDataType.Image);
            }
        }

        private void DownloadVideo()
        {
            // Any earlier _transferId is replaced, so only this transfer's completion is handled
            // afterwards.
            _transferId = _messageManager.ReceiveFileDataQueue.Enqueue(TableId, MessageId, _videoToken, DownloadDataType.mp4);
        }

        protected override void OnTouch(Object obj)
		{
			// Before the download completes, a tap asks the queue to download this message's data
			// by MessageId immediately, rather than playing.
			if (!_hasDownloaded)
			{
				_messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(MessageId);
			}
			else
			{
				// The file is checked again before raising VideoTapped, so a file removed after
				// download does not raise the event.
				if (File.Exists(AbsoluteVideoToken))
				{
					VideoTapped?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		private void OnFileReceived(Object sender, MessageData e)
		{
			// Completions for other transfers, and non-success statuses for this one, are ignored,
			// and the subscription stays in place.
			if (_transferId == e.TransferId)
			{
				if (e.Status == MessageStatus.ReceiveSuccess)
				{
					// The handler unsubscribes on the first matching success, so at most one
					// completion is handled.
					_messageManager.ReceiveFileDataQueue.FileDataReceived -= OnFileReceived;
					_hasDownloaded = true;
					Ab = AbsoluteVideoToken;
					OnPropertyChanged(() => Ab);
					// A first frame is extracted from the downloaded video only when no frame file
					// exists at ImagePath yet.
					if (!string.IsNullOrEmpty(ImagePath) && !File.Exists(ImagePath))
					{
						ChatStorage.GetTheFirstFrameOfVideo(AbsoluteVideoToken, ImagePath);
					}
                    // Whatever frame file now exists replaces the placeholder, and bindings are
                    // notified.
                    if (File.Exists(ImagePath))
                    {
                        FirstFrame = File.ReadAllBytes(ImagePath);
                        OnPropertyChanged(() => FirstFrame);
                    }
                }
			}
		}

		protected override void DoDispose()
		{
			// Unsubscribes in case no matching success arrived before disposal, then lets the base
			// class dispose.
			_messageManager.ReceiveFileDataQueue.FileDataReceived -= OnFileReceived;
			base.DoDispose();
		}
	}
}
