using System;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// A guest's side of a training chat with the teacher (for GuestCourseLivePageViewModel):
    /// relays the chat room's request / accept / push / disconnect events as the actions the page subscribes to and
    /// answers a request (accept with the screen size, or reject).
    /// </summary>
    public class TrainingGuestChatLiveManager : TrainingChatLiveBase
    {
        private TrainningChatInitiatorInfo _request;

        /// <summary>The teacher asked this guest into a chat; the argument is the teacher's id.</summary>
        public event Action<string> TrainingChatLiveArrived;

        /// <summary>This guest accepted and the chat is on.</summary>
        public event Action GuestAcceptingTraingChat;

        /// <summary>The guest starts pulling the teacher's stream.</summary>
        public event Action CurrentClientStartPull;

        /// <summary>The guest starts pushing; the argument is the training push URL.</summary>
        public event Action<string> CurrentClientStartPush;

        /// <summary>The chat ended (hung up, kicked or offline).</summary>
        public event Action Disconnected;

        public TrainingGuestChatLiveManager()
        {
            TrainingChatRoom.TrainingChatLiveRequestArrived += OnRequestArrived;
            TrainingChatRoom.TrainningStartPush += OnStartPush;
            TrainingChatRoom.TrainingDisconnected += OnTrainingDisconnected;
        }

        private void OnRequestArrived(object sender, TrainningChatInitiatorInfo e)
        {
            _request = e;
            TrainingChatLiveArrived?.Invoke(e?.InitiatorId);
        }

        private void OnStartPush(object sender, string pushUrl)
        {
            CurrentClientStartPush?.Invoke(pushUrl);
        }

        private void OnTrainingDisconnected(object sender, DisconnectedType e)
        {
            IsChatting = false;
            _request = null;
            Disconnected?.Invoke();
        }

        /// <summary>Accepts the pending request with this device's screen size, then starts pulling.</summary>
        public void AcceptLiveTalking(int width, int height)
        {
            TrainingChatRoom.AcceptTrainingChatRequest(width.ToString(), height.ToString());
            IsChatting = true;
            GuestAcceptingTraingChat?.Invoke();
            CurrentClientStartPull?.Invoke();
        }

        /// <summary>Rejects the pending request.</summary>
        public void RejectLiveTalking()
        {
            TrainingChatRoom.TrainingChatReject(IsConnected, _request?.RoomId ?? string.Empty);
            _request = null;
        }

        /// <summary>Leaves the chat as the guest.</summary>
        /// <returns>true once the chat is left (callers stay on the page otherwise).</returns>
        public bool DisconnectCom()
        {
            if (IsChatting)
            {
                TrainingChatRoom.TrainingChatLiveHangup(TrainningRoleTypeInChatting.Guest);
            }
            IsChatting = false;
            _request = null;
            return true;
        }

        protected override void DoDispose()
        {
            TrainingChatRoom.TrainingChatLiveRequestArrived -= OnRequestArrived;
            TrainingChatRoom.TrainningStartPush -= OnStartPush;
            TrainingChatRoom.TrainingDisconnected -= OnTrainingDisconnected;
            base.DoDispose();
        }
    }
}
