/*
 * Drives the waiting page shown while a live speech or video chat request goes out to another
 * user. The constructor refuses to build when a previous page closed less than a second ago, then
 * subscribes to the chat manager's join, reject and disconnect events. RequestChat sends the
 * request off the UI thread and makes the page visible only on success; otherwise the page closes
 * at once. ReleaseResource detaches the events and stops the sound, the base close runs on the
 * main dispatcher, and HasHandled decides whether closing also sends a cancel to the server.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    class ChatInitiatorPageViewModel : ModalPageViewModel, IChatInitiatorPageViewModel
    {
        /// <summary>
        /// Shared by all instances and set when a page closes. The 1900-01-01 value means no page
        /// has closed yet, so the one-second check is skipped.
        /// </summary>
        private static DateTime _prveEndTime =new  DateTime(1900, 1, 1);
        private readonly IRtcChatLiveManager _rtcChaLiveManager;
        private readonly IPlatformManager _platformManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly string _roomId;
        private readonly string _cipientId;
        private readonly bool _onlyAudio;

        public ButtonCommand CancelCommand { get; }

        public bool HasHandled { get; protected set; }
        public string Name { get; }
        public byte[] SmallAvatar { get; }

        public ChatInitiatorPageViewModel(string roomId, string cipientId,
            string cipientName, byte[] cipientSmallAvatar, LiveTalkingMode liveTalkingMode)
        {
            //防止频繁点击
            if (_prveEndTime > new DateTime(1900,1,1) && (DateTime.Now - _prveEndTime).TotalSeconds < 1 || IsBusy)
            {
                // Because && binds before ||, this runs when the last close was under a second ago
                // (for example 0.6 s) or when IsBusy is set. Throwing means the caller never gets
                // a view model.
                var uiMgr = AppManager.Instance.GetManager<IUIManager>();
                uiMgr.ShowHintMessage("ServiceIsBusy");
                throw new Exception("Too many requests");
            }

            IsVisible = false;
            _roomId = roomId;
            SmallAvatar = cipientSmallAvatar;
            Name = cipientName;
            _cipientId = cipientId;

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _rtcChaLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _rtcChaLiveManager.JoinChatNotifyArrived += OnJoinChatNotifyArrived;
            _rtcChaLiveManager.Disconnected += OnDisconnected;
            _rtcChaLiveManager.RejectChatNotifyArrived += OnRejectChatNotifyArrived;
            CancelCommand = new ButtonCommand(OnCancelLiveTalking, "Cancel");
            // Speech mode sends _onlyAudio as true to RequestChat; any other mode sends false.
            if (liveTalkingMode == LiveTalkingMode.Speech)
            {
                _onlyAudio = true;
                Description = "WaitingForSpeechAccepting";
            }
            else
            {
                _onlyAudio = false;
                Description = "WaitingForVideoAccepting";
            }
        }

        public async Task RequestChat(Action callback)
        {
            bool success = false;
            try
            {
                IsBusy = true;
                // The request runs on a worker thread. The sound, visibility and callback are
                // moved to the main dispatcher and happen only when the request succeeds.
                await Task.Run(() =>
                {
                    success = _rtcChaLiveManager.RequestChat(_roomId, _cipientId, _onlyAudio);
                    if (success)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            _platformManager.MediaHelper.PlaySound();
                            IsVisible = true;
                            callback.Invoke();
                        });
                    }
                });
            }
            catch (Exception e)
            {
                IsBusy = false;
                Logger.WriteLineError($"RequestChat ex:{e}");
            }
            finally
            {
                IsBusy = false;
                // A failed or throwing request is marked handled before closing, so
                // OnClosedRequest skips CancelRequestRtcChat.
                if (!success)
                {
                    HasHandled = true;
                    OnClosedRequest();
                }
            }
        }

        private void ReleaseResource()
        {
            _platformManager.MediaHelper.StopSound();
            _rtcChaLiveManager.Disconnected -= OnDisconnected;
            _rtcChaLiveManager.JoinChatNotifyArrived -= OnJoinChatNotifyArrived;
            _rtcChaLiveManager.RejectChatNotifyArrived -= OnRejectChatNotifyArrived;
        }

        private void OnJoinChatNotifyArrived(object sender, ChatSubscriberInfo e)
        {
            // The callee joined, so this closes through the base directly. That skips ExitChat,
            // the cancel call and the _prveEndTime update.
            HasHandled = true;
            ReleaseResource();
            _platformManager.MainDispatcher.Invoke(() => base.OnClosedRequest());
        }

        private void OnDisconnected(object sender, Client.Shared.Managers.Community.DisconnectedType e)
        {
            // Marking it handled makes the close exit the chat without sending a cancel.
            HasHandled = true;
            OnClosedRequest();
        }
        
        private void OnRejectChatNotifyArrived(object sender, ChatSubscriberInfo e)
        {
            ReleaseResource();
            _platformManager.MainDispatcher.Invoke(() => base.OnClosedRequest());
        }

        private void OnCancelLiveTalking(object obj)
        {
            OnClosedRequest();
        }

        /// <summary>
        /// This is async void, so callers do not wait for it. ReleaseResource runs first to stop
        /// the sound and detach events, then ExitChat runs off the UI thread.
        /// </summary>
        protected override async void OnClosedRequest()
        {
            try
            {
                IsBusy = true;
                ReleaseResource();
                await Task.Run(() => { _rtcChaLiveManager.ExitChat("ChatInitiatorPageViewModel-OnClosedRequest"); });
                // Only an unhandled close, such as the Cancel button, asks the server to cancel
                // the request. The current account's id is used as the requester.
                if (!HasHandled)
                {
                    try
                    {
                        await Task.Run(() =>
                        {
                            var accountMgr = AppManager.Instance.GetManager<IAccountManager>();
                            var accountDetail = accountMgr.CurrentAccountDetail;
                            _vCloudClientManager.LiveTalking.CancelRequestRtcChat(_roomId, accountDetail.Id, _cipientId);
                        });
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Chat Initiator Cancel Request RtcChat error:{e}");
                    }
                }
                // This is recorded only when ExitChat and the cancel step finish without an outer
                // exception. It feeds the constructor's one-second check.
                _prveEndTime = DateTime.Now;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Chat Initiator  exitChat error:{e}");
            }
            finally
            {
                IsBusy = false;
                // The base close always runs on the main dispatcher, even when exiting the chat
                // failed.
                _platformManager.MainDispatcher.Invoke(() =>
                    base.OnClosedRequest());
            }
        }
    }
}
