using System;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// The teacher's side of a training chat with a guest (for TeacherCourseLivePageViewModel):
    /// invites a guest, relays accept / reject / push / disconnect from the chat room, and keeps the guest's frame size.
    /// </summary>
    public class TrainingTeacherChatLiveManager : TrainingChatLiveBase
    {
        private const int MaxMemberNameLength = 8;

        /// <summary>The guest accepted; the argument is the guest's training pull URL.</summary>
        public event Action<string> CurrentClientStartPull;

        /// <summary>The teacher starts pushing to the guest.</summary>
        public event Action CurrentClientStartPush;

        /// <summary>The chat ended.</summary>
        public event Action Disconnected;

        /// <summary>The invited guest rejected.</summary>
        public event Action TrainingGuestReject;

        /// <summary>Width of the guest's frame, as the guest reported it on accepting.</summary>
        public string GuestTrainingWidth { get; private set; }

        /// <summary>Height of the guest's frame, as the guest reported it on accepting.</summary>
        public string GuestTrainingHeight { get; private set; }

        public TrainingTeacherChatLiveManager()
        {
            TrainingChatRoom.TrainingChatLiveAccetped += OnAccepted;
            TrainingChatRoom.TrainingChatLiveRejected += OnRejected;
            TrainingChatRoom.TrainingDisconnected += OnTrainingDisconnected;
            TrainingChatRoom.TrainningStartPush += OnStartPush;
        }

        private void OnAccepted(object sender, TrainingChatRecipientInfo e)
        {
            GuestTrainingWidth = e?.GuestTrainingWidth;
            GuestTrainingHeight = e?.GuestTrainingHeight;
            IsChatting = true;
            CurrentClientStartPull?.Invoke(e?.GuestTrainingPullUrl);
        }

        private void OnRejected(object sender, DisconnectedType e)
        {
            IsChatting = false;
            TrainingGuestReject?.Invoke();
        }

        private void OnStartPush(object sender, string e)
        {
            CurrentClientStartPush?.Invoke();
        }

        private void OnTrainingDisconnected(object sender, DisconnectedType e)
        {
            IsChatting = false;
            Disconnected?.Invoke();
        }

        /// <summary>Invites the member into a training chat as the guest.</summary>
        public void OnInviteMember(TrainingMember member)
        {
            if (member == null)
            {
                return;
            }
            TrainingChatRoom.StarTrainingLive(TrainningRoleTypeInChatting.Guest, member.MemberId);
        }

        /// <summary>Cancels an invitation not yet answered.</summary>
        public void CancelLiveTalking()
        {
            TrainingChatRoom.TrainingChatLiveCancel();
        }

        /// <summary>Ends the chat with the guest.</summary>
        /// <returns>true once the chat is left (callers stay on the page otherwise).</returns>
        public bool DisconnectCom()
        {
            if (IsChatting)
            {
                TrainingChatRoom.TrainingChatLiveHangup(TrainningRoleTypeInChatting.Teacher);
            }
            IsChatting = false;
            return true;
        }

        /// <summary>Shortens a member name for a button: at most 8 characters, then "...".</summary>
        public string LimitMemberNameLength(string name)
        {
            if (string.IsNullOrEmpty(name) || name.Length <= MaxMemberNameLength)
            {
                return name;
            }
            return name.Substring(0, MaxMemberNameLength) + "...";
        }

        protected override void DoDispose()
        {
            TrainingChatRoom.TrainingChatLiveAccetped -= OnAccepted;
            TrainingChatRoom.TrainingChatLiveRejected -= OnRejected;
            TrainingChatRoom.TrainingDisconnected -= OnTrainingDisconnected;
            TrainingChatRoom.TrainningStartPush -= OnStartPush;
            base.DoDispose();
        }
    }
}
