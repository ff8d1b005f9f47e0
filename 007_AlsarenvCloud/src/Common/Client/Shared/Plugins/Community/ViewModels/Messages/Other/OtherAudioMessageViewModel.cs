/*
 * Presents an audio message received from another user and plays it when touched. The constructor
 * parses the message content into an audio token and a duration, then looks for a local file at a
 * path built from the table id and token. If the file is missing, it enqueues a WAV download and
 * keeps the transfer id. The shared file-data-received event is filtered by that id; on success
 * the message is marked downloaded and, while the auto-play queue is running, added to that queue.
 * A touch raises Play with the local path and marks the message played the first time.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.Other
{
    internal class OtherAudioMessageViewModel : UserMessageBaseViewModel, IAudioMessageViewModel
    {
        private readonly ILiveTalkingManager _liveTalkingManager;
        private readonly IUIManager _uiManager;
        private readonly IMessageManager _messageManager;
        /// <summary>
        /// Set only by DownloadAudio; OnMessageReceived ignores every event whose transfer id
        /// differs, since all instances listen to the same queue event.
        /// </summary>
        private TransferId _transferId;
        private readonly string _audioToken;
        public event EventHandler<string> Play;

        private bool _hasDownloaded;
        public bool HasDownloaded
        {
            get => _hasDownloaded;
            set
            {
                if (_hasDownloaded == value)
                    return;

                _hasDownloaded = value;
                this.OnPropertyChanged(nameof(HasDownloaded));
            }
        }

        private bool _hasPlayed;

        public bool HasPlayed
        {
            get => _hasPlayed;
            set
            {
                if (_hasPlayed == value)
                    return;

                _hasPlayed = value;
                this.OnPropertyChanged(nameof(HasPlayed));
            }
        }


        public int DurationInSeconds { get; }
        private string _audioPath;

        public OtherAudioMessageViewModel(LocalMessage message, string userId, string userName, byte[] userAvatar) :
            base(
                message.TableId,
                message.Id,
                message.UpdateTime,
                userId,
                userName,
                userAvatar)
        {
            _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            this.HasPlayed = message.HasPlayed;

            _messageManager = AppManager.Instance.GetManager<IMessageManager>();

            // Every instance subscribes, even one whose file is already on disk; DoDispose removes
            // the handler.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += OnMessageReceived;
             

            // If the content cannot be parsed, the duration stays 0, the token and path stay null,
            // no download starts and HasDownloaded remains false.
            if (AudioMessageParameter.TryParseReceiveContent(message.Content, out var audioToken,
                out var durationInSeconds))
            {
                DurationInSeconds = durationInSeconds;
                _audioToken = audioToken;

                _audioPath = AudioMessageParameter.GetReceivedAudioPath(TableId, _audioToken);

                if (!File.Exists(_audioPath))
                {
                    DownloadAudio();
                }
                else
                {
                   this.HasDownloaded = true;
                }
            }
        }


        private void OnMessageReceived(object sender, MessageData e)
        {
            if (_transferId != e.TransferId) return;
            // A transfer with any other status leaves HasDownloaded false, so a later touch asks
            // for an immediate download again.
            if (e.Status == MessageStatus.ReceiveSuccess)
            {
                this.HasDownloaded = true;
                var autoPlayAudioQueue = AutoPlayAudioQueue.Instance;

                if (autoPlayAudioQueue.IsStarting)
                {
                    autoPlayAudioQueue.Inqueue(this);
                }
            }
        }

        private void DownloadAudio()
        {
            HasDownloaded = false;
            _transferId = _messageManager.ReceiveFileDataQueue.Enqueue(TableId, MessageId, _audioToken,
                DownloadDataType.Wav);
        }

        protected override void OnTouch(object autoPlay)
        {
            if (_liveTalkingManager.CurrentLiveTalking != null)
            {
                _uiManager.ShowHintMessage("CanNotUseWhenLiveCalling");
                return;
            }

            // A null or false argument, as from a manual touch, cancels any running auto-play
            // sequence; a true argument leaves it running.
            if (autoPlay == null || !((bool) autoPlay))
            {
                AutoPlayAudioQueue.Instance.Cancel();
            }

            // While not downloaded, the touch only asks the queue to fetch this message right
            // away, and nothing plays on this touch.
            if (!HasDownloaded)
            {
                _messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(MessageId);
                return;
            }

            if (File.Exists(_audioPath))
            {
                // The played flag is set and persisted only on the first play; later touches just
                // raise Play again.
                if (!HasPlayed)
                {
                    HasPlayed = true;

                    _messageManager.UpdateAudioMessageStatus(TableId, MessageId, true);
                }

                Play?.Invoke(this, _audioPath);
            }
        }

        /// <summary>
        /// Clearing the path and notifying AbsoluteAudioPath makes bindings read null after
        /// disposal.
        /// </summary>
        protected override void DoDispose()
        {
            _messageManager.ReceiveFileDataQueue.FileDataReceived -= OnMessageReceived;
            _audioPath = null;
            this.OnPropertyChanged(() => AbsoluteAudioPath);
        }

        public string AbsoluteAudioPath
        {
            get { return _audioPath; }
        }
    }
}
