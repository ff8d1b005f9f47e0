/*
 * Represents an audio message that the current account sent, as a chat item that can play, resend
 * or rebuild its content. The constructor parses the stored content into a path relative to the
 * account folder and a duration. OnTouch uses the path to resend a failed message or to raise Play
 * with the absolute path. GetMessageParameter hands the same values back as an
 * AudioMessageParameter, and DoDispose clears the path after the base cleanup.
 */
using System;
using System.IO;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages.My
{
    /// <summary>
    /// 我发送的录音消息ViewModel（发给其他人）。
    /// </summary>
    class MyAudioMessageViewModel : MyMessageBaseViewModel, IAudioMessageViewModel
    {
        /// <summary>
        /// Path as stored in the message content, relative to PlatformManager.AccountIdFolder; kept
        /// so GetMessageParameter can pass it back unchanged.
        /// </summary>
        readonly string _relativeAudioPath;
        readonly ILiveTalkingManager _liveTalkingManager;
        readonly IUIManager _uiManager;

        /// <summary>
        /// 绝对路径
        /// </summary>
        public string AbsoluteAudioPath { get; private set; }

        /// <summary>
        /// 播放时长
        /// </summary>
        public int DurationInSeconds { get; }

        /// <summary>
        /// 播放语音时触发的事件
        /// </summary>
        public event EventHandler<string> Play;

        /// <summary>
        /// 初始化<see cref="MyAudioMessageViewModel"></see>。
        /// </summary>
        /// <param name="message">本地存储的聊天消息。</param>
        public MyAudioMessageViewModel(LocalMessage message) :
           base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId)
        {
            _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            // If the content does not parse, both paths stay null and DurationInSeconds stays 0.
            if (AudioMessageParameter.TryParseMySendContent(message.Content, out string relativePath1, out int durationInSeconds))
            {
                this._relativeAudioPath = relativePath1;
                this.AbsoluteAudioPath = Path.Combine(PlatformManager.AccountIdFolder, this._relativeAudioPath);
                this.DurationInSeconds = durationInSeconds;
            }
        }

        protected override void OnTouch(object obj)
        {
            // Touches are refused while a live talk is in progress, and the user gets a hint
            // instead.
            if (_liveTalkingManager.CurrentLiveTalking != null)
            {
                _uiManager.ShowHintMessage("CanNotUseWhenLiveCalling");
                return;
            }

            // Queued automatic playback is stopped first, on both the resend path and the play
            // path.
            AutoPlayAudioQueue.Instance.Cancel();

            // A message whose send failed is resent on touch instead of being played.
            if (this.Status == MessageStatus.SendFail)
            {
                ResendMessage();
                return;
            }

            Play?.Invoke(this, AbsoluteAudioPath);
        }

        protected override IMessageContentParameter GetMessageParameter(string messageId, string chatTableId)
        {
            // Rebuilds the content for the given message and table ids from the values parsed in
            // the constructor.
            return new AudioMessageParameter(messageId, chatTableId, this._relativeAudioPath, this.DurationInSeconds, AbsoluteAudioPath);
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Nulling the path and raising the change lets bound views release it.
            AbsoluteAudioPath = null;
            this.OnPropertyChanged(() => AbsoluteAudioPath);
        }
    }
}
