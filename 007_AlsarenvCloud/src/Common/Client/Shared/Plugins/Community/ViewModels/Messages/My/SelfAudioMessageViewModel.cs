/*
 * Shows an audio message sent by the current account, labelled as Myself, whose clip is fetched
 * the same way as a received file. The constructor parses a download token and a duration and
 * derives the local path from the table id and the token. It then either marks the clip downloaded
 * or enqueues a WAV download on the message manager's file queue. OnMessageReceived watches that
 * shared queue and sets HasDownloaded when the matching transfer succeeds. OnTouch then plays the
 * file, or asks the queue to fetch it at once if it is still missing, and DoDispose detaches the
 * queue handler and clears the path.
 */
using System;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    /// <summary>
    /// 语音留言
    /// </summary>
    class SelfAudioMessageViewModel : UserMessageBaseViewModel, IAudioMessageViewModel
    {
        readonly IMessageManager _messageManager;
        /// <summary>
        /// Id returned by Enqueue, used to pick this clip's completion out of every file event the
        /// shared queue raises; it keeps its default value when the file already existed.
        /// </summary>
        TransferId _transferId;
        readonly string _audioToken;
        bool _hasDownloaded;
        string _audioPath;
        readonly ILiveTalkingManager _liveTalkingManager;
        readonly IUIManager _uiManager;

        /// <summary>
        /// 是否已经下载
        /// </summary>
        public bool HasDownloaded
        {
            get => _hasDownloaded;
            set
            {
                // The notification is raised only on an actual change, so repeated sets of the
                // same value are silent.
                if (_hasDownloaded != value)
                {
                    _hasDownloaded = value;
                    OnPropertyChanged(nameof(HasDownloaded));
                }
            }
        }

        /// <summary>
        /// 消息状态图片
        /// </summary>
        public byte[] SendStatusImage { get => LoadImageHelper.LoadImageBytes("SendSuccess", true); }

        /// <summary>
        /// 播放时长
        /// </summary>
        public int DurationInSeconds { get; }

        /// <summary>
        /// 绝对路径
        /// </summary>
        public string AbsoluteAudioPath { get => _audioPath; }

        /// <summary>
        /// 播放语音时触发的事件
        /// </summary>
        public event EventHandler<string> Play;

        /// <summary>
        /// 初始化<see cref="SelfAudioMessageViewModel"></see>。
        /// </summary>
        /// <param name="message">本地存储的聊天消息。</param>
        public SelfAudioMessageViewModel(LocalMessage message) : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, TranslateHelper.Translate("Myself"), UserAvatarHelper.GetMyAvatar())
        {
            _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            // The handler is attached before DownloadAudio enqueues the transfer, and it is
            // removed again in DoDispose.
            _messageManager.ReceiveFileDataQueue.FileDataReceived += OnMessageReceived;

            // If the content does not parse, no download starts, the path stays null and
            // HasDownloaded stays false.
            if (AudioMessageParameter.TryParseSelfSendContent(message.Content, out string audioToken, out int durationInSeconds))
            {
                DurationInSeconds = durationInSeconds;
                _audioToken = audioToken;
                _audioPath = AudioMessageParameter.GetReceivedAudioPath(TableId, _audioToken);

                if (!System.IO.File.Exists(_audioPath))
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
            // Events for other transfers are ignored. A finished transfer with any status other
            // than ReceiveSuccess leaves HasDownloaded false.
            if (_transferId == e.TransferId)
            {
                if (e.Status == MessageStatus.ReceiveSuccess)
                {
                    HasDownloaded = true;
                }
            }
        }

        private void DownloadAudio()
        {
            // Reset so that views show the not-downloaded state until OnMessageReceived sees
            // success.
            HasDownloaded = false;
            _transferId = _messageManager.ReceiveFileDataQueue.Enqueue(TableId, MessageId, _audioToken, DownloadDataType.Wav);
        }

        protected override void OnTouch(object obj)
        {
            if (_liveTalkingManager.CurrentLiveTalking != null)
            {
                _uiManager.ShowHintMessage("CanNotUseWhenLiveCalling");
                return;
            }

            AutoPlayAudioQueue.Instance.Cancel();
            // While the clip is not downloaded, a touch asks the queue to fetch this message now
            // instead of playing it.
            if (!HasDownloaded)
            {
                _messageManager.ReceiveFileDataQueue.DownloadDataImmediatelly(MessageId);
            }
            else if (System.IO.File.Exists(AbsoluteAudioPath))
            {
                // Play fires only when the file is still on disk at the time of the touch.
                Play?.Invoke(this, AbsoluteAudioPath);
            }
        }

        /// <summary>
        /// dispose动作
        /// </summary>
        protected override void DoDispose()
        {
            // Detaching stops the shared queue from keeping this view model reachable and calling
            // into it after disposal.
            _messageManager.ReceiveFileDataQueue.FileDataReceived -= OnMessageReceived;
            _audioPath = null;
            this.OnPropertyChanged(() => AbsoluteAudioPath);
        }
    }
}
