/*
 * Declares the meeting feature contract. It has twelve notification events, two settable state
 * properties, and request methods for consultation calls, invitations, accepting, rejecting,
 * exiting and destroying rooms, emergency consultations and video muting. The synchronous requests
 * return MeetingRequestResult. The emergency-consultation and video calls are task-based instead,
 * and so is DestroyMeetingRoom. Room-level calls take a roomId string, while the emergency calls
 * take a consultation id or device and doctor strings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ILiveMeeting : IFeature, IDisposable
    {
        event EventHandler<MeetingMemberNotification> MeetingMemberNotificationArrived;
        event EventHandler<StartMeetingNotification> StartMeetingNotificationArrived;
        event EventHandler<CancelStartMeetingNotification> CancelStartMeetingNotificationArrived;
        event EventHandler<AcceptMeetingNotification> AcceptMeetingNotificationArrived;
        event EventHandler<RejectMeetingNotification> RejectMeetingNotificationArrived;
        event EventHandler<ChatPendingMemberTimeoutNotification> ChatPendingMemberTimeoutNotificationArrived;
        event EventHandler<ChatMemberHeartbeatStatusNotification> ChatMemberHeartbeatStatusNotificationArrived;
        event EventHandler<MeetingHangupNotification> MeetingHangupNotificationArrived;
        event EventHandler<MuteVideoUserChangeNotification> MuteVideoUserChangeNotificationArrived;
        event EventHandler<StartEmergencyConsultationNotification> StartEmergencyConsultationNotificationArrived;
        event EventHandler<RejectEmergencyConsultationNotification> RejectEmergencyConsultationNotificationArrived;
        event EventHandler<CancelEmergencyConsultationNotification> CancelEmergencyConsultationNotificationArrived;

        /// <summary>
        /// IsMeeting and CurrentRoleType both have public setters, so code outside the
        /// implementation can change the meeting flag and role directly.
        /// </summary>
        bool IsMeeting
        {
            get;
            set;
        }

        MeetingRoleType CurrentRoleType
        {
            get;
            set;
        }

        MeetingRequestResult RequestConsultationCall(string chatTableId, List<RecipientInfo> recipientInfos, List<string> terminalIds, string initiatorName, string consultationId);
        MeetingRequestResult CancelStartMeetingCall(string roomId);
        MeetingRequestResult InviteMeetingMember(string roomId, FeatureSource feature, List<RecipientInfo> recipientInfos);
        /// <summary>
        /// This AcceptMeeting overload takes the whole arrived notification and returns nothing.
        /// The overload below takes the room id, feature source, live state and initiator id, and
        /// returns a MeetingRequestResult.
        /// </summary>
        void AcceptMeeting(AcceptMeetingNotification acceptMeetingNotification);
        /// <summary>
        /// name and terminalId default to empty strings, so a plain exit passes only the room id
        /// and the forceClosed flag.
        /// </summary>
        MeetingRequestResult ExitMeeting(string roomId, bool forceClosed, string name = "", string terminalId = "");

        MeetingRequestResult AcceptMeeting(string roomId, FeatureSource featureSource, LiveStates liveStates, string initiatorId);
        MeetingRequestResult RejectMeeting(string roomId, string initiatorId);

        /// <summary>
        /// Yields a dedicated result type. RejectEmergencyConsultationAsync and
        /// CancelEmergencyConsulttationAsync report only a bool.
        /// </summary>
        Task<CreateAndStartEmergencyConsultationResult> CreateAndStartEmergencyConsultationAsync(
            string equCode, string applyDoctor, string expertDoctor);

        Task<bool> RejectEmergencyConsultationAsync(string consultationId, string doctorId);
        Task<bool> CancelEmergencyConsulttationAsync(string consultationId, string expertId);

        Task<bool> OpenVideoUserAsync(string roomId);
        Task<bool> MuteVideoUserAsync(string roomId);
        /// <summary>
        /// Returns a task, so callers must await it to read the MeetingRequestResult. Unlike the
        /// other room calls, it also takes a user id.
        /// </summary>
        Task<MeetingRequestResult> DestroyMeetingRoom(string roomId, string userId);
    }
}
