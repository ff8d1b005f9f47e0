/*
 * Shows a received voice message. The constructor parses the message content into an audio token
 * and a duration, and maps the token to a local file path. If that file is missing, it queues a
 * download on the shared ReceiveFileDataQueue. Because every view model subscribed to
 * FileDataReceived sees every transfer, OnMessageReceived keeps only the event that carries this
 * instance's transfer id. Touching the message either pushes the download forward or marks the
 * message as played and raises Play with the file path. DoDispose must run to detach the handler
 * from the shared queue.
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
    using Utilities;

    public class OtherAudioMessageViewModel : UserMessageBaseViewModel, IAudioMessageViewModel
    {
        private readonly IChatLiveManager _chatLvieManager;

        private readonly IUIManager _uiManager;

        private readonly IMessageManager _messageManager;

        /// <summary>
        /// Id of the download started by DownloadAudio. It stays at its default when the file
        /// already existed.
        /// </summary>
        private TransferId _transferId;

        public event EventHandler<string> Play;

        private readonly string _audioToken;

        private bool _hasDownloaded;

        private bool _hasPlayed;

        private string _audioPath;

        public bool HasDownloaded
        {
            get => _hasDownloaded;

            set
            {
                if (_hasDownloaded == value)
                {
                    return;
                }

                _hasDownloaded = value;
                OnPropertyChanged(nameof(HasDownloaded));
            }
        }

        public bool HasPlayed
        {
            get => _hasPlayed;

            set
            {
                if (_hasPlayed == value)
                {
                    return;
                }

                _hasPlayed = value;
                OnPropertyChanged(nameof(HasPlayed));
            }
        }

        public int DurationInSeconds { get; }

        public string AbsoluteAudioPath => _audioPath;

        public OtherAudioMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar) :
            base(message.TableId, message.Id, message.UpdateTime, userId, userName, userAvatar)
        {
            _chatLvieManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            HasPlayed = message.HasPlayed;
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // The handler is attached before parsing, so it is attached even when the content
            // fails to parse; DoDispose detaches it in every case.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += OnMessageReceived;
            // If parsing fails, DurationInSeconds stays 0, the token and path stay null and no
            // download starts.
            if (Managers.vCloudClient.AudioMessageParameter.TryParseReceiveContent(message.Content, out string token, out int durationInSeconds))
            {
                DurationInSeconds = durationInSeconds;
                _audioToken = token;
                _audioPath = Managers.vCloudClient.AudioMessageParameter.GetReceivedAudioPath(TableId, _audioToken);
                if (!File.Exists(_audioPath))
                {
                    DownloadAudio();
                }
                else
                {
                    HasDownloaded = true;
                }
            }
        }

        private void OnMessageReceived(object sender, MessageData e)
        {
            // Other statuses for this transfer leave HasDownloaded false, so a later touch asks
            // for the download again.
            if (_transferId == e.TransferId && e.Status == MessageStatus.ReceiveSuccess)
            {
                HasDownloaded = true;
                var queue = AutoPlayAudioQueue.Instance;
                // The message joins the auto-play queue only while that queue reports IsStarting;
                // otherwise the finished download just updates HasDownloaded.
                if (queue.IsStarting)
                {
                    queue.Inqueue(this);
                }
            }
        }

        private void DownloadAudio()
        {
            HasDownloaded = false;
            _transferId = _messageManager.ReceiveFileDataQueue.Enqueue(TableId, MessageId, _audioToken, DownloadDataType.Wav);
        }

        protected override void OnTouch(object autoPlay)
        {
            // While a live call is active, audio cannot play; the hint key depends on whether the
            // call is speech or video. If CurrentChatInfo is null, the method returns without a
            // hint.
            if (_chatLvieManager.IsChatting)
            {
                var chatInfo = _chatLvieManager.CurrentChatInfo;
                if (chatInfo != null)
                {
                    if (chatInfo.ChatMode == Protocol.Messages.Client.LiveTalking.LiveTalkingMode.Speech)
                    {
                        _uiManager.ShowHintMessage("CanNotUseWhenLiveCalling");
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("CanNotUseWhenVideoCalling");
                    }
                }

                return;
            }

            //不是自动播放则取消
            if (autoPlay == null || !(bool)autoPlay)
            {
                AutoPlayAudioQueue.Instance.Cancel();
            }

            if (!HasDownloaded)
            {
                // While the file is not yet downloaded, a touch asks the queue to fetch this
                // message now; playback does not start here.
                _messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(MessageId);
            }
            else
            {
                if (File.Exists(_audioPath))
                {
                    // The played flag is saved through the message manager only on the first play,
                    // so later plays do not write it again.
                    if (!HasPlayed)
                    {
                        HasPlayed = true;
                        _messageManager.UpdateAudioMessageStatus(TableId, MessageId, true);
                    }

                    Play?.Invoke(this, _audioPath);
                }
            }
        }

        protected override void DoDispose()
        {
            _messageManager.ReceiveFileDataQueue.FileDataReceived -= OnMessageReceived;
            // Clearing the path and raising the change for AbsoluteAudioPath lets bound views see
            // null after disposal.
            _audioPath = null;
            OnPropertyChanged(() => AbsoluteAudioPath);
        }
    }
}
