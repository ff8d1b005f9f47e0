/*
 * Represents an audio message the current user sent, shown with the user's own name and avatar.
 * The constructor parses the audio token and duration from the message content, maps the token to
 * a local file path, and either marks the audio downloaded or queues a WAV download on the message
 * manager's receive queue. OnMessageReceived sets HasDownloaded when that transfer succeeds. A
 * touch is refused during a live chat, starts an immediate download if the file is missing, and
 * otherwise raises Play with the file path. DoDispose unsubscribes from the queue.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    public class SelfAudioMessageViewModel : UserMessageBaseViewModel, IAudioMessageViewModel
    {
        private readonly IMessageManager _messageManager;
        public event EventHandler<string> Play;

        private readonly IChatLiveManager _chatLiveManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Id of the queued download; OnMessageReceived ignores completion events for any other
        /// transfer by comparing against it.
        /// </summary>
        private TransferId _transferId;
        private readonly string _audioToken;

        private bool _hasDownloaded;

        public bool HasDownloaded
        {
            get => _hasDownloaded;
            set
            {
                if (_hasDownloaded != value)
                {
                    _hasDownloaded = value;
                    OnPropertyChanged("HasDownloaded");
                }
            }
        }

        public byte[] SendStatusImage => LoadImageHelper.LoadImageBytes("SendSuccess");
        public int DurationInSeconds { get; }
        private string _audioPath;
        public string AbsoluteAudioPath => _audioPath;

        public SelfAudioMessageViewModel(LocalMessage message) : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, TranslateHelper.Translate("Myself"), UserAvatarHelper.GetMyAvatar())
        {
            _chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // Subscribed before any download is queued; removed in DoDispose.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += this.OnMessageReceived;

            // If parsing fails, no path is set, HasDownloaded stays false and a touch only
            // requests an immediate download.
            if (AudioMessageParameter.TryParseSelfSendContent(message.Content, out var token, out var durationInSeconds))
            {
                this.DurationInSeconds = durationInSeconds;
                this._audioToken = token;


                this._audioPath = AudioMessageParameter.GetReceivedAudioPath(this.TableId, this._audioToken);
                if (!File.Exists(this._audioPath))
                {
                    DownloadAudio();
                }
                else
                {
                    this.HasDownloaded = true;
                }
            }
        }

        /// <summary>
        /// Only a ReceiveSuccess for this message's own transfer marks the audio as available;
        /// other statuses leave it unchanged.
        /// </summary>
        private void OnMessageReceived(object sender, MessageData e)
        {
            if (this._transferId != e.TransferId)
                return;

            if (e.Status == MessageStatus.ReceiveSuccess)
            {
                this.HasDownloaded = true;
            }
        }

        private void DownloadAudio()
        {

            this.HasDownloaded = false;
            // HasDownloaded is cleared first so bound views show the not-downloaded state while
            // the WAV is queued.
            _transferId = this._messageManager.ReceiveFileDataQueue.Enqueue(this.TableId, MessageId, this._audioToken, DownloadDataType.Wav);
        }

        /// <summary>
        /// Speech calls and other call modes get different hints; with no current chat info the
        /// touch is dropped without a hint.
        /// </summary>
        protected override void OnTouch(object obj)
        {
            if (this._chatLiveManager.IsChatting)
            {
                var currentChatInfo = _chatLiveManager.CurrentChatInfo;
                if (currentChatInfo != null)
                {
                    if (currentChatInfo.ChatMode == LiveTalkingMode.Speech)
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
            // Any auto-playing audio is stopped before this message reacts.
            AutoPlayAudioQueue.Instance.Cancel();
            if (!this.HasDownloaded)
            {
                _messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(this.MessageId);
                return;
            }
            else
            {
                // Play fires only if the file is still on disk, so a deleted file makes the touch
                // do nothing.
                if(File.Exists(AbsoluteAudioPath))
                {
                    this.Play?.Invoke(this, this.AbsoluteAudioPath);
                }
            }
        }

        protected override void DoDispose()
        {
            this._messageManager.ReceiveFileDataQueue.FileDataReceived -= this.OnMessageReceived;
            // Clearing the path and raising the notification tells bindings that AbsoluteAudioPath
            // is now null.
            this._audioPath = null;
            this.OnPropertyChanged(() => AbsoluteAudioPath);
        }
    }
}
