/*
 * Sends a remote diagnosis live-talk request to one recipient and shows the initiator page only if
 * the request succeeds. RequestChat sends the request on a background task. On success it then, on
 * the main dispatcher, plays a sound, makes the page visible and runs the caller's callback. When
 * the request fails or throws before success is set, the page is marked handled and asks to close.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    internal class RemoteDiagnosisChatInitiatorViewModel : ChatInitiatorPageViewModel
    {
        private readonly string _roomId;
        private readonly string _cipientId;
        private readonly string _terminalId;

        public RemoteDiagnosisChatInitiatorViewModel(string roomId, string cipientId, string cipientName,
            byte[] cipientSmallAvatar, LiveTalkingMode liveTalkingMode, string terminalId)
            : base(roomId, cipientId, cipientName, cipientSmallAvatar, liveTalkingMode)
        {
            _roomId = roomId;
            _cipientId = cipientId;
            _terminalId = terminalId;
        }

        public async Task RequestChat(Action callback)
        {
            bool success = false;
            try
            {
                IsBusy = true;
                var rtcChaLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                // The manager call runs off the calling thread, and the UI changes are sent back
                // through the main dispatcher.
                await Task.Run(() =>
                {
                    success = rtcChaLiveManager.RequestRemoteDiagnosisChat(_roomId, _cipientId, _terminalId);
                    if (success)
                    {
                        platformManager.MainDispatcher.Invoke(() =>
                        {
                            platformManager.MediaHelper.PlaySound();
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
                if (!success)
                {
                    HasHandled = true;
                    OnClosedRequest();
                }
            }
        }
    }
}
