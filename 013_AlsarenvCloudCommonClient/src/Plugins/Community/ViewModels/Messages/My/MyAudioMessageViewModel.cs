/*
 * Wraps an audio message sent by the current user. The constructor parses the stored content into
 * a relative audio path and a duration, then resolves the absolute path under the account folder.
 * Touching the message does one of three things: it shows a hint while a live chat is running, it
 * resends a failed message, or it raises Play with the absolute path so the view can play the
 * file. GetMessageParameter rebuilds the send parameter from the parsed fields for the base
 * class's resend path. DoDispose clears the path and notifies bindings.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages.My
{
    public class MyAudioMessageViewModel : MyMessageBaseViewModel, IAudioMessageViewModel
	{
        private readonly string _relativeAudioPath;
		private readonly IChatLiveManager _chatLiveManager;
		private readonly IUIManager _uiManager;
        public string AbsoluteAudioPath { get; private set; }
        public int DurationInSeconds { get; }
        public event EventHandler<string> Play;

        public MyAudioMessageViewModel(LocalMessage message)
            : base(message.TableId, message.Id, message.UpdateTime, message.SenderId, message.Status, message.TransferId)
        {
            _chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
			_uiManager = AppManager.Instance.GetManager<IUIManager>();
            string relativeAudioPath;
            int durationInSeconds;
            // If parsing fails, both paths stay null and DurationInSeconds stays 0, so a later
            // Play is raised with a null path.
            if (AudioMessageParameter.TryParseMySendContent(message.Content, out relativeAudioPath, out durationInSeconds))
            {
                _relativeAudioPath = relativeAudioPath;
                AbsoluteAudioPath = Path.Combine(PlatformManager.AccountIdFolder, _relativeAudioPath);
                DurationInSeconds = durationInSeconds;
            }
        }

        protected override void OnTouch(Object obj)
		{
			// While a chat is active, nothing plays or resends. The hint depends on whether the
			// mode is Speech, and no hint is shown when CurrentChatInfo is null.
			if (_chatLiveManager.IsChatting)
			{
					var chat = _chatLiveManager.CurrentChatInfo;
					if (chat != null)
					{
						if (chat.ChatMode == LiveTalkingMode.Speech)
						{
						_uiManager.ShowHintMessage("CanNotUseWhenLiveCalling");						
						}
						else
						{
						_uiManager.ShowHintMessage("CanNotUseWhenVideoCalling");
						}
					}
				
			}
			else
			{
             // The auto-play queue is cancelled on both the resend branch and the play branch.
             AutoPlayAudioQueue.Instance.Cancel();
            // The base OnTouch is not called, so a NoPermissionSpeaking status raises Play here
            // instead of resending; only SendFail resends.
            if (Status == MessageStatus.SendFail)
            {
                ResendMessage();
            }
            else
            {
                Play?.Invoke(this, AbsoluteAudioPath);
            }
		}
		}

		protected override IMessageContentParameter GetMessageParameter(String messageId, String chatTableId)
		{
			return new AudioMessageParameter(messageId, chatTableId, _relativeAudioPath, DurationInSeconds, AbsoluteAudioPath);
		}

		protected override void DoDispose()
		{
			base.DoDispose();

			// This runs after base.DoDispose has unsubscribed from send results. The property
			// change lets bound views drop the file path.
			AbsoluteAudioPath = null;
			OnPropertyChanged(() => AbsoluteAudioPath);
		}
	}
}
