/*
 * Declares the tagged messages for remote consultation: live meetings and one-to-one
 * conversations, emergency consultations, appointments, follow-up visits, evaluations, expert
 * lists and shifts, pre-set files and image exchange. Requests derive from ClientRequestMessage,
 * while replies, notifications and list items derive from DictionaryMessage. Every class's static
 * Convert rebuilds it from a received Message through DictionaryMessage.ConvertToMessage. Several
 * members reuse types and item tags from other areas (Live, Account, Admin, Education,
 * LiveTalking), so their layout depends on those definitions. Item classes such as
 * GraphicInfoClientMessage, ExpertDetailMessage and FileItemClientMessage are shared by several
 * requests and replies.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// Request: accept meeting.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.AcceptMeetingRequest)]
    public class AcceptMeetingRequest : ClientRequestMessage
    {
        /// <summary>
        /// RoomId names the room as a string. MeetingResult and StartMeetingNotification also carry
        /// an IntegerRoomId, which this request does not send.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.RecipientId)]
        public string RecipientId { get; set; }

        /// <summary>
        /// FeatureSource and Source are two different enums sent side by side.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorId)]
        public string InitiatorId { get; set; }

        /// <summary>
        /// Source maps to the Source tag. CancelStartMeetingtRequest, ExitMeetingRequest and
        /// RejectMeetingRequest instead map their LoginSource value to the LoginSource tag, so the
        /// two tags are not interchangeable.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Source)]
        public LoginSource Source { get; set; }

        /// <summary>
        /// PushLiveState sends the caller's LiveStates value. AcceptMeetingResult answers with a
        /// State of the same enum.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.PushLiveState)]
        public LiveStates PushLiveState { get; set; }

        /// <summary>
        /// ClientLanguage recurs on most meeting and conversation requests in this file, always
        /// under the ClientLanguage tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ClientLanguage)]
        public LanguageType ClientLanguage { get; set; }

        /// <summary>
        /// Like every Convert here, this returns DictionaryMessage.ConvertToMessage typed to its
        /// own class. Adding a property without its attribute leaves that property out of the tag
        /// mapping.
        /// </summary>
        public static AcceptMeetingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptMeetingRequest>(message);
        }
    }

    /// <summary>
    /// Reply: accept meeting.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.AcceptMeetingResult)]
    public class AcceptMeetingResult : DictionaryMessage
    {
        /// <summary>
        /// A single LiveStates value is the whole result. AcceptMeetingResult,
        /// CancelStartMeetingtResult and ExitMeetingResult share this shape and differ only by
        /// class tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.State)]
        public LiveStates State { get; set; }

        public static AcceptMeetingResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptMeetingResult>(message);
        }
    }

    /// <summary>
    /// Request: add consultation evaluate client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.AddConsultationEvaluateClientRequest)]
    public class AddConsultationEvaluateClientRequest : ClientRequestMessage
    {
        /// <summary>
        /// ConsultationRecordId ties the evaluation to a consultation record. The same tag is used
        /// by the follow-up, image-token, image-sending and quality-status requests in this file.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        /// <summary>
        /// EvaluateGrade and Feedback are the same pair that ConsultationEvaluateClientMessage
        /// maps, so an evaluation read back has the fields that were sent.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.EvaluateGrade)]
        public EvaluateGrade EvaluateGrade { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Feedback)]
        public string Feedback { get; set; }

        public static AddConsultationEvaluateClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddConsultationEvaluateClientRequest>(message);
        }
    }

    /// <summary>
    /// Request: add follow up visit info client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.AddFollowUpVisitInfoClientRequest)]
    public class AddFollowUpVisitInfoClientRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request adds follow-up details under a consultation record.
        /// UpdateFollowUpVisitInfoClientRequest instead addresses an entry by Id and carries only
        /// GeneralCase and ClinicalSituation.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PatientName)]
        public string PatientName { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PatientPhone)]
        public string PatientPhone { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.GeneralCase)]
        public string GeneralCase { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ClinicalSituation)]
        public string ClinicalSituation { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Doctor)]
        public string Doctor { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.OccurredTime)]
        public DateTime OccurredTime { get; set; }

        public static AddFollowUpVisitInfoClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddFollowUpVisitInfoClientRequest>(message);
        }
    }

    /// <summary>
    /// add image and video tokens request2.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.AddImageAndVideoTokensRequest2)]
    public class AddImageAndVideoTokensRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// The record is named by ConsultationRecordId, not by the similarly named
        /// ConsulationRecordId tag that the meeting requests use.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        /// <summary>
        /// Images and videos are referenced by GraphicInfoClientMessage items, which carry token
        /// strings, not file bytes. The item tag is that class's own class tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.GraphicInfos, RemoteDiagnosisTagsId.GraphicInfoClientMessage)]
        public List<GraphicInfoClientMessage> GraphicInfos { get; set; }

        public static AddImageAndVideoTokensRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddImageAndVideoTokensRequest2>(message);
        }
    }

    /// <summary>
    /// appointment message6.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.AppointmentMessage6)]
    internal class AppointmentMessage6 : DictionaryMessage
    {
        /// <summary>
        /// AppointmentMessage6 is internal, and so is FindNewAppointmentsResult6, which lists it.
        /// The language rules then keep it out of any public member of a public type.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.DoctorInfo)]
        public DoctorMessage DoctorInfo { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ExpertInfo)]
        public ExpertInfoMessage ExpertInfo { get; set; }

        /// <summary>
        /// TerminalInfo uses an AdminTagId tag and a type from the Admin namespace, unlike the
        /// RemoteDiagnosis members around it.
        /// </summary>
        [MessageMember(AdminTagId.TerminalMessage)]
        public Alsaren.vCloud.Protocol.Messages.Admin.TerminalMessage TerminalInfo { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// The property's type is AppointmentPatientInfoMessage, but its member tag is
        /// ConsultationPatientInfoMessage.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationPatientInfoMessage)]
        public AppointmentPatientInfoMessage PatientInfo { get; set; }

        /// <summary>
        /// The primary and central hospitals each come as a separate name and id. Nothing in this
        /// class keeps a name in step with its id.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.PrimaryHospitalName)]
        public string PrimaryHospitalName { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PrimaryHospitalId)]
        public string PrimaryHospitalId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.CentralHospitalName)]
        public string CentralHospitalName { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.CentralHospitalId)]
        public string CentralHospitalId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.AppointmentTime)]
        public DateTime AppointmentTime { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.CheckPoint)]
        public string CheckPoint { get; set; }

        /// <summary>
        /// State uses the ConsultationState enum under the State tag.
        /// UpdateConsultationRecordQualityStatusRequest sends the same enum under the
        /// ConsultationState tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.State)]
        public ConsultationState State { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.QueuingNumber)]
        public string QueuingNumber { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ConsultationNumber)]
        public string ConsultationNumber { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.DeviceModel)]
        public string DeviceModel { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ScanDoctor)]
        public string ScanDoctor { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.QualityType)]
        public QualityType QualityType { get; set; }

        /// <summary>
        /// Images arrive as bare token strings and videos as VideoTokenInfoMessage items that pair
        /// a video token with a preview token. GraphicInfos arrives as a third, richer list, and
        /// all three are carried side by side.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.ImageTokens, RemoteDiagnosisTagsId.ImageTokensItem)]
        public List<string> ImageTokens { get; set; }

        [MessageListMember(RemoteDiagnosisTagsId.VideoInfos, RemoteDiagnosisTagsId.VideoTokenInfoMessage)]
        public List<VideoTokenInfoMessage> VideoInfos { get; set; }

        [MessageListMember(RemoteDiagnosisTagsId.GraphicInfos, RemoteDiagnosisTagsId.GraphicInfoClientMessage)]
        public List<GraphicInfoClientMessage> GraphicInfos { get; set; }

        /// <summary>
        /// ReportPreviewPdfMessage maps no members, so each element of this list carries only its
        /// class tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.ReportPreviewPdfs, RemoteDiagnosisTagsId.ReportPreviewPdfMessage)]
        public List<ReportPreviewPdfMessage> ReportPreviewPdfs { get; set; }

        /// <summary>
        /// FollowUpVisitStatus and IsNeedFollowUpVisit are separate members.
        /// SetFollowUpVisitStatusClientRequest and SetNeedFollowUpVisitClientRequest each carry one
        /// of them.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.FollowUpVisitStatus)]
        public FollowUpVisitStatus FollowUpVisitStatus { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.IsNeedFollowUpVisit)]
        public bool IsNeedFollowUpVisit { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.EvaluateGrade)]
        public EvaluateGrade EvaluateGrade { get; set; }

        public static AppointmentMessage6 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AppointmentMessage6>(message);
        }
    }

    /// <summary>
    /// Notification: cancel emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CancelEmergencyConsultationNotification)]
    public class CancelEmergencyConsultationNotification : DictionaryMessage
    {
        /// <summary>
        /// No members are mapped, so the class tag alone is the whole notification.
        /// </summary>
        public static CancelEmergencyConsultationNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelEmergencyConsultationNotification>(message);
        }
    }

    /// <summary>
    /// Request: cancel emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CancelEmergencyConsultationRequest)]
    public class CancelEmergencyConsultationRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request names a consultation and an expert. RejectEmergencyConsultationRequest
        /// carries the same two ids plus DoctorId.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationId)]
        public string ConsultationId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ExpertId)]
        public string ExpertId { get; set; }

        public static CancelEmergencyConsultationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelEmergencyConsultationRequest>(message);
        }
    }

    /// <summary>
    /// Reply: cancel emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CancelEmergencyConsultationResult)]
    public class CancelEmergencyConsultationResult : DictionaryMessage
    {
        /// <summary>
        /// IsSuccess is the only result field. Like any bool, it is false on a newly created
        /// instance.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static CancelEmergencyConsultationResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelEmergencyConsultationResult>(message);
        }
    }

    /// <summary>
    /// Notification: cancel start meeting.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CancelStartMeetingNotification)]
    public class CancelStartMeetingNotification : DictionaryMessage
    {
        public static CancelStartMeetingNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelStartMeetingNotification>(message);
        }
    }

    /// <summary>
    /// Request: cancel start meetingt.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CancelStartMeetingtRequest)]
    public class CancelStartMeetingtRequest : ClientRequestMessage
    {
        /// <summary>
        /// RoomId and InitiatorId identify the meeting. ExitMeetingRequest carries the same
        /// ForceClosed flag under the same tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorId)]
        public string InitiatorId { get; set; }

        /// <summary>
        /// ForceClosed is a non-nullable bool, so the request always states it explicitly.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ForceClosed)]
        public bool ForceClosed { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        public static CancelStartMeetingtRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelStartMeetingtRequest>(message);
        }
    }

    /// <summary>
    /// Reply: cancel start meetingt.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CancelStartMeetingtResult)]
    public class CancelStartMeetingtResult : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.State)]
        public LiveStates State { get; set; }

        public static CancelStartMeetingtResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelStartMeetingtResult>(message);
        }
    }

    /// <summary>
    /// Request: change electron sign url.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ChangeElectronSignUrlRequest)]
    public class ChangeElectronSignUrlRequest : ClientRequestMessage
    {
        /// <summary>
        /// The URL travels as a plain string keyed by UserId. DeleteElectronSignUrlRequest carries
        /// only the UserId.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ElectronSignUrl)]
        public string ElectronSignUrl { get; set; }

        public static ChangeElectronSignUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeElectronSignUrlRequest>(message);
        }
    }

    /// <summary>
    /// Item: consultation evaluate client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ConsultationEvaluateClientMessage)]
    public class ConsultationEvaluateClientMessage : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.EvaluateGrade)]
        public EvaluateGrade EvaluateGrade { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Feedback)]
        public string Feedback { get; set; }

        public static ConsultationEvaluateClientMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ConsultationEvaluateClientMessage>(message);
        }
    }

    /// <summary>
    /// Item: consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ConsultationMessage)]
    public class ConsultationMessage : DictionaryMessage
    {
        /// <summary>
        /// ConsultationMessage carries only the consultation id and the patient's id and name. It
        /// has no state or time members.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationId)]
        public string ConsultationId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PatientId)]
        public string PatientId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PatientName)]
        public string PatientName { get; set; }

        public static ConsultationMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ConsultationMessage>(message);
        }
    }

    /// <summary>
    /// Request: create and start emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CreateAndStartEmergencyConsultationRequest)]
    public class CreateAndStartEmergencyConsultationRequest : ClientRequestMessage
    {
        /// <summary>
        /// All three members are plain strings. CreateAndStartEmergencyConsultationResult answers
        /// with an Id together with IsSuccess.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.EquCode)]
        public string EquCode { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ApplyDoctor)]
        public string ApplyDoctor { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ExpertDoctor)]
        public string ExpertDoctor { get; set; }

        public static CreateAndStartEmergencyConsultationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateAndStartEmergencyConsultationRequest>(message);
        }
    }

    /// <summary>
    /// Reply: create and start emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CreateAndStartEmergencyConsultationResult)]
    public class CreateAndStartEmergencyConsultationResult : DictionaryMessage
    {
        /// <summary>
        /// Id and IsSuccess are independent members. This class does not tie Id being set to
        /// IsSuccess being true.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static CreateAndStartEmergencyConsultationResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateAndStartEmergencyConsultationResult>(message);
        }
    }

    /// <summary>
    /// create appointment request1.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CreateAppointmentRequest1)]
    public class CreateAppointmentRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// Name, Gender, Age and Birthday describe the patient inline. Age is a string and Birthday
        /// a DateTime, and the two are not checked against each other.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Name)]
        public string Name { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Gender)]
        public GenderType Gender { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Age)]
        public string Age { get; set; }

        /// <summary>
        /// In this request Id sits among the patient fields. UpdateAppointmentRequest1 has separate
        /// Id and PatientId members.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ContactInfo)]
        public string ContactInfo { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.History)]
        public string History { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PrimaryDiagnosis)]
        public string PrimaryDiagnosis { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.HospitalId)]
        public string HospitalId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ExpertId)]
        public string ExpertId { get; set; }

        /// <summary>
        /// AppointDate is a DateTime. This class does not compare it with the current time.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.AppointDate)]
        public DateTime AppointDate { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InspectionItems)]
        public string InspectionItems { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.DeviceModel)]
        public string DeviceModel { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Birthday)]
        public DateTime Birthday { get; set; }

        /// <summary>
        /// CreatorId appears only in this request. UpdateAppointmentRequest1 has no counterpart to
        /// it.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.CreatorId)]
        public string CreatorId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ScanDoctor)]
        public string ScanDoctor { get; set; }

        public static CreateAppointmentRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateAppointmentRequest1>(message);
        }
    }

    /// <summary>
    /// Notification: customized hint.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.CustomizedHintNotification)]
    public class CustomizedHintNotification : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.CustomizedHint)]
        public string CustomizedHint { get; set; }

        /// <summary>
        /// The hint text and its ClientTipTypes value are the notification's only two members.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ClientTipTypes)]
        public ClientTipTypes ClientTipTypes { get; set; }

        public static CustomizedHintNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CustomizedHintNotification>(message);
        }
    }

    /// <summary>
    /// Request: delete consultation evaluate client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.DeleteConsultationEvaluateClientRequest)]
    public class DeleteConsultationEvaluateClientRequest : ClientRequestMessage
    {
        /// <summary>
        /// Ids is a string list under the Ids and IdsItem tags, the same pair
        /// DeleteFollowUpVisitInfoClientRequest uses. An empty list is not rejected here.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.Ids, RemoteDiagnosisTagsId.IdsItem)]
        public List<string> Ids { get; set; }

        public static DeleteConsultationEvaluateClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteConsultationEvaluateClientRequest>(message);
        }
    }

    /// <summary>
    /// Request: delete electron sign url.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.DeleteElectronSignUrlRequest)]
    public class DeleteElectronSignUrlRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        public static DeleteElectronSignUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteElectronSignUrlRequest>(message);
        }
    }

    /// <summary>
    /// Request: delete follow up visit info client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.DeleteFollowUpVisitInfoClientRequest)]
    public class DeleteFollowUpVisitInfoClientRequest : ClientRequestMessage
    {
        [MessageListMember(RemoteDiagnosisTagsId.Ids, RemoteDiagnosisTagsId.IdsItem)]
        public List<string> Ids { get; set; }

        public static DeleteFollowUpVisitInfoClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteFollowUpVisitInfoClientRequest>(message);
        }
    }

    /// <summary>
    /// Request: destroy meeting room.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.DestroyMeetingRoomRequest)]
    public class DestroyMeetingRoomRequest : ClientRequestMessage
    {
        /// <summary>
        /// DestroyMeetingRoomRequest carries only the room and the user, with none of the source or
        /// language fields the other meeting requests send.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        public static DestroyMeetingRoomRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DestroyMeetingRoomRequest>(message);
        }
    }

    /// <summary>
    /// Request: exit independ conversation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ExitIndependConversationRequest)]
    public class ExitIndependConversationRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request mirrors StartIndependConversationRequest2's room, initiator, name,
        /// language, source and terminal fields. It has no Mode, FeatureSource or
        /// ConsulationRecordId.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorName)]
        public string InitiatorName { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ClientLanguage)]
        public LanguageType ClientLanguage { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Source)]
        public LoginSource Source { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.TerminalId)]
        public string TerminalId { get; set; }

        public static ExitIndependConversationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExitIndependConversationRequest>(message);
        }
    }

    /// <summary>
    /// Request: exit meeting.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ExitMeetingRequest)]
    public class ExitMeetingRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// Here RecipientIds is a list of strings with RecipientIdsItem as the item tag.
        /// InviteMeetingMembersRequest and StartMeetingRequest2 use the same RecipientIds list tag
        /// for RecipientInfo objects instead.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.RecipientIds, RemoteDiagnosisTagsId.RecipientIdsItem)]
        public List<string> RecipientIds { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ForceClosed)]
        public bool ForceClosed { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ClientLanguage)]
        public LanguageType ClientLanguage { get; set; }

        public static ExitMeetingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExitMeetingRequest>(message);
        }
    }

    /// <summary>
    /// Reply: exit meeting.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ExitMeetingResult)]
    public class ExitMeetingResult : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.State)]
        public LiveStates State { get; set; }

        public static ExitMeetingResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExitMeetingResult>(message);
        }
    }

    /// <summary>
    /// Item: expert detail.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ExpertDetailMessage)]
    public class ExpertDetailMessage : DictionaryMessage
    {
        /// <summary>
        /// ExpertDetailMessage is the element type of both FindAllExpertsResult and
        /// FindAllExpertsWithShiftsResult, which use the same ExpertDetails list tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Name)]
        public string Name { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.FullName)]
        public string FullName { get; set; }

        /// <summary>
        /// Shifts are Account-namespace ShiftMessage items with an AccountTagId item tag.
        /// GetShiftsResult and UpdateShiftsRequest use the same element type and item tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.Shifts, AccountTagId.ShiftMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Account.ShiftMessage> Shifts { get; set; }

        public static ExpertDetailMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExpertDetailMessage>(message);
        }
    }

    /// <summary>
    /// Item: file item client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FileItemClientMessage)]
    public class FileItemClientMessage : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.FileName)]
        public string FileName { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.OriginalFileUrl)]
        public string OriginalFileUrl { get; set; }

        /// <summary>
        /// FileType is a raw int, not an enum, so its values are not limited by the type system.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.FileType)]
        public int FileType { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Uploader)]
        public string Uploader { get; set; }

        public static FileItemClientMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FileItemClientMessage>(message);
        }
    }

    /// <summary>
    /// Request: find all experts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindAllExpertsRequest)]
    public class FindAllExpertsRequest : ClientRequestMessage
    {
        /// <summary>
        /// FindAllExpertsRequest and FindAllExpertsWithShiftsRequest each carry only a HospitalId.
        /// Only their class tags differ.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.HospitalId)]
        public string HospitalId { get; set; }

        public static FindAllExpertsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllExpertsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find all experts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindAllExpertsResult)]
    public class FindAllExpertsResult : DictionaryMessage
    {
        [MessageListMember(RemoteDiagnosisTagsId.ExpertDetails, RemoteDiagnosisTagsId.ExpertDetailMessage)]
        public List<ExpertDetailMessage> ExpertDetails { get; set; }

        public static FindAllExpertsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllExpertsResult>(message);
        }
    }

    /// <summary>
    /// Request: find all experts with shifts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindAllExpertsWithShiftsRequest)]
    public class FindAllExpertsWithShiftsRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.HospitalId)]
        public string HospitalId { get; set; }

        public static FindAllExpertsWithShiftsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllExpertsWithShiftsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find all experts with shifts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindAllExpertsWithShiftsResult)]
    public class FindAllExpertsWithShiftsResult : DictionaryMessage
    {
        [MessageListMember(RemoteDiagnosisTagsId.ExpertDetails, RemoteDiagnosisTagsId.ExpertDetailMessage)]
        public List<ExpertDetailMessage> ExpertDetails { get; set; }

        public static FindAllExpertsWithShiftsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllExpertsWithShiftsResult>(message);
        }
    }

    /// <summary>
    /// Request: find consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindConsultationRequest)]
    public class FindConsultationRequest : ClientRequestMessage
    {
        /// <summary>
        /// FindConsultationRequest sends only the consultation id, under the same ConsultationId
        /// tag used by the emergency consultation messages.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationId)]
        public string ConsultationId { get; set; }

        public static FindConsultationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindConsultationRequest>(message);
        }
    }

    /// <summary>
    /// find new appointments request6.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindNewAppointmentsRequest6)]
    public class FindNewAppointmentsRequest6 : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// PageIndex and PageSize are passed unchecked, just as in the record paging requests.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PageSize)]
        public int PageSize { get; set; }

        /// <summary>
        /// Filter is an AppointmentsFilterMessage nested under its class tag. FollowUpVisitStatus
        /// and EvaluateGrade are sent beside it as non-nullable enums, so they always carry some
        /// value.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.AppointmentsFilterMessage)]
        public AppointmentsFilterMessage Filter { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.FollowUpVisitStatus)]
        public FollowUpVisitStatus FollowUpVisitStatus { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.EvaluateGrade)]
        public EvaluateGrade EvaluateGrade { get; set; }

        public static FindNewAppointmentsRequest6 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindNewAppointmentsRequest6>(message);
        }
    }

    /// <summary>
    /// find new appointments result6.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindNewAppointmentsResult6)]
    internal class FindNewAppointmentsResult6 : DictionaryMessage
    {
        /// <summary>
        /// This class is internal like its element type AppointmentMessage6, and the item tag is
        /// AppointmentMessage6's class tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.AppointmentsMessages, RemoteDiagnosisTagsId.AppointmentMessage6)]
        public List<AppointmentMessage6> AppointmentsMessages { get; set; }

        public static FindNewAppointmentsResult6 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindNewAppointmentsResult6>(message);
        }
    }

    /// <summary>
    /// Request: find sorted experts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindSortedExpertsRequest)]
    public class FindSortedExpertsRequest : ClientRequestMessage
    {
        /// <summary>
        /// No members are mapped. FindSortedExpertsResult and SetSortedExpertsRequest share the
        /// SortedExperts list tag and the Account SortExpertMessage element.
        /// </summary>
        public static FindSortedExpertsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindSortedExpertsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find sorted experts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindSortedExpertsResult)]
    public class FindSortedExpertsResult : DictionaryMessage
    {
        [MessageListMember(RemoteDiagnosisTagsId.SortedExperts, AccountTagId.SortExpertMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Account.SortExpertMessage> SortedExperts { get; set; }

        public static FindSortedExpertsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindSortedExpertsResult>(message);
        }
    }

    /// <summary>
    /// Item: follow up visit client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FollowUpVisitClientMessage)]
    public class FollowUpVisitClientMessage : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.OccurredTime)]
        public DateTime OccurredTime { get; set; }

        public static FollowUpVisitClientMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FollowUpVisitClientMessage>(message);
        }
    }

    /// <summary>
    /// Request: get consulation info by room id.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetConsulationInfoByRoomIdRequest)]
    public class GetConsulationInfoByRoomIdRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        public static GetConsulationInfoByRoomIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetConsulationInfoByRoomIdRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get consulation info by room id.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetConsulationInfoByRoomIdResult)]
    public class GetConsulationInfoByRoomIdResult : DictionaryMessage
    {
        /// <summary>
        /// The result maps the ConsulationRecordId tag, which is distinct from the
        /// ConsultationRecordId tag used by the record-based requests in this file.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsulationRecordId)]
        public string ConsulationRecordId { get; set; }

        public static GetConsulationInfoByRoomIdResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetConsulationInfoByRoomIdResult>(message);
        }
    }

    /// <summary>
    /// Request: get consultation evaluate by ids client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetConsultationEvaluateByIdsClientRequest)]
    public class GetConsultationEvaluateByIdsClientRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request sends several record ids in one list, where
        /// GetConsultationEvaluateClientRequest sends a single ConsultationRecordId. Both results
        /// use the same list tag and element type.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.ConsultationRecordIds, RemoteDiagnosisTagsId.ConsultationRecordIdsItem)]
        public List<string> ConsultationRecordIds { get; set; }

        public static GetConsultationEvaluateByIdsClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetConsultationEvaluateByIdsClientRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get consultation evaluate by ids client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetConsultationEvaluateByIdsClientResult)]
    public class GetConsultationEvaluateByIdsClientResult : DictionaryMessage
    {
        [MessageListMember(RemoteDiagnosisTagsId.ConsultationEvaluateMessageList, RemoteDiagnosisTagsId.ConsultationEvaluateClientMessage)]
        public List<ConsultationEvaluateClientMessage> ConsultationEvaluateMessageList { get; set; }

        public static GetConsultationEvaluateByIdsClientResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetConsultationEvaluateByIdsClientResult>(message);
        }
    }

    /// <summary>
    /// Request: get consultation evaluate client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetConsultationEvaluateClientRequest)]
    public class GetConsultationEvaluateClientRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        public static GetConsultationEvaluateClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetConsultationEvaluateClientRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get consultation evaluate client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetConsultationEvaluateClientResult)]
    public class GetConsultationEvaluateClientResult : DictionaryMessage
    {
        [MessageListMember(RemoteDiagnosisTagsId.ConsultationEvaluateMessageList, RemoteDiagnosisTagsId.ConsultationEvaluateClientMessage)]
        public List<ConsultationEvaluateClientMessage> ConsultationEvaluateMessageList { get; set; }

        public static GetConsultationEvaluateClientResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetConsultationEvaluateClientResult>(message);
        }
    }

    /// <summary>
    /// Request: get follow up visit info client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetFollowUpVisitInfoClientRequest)]
    public class GetFollowUpVisitInfoClientRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        public static GetFollowUpVisitInfoClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetFollowUpVisitInfoClientRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get follow up visit info client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetFollowUpVisitInfoClientResult)]
    public class GetFollowUpVisitInfoClientResult : DictionaryMessage
    {
        /// <summary>
        /// The elements are FollowUpVisitClientMessage, which maps only OccurredTime. The other
        /// follow-up fields sent by AddFollowUpVisitInfoClientRequest are not part of these items.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.FollowUpVisitClientMessageList, RemoteDiagnosisTagsId.FollowUpVisitClientMessage)]
        public List<FollowUpVisitClientMessage> FollowUpVisitClientMessageList { get; set; }

        public static GetFollowUpVisitInfoClientResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetFollowUpVisitInfoClientResult>(message);
        }
    }

    /// <summary>
    /// get hospitals request2.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetHospitalsRequest2)]
    public class GetHospitalsRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// GetHospitalsRequest2 carries only the user id.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        public static GetHospitalsRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetHospitalsRequest2>(message);
        }
    }

    /// <summary>
    /// Request: get open upload record notify.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetOpenUploadRecordNotifyRequest)]
    public class GetOpenUploadRecordNotifyRequest : ClientRequestMessage
    {
        /// <summary>
        /// No members are mapped; the class tag alone makes the request.
        /// </summary>
        public static GetOpenUploadRecordNotifyRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetOpenUploadRecordNotifyRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get open upload record notify.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetOpenUploadRecordNotifyResult)]
    public class GetOpenUploadRecordNotifyResult : DictionaryMessage
    {
        /// <summary>
        /// IsOpen is the only member. SetOpenUploadRecordNotifyRequest sends the same IsOpen tag,
        /// and its result answers with IsSuccess instead.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.IsOpen)]
        public bool IsOpen { get; set; }

        public static GetOpenUploadRecordNotifyResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetOpenUploadRecordNotifyResult>(message);
        }
    }

    /// <summary>
    /// Request: get pre file items.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetPreFileItemsRequest)]
    public class GetPreFileItemsRequest : ClientRequestMessage
    {
        /// <summary>
        /// Id uses the same tag as SetPreFileItemsRequest.Id.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        public static GetPreFileItemsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPreFileItemsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get pre file items.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetPreFileItemsResult)]
    public class GetPreFileItemsResult : DictionaryMessage
    {
        /// <summary>
        /// This property is declared as IEnumerable, whereas SetPreFileItemsRequest uses List for
        /// the same PreFileItems and FileItemClientMessage tags. The reply can be enumerated but
        /// offers no Count or indexer without converting it.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.PreFileItems, RemoteDiagnosisTagsId.FileItemClientMessage)]
        public IEnumerable<FileItemClientMessage> PreFileItems { get; set; }

        public static GetPreFileItemsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPreFileItemsResult>(message);
        }
    }

    /// <summary>
    /// Request: get shifts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetShiftsRequest)]
    public class GetShiftsRequest : ClientRequestMessage
    {
        public static GetShiftsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetShiftsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get shifts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetShiftsResult)]
    public class GetShiftsResult : DictionaryMessage
    {
        /// <summary>
        /// This is an IEnumerable of Account ShiftMessage, with the same element and item tag as
        /// UpdateShiftsRequest's List.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.Shifts, AccountTagId.ShiftMessage)]
        public IEnumerable<Alsaren.vCloud.Protocol.Messages.Client.Account.ShiftMessage> Shifts { get; set; }

        public static GetShiftsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetShiftsResult>(message);
        }
    }

    /// <summary>
    /// Item: graphic info client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GraphicInfoClientMessage)]
    public class GraphicInfoClientMessage : DictionaryMessage
    {
        /// <summary>
        /// GraphicType is a raw int, not an enum. GraphicToken and PreviewGraphicToken are two
        /// separate token strings.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.GraphicType)]
        public int GraphicType { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.GraphicToken)]
        public string GraphicToken { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PreviewGraphicToken)]
        public string PreviewGraphicToken { get; set; }

        /// <summary>
        /// UserId and UserName travel together on each item. This class does no lookup between
        /// them.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.UserName)]
        public string UserName { get; set; }

        public static GraphicInfoClientMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GraphicInfoClientMessage>(message);
        }
    }

    /// <summary>
    /// Request: invite meeting members.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.InviteMeetingMembersRequest)]
    public class InviteMeetingMembersRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Source)]
        public LoginSource Source { get; set; }

        /// <summary>
        /// RecipientIds holds Live RecipientInfo objects, not plain id strings, under the
        /// LiveVideoTagId.RecipientInfo item tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.RecipientIds, LiveVideoTagId.RecipientInfo)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.RecipientInfo> RecipientIds { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ClientLanguage)]
        public LanguageType ClientLanguage { get; set; }

        public static InviteMeetingMembersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<InviteMeetingMembersRequest>(message);
        }
    }

    /// <summary>
    /// Reply: invite meeting members.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.InviteMeetingMembersResult)]
    public class InviteMeetingMembersResult : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.State)]
        public LiveStates State { get; set; }

        /// <summary>
        /// LiveTerminals and Recipients use Live-namespace element types and LiveVideoTagId item
        /// tags. MeetingResult and StartMeetingNotification use the same pairs for LiveTerminals
        /// and Members.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.LiveTerminals, LiveVideoTagId.MeetingLiveTerminalInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.MeetingLiveTerminalInfoMessage> LiveTerminals { get; set; }

        [MessageListMember(RemoteDiagnosisTagsId.Recipients, LiveVideoTagId.MeetingMemberInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.MeetingMemberInfoMessage> Recipients { get; set; }

        public static InviteMeetingMembersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<InviteMeetingMembersResult>(message);
        }
    }

    /// <summary>
    /// Reply: meeting.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.MeetingResult)]
    public class MeetingResult : DictionaryMessage
    {
        [MessageListMember(RemoteDiagnosisTagsId.Members, LiveVideoTagId.MeetingMemberInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.MeetingMemberInfoMessage> Members { get; set; }

        [MessageListMember(RemoteDiagnosisTagsId.LiveTerminals, LiveVideoTagId.MeetingLiveTerminalInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.MeetingLiveTerminalInfoMessage> LiveTerminals { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.State)]
        public LiveStates State { get; set; }

        /// <summary>
        /// AppId is an int. RoomId, a string, and IntegerRoomId, an int, are separate members, and
        /// this class derives neither from the other.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.AppId)]
        public int AppId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.IntegerRoomId)]
        public int IntegerRoomId { get; set; }

        public static MeetingResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<MeetingResult>(message);
        }
    }

    /// <summary>
    /// Request: mute video user.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.MuteVideoUserRequest)]
    public class MuteVideoUserRequest : ClientRequestMessage
    {
        /// <summary>
        /// MuteVideoUserRequest and OpenVideoUserRequest carry the same RoomId and UserId pair.
        /// Only the class tag says which action is asked for.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        public static MuteVideoUserRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<MuteVideoUserRequest>(message);
        }
    }

    /// <summary>
    /// Request: open video user.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.OpenVideoUserRequest)]
    public class OpenVideoUserRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        public static OpenVideoUserRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OpenVideoUserRequest>(message);
        }
    }

    /// <summary>
    /// push consultation image notification2.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.PushConsultationImageNotification2)]
    public class PushConsultationImageNotification2 : DictionaryMessage
    {
        /// <summary>
        /// This notification matches SendConsultationImageRequest2 field for field, except that the
        /// request also carries ReportEditorId.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ImageId)]
        public string ImageId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ImageType)]
        public string ImageType { get; set; }

        /// <summary>
        /// ImageData carries the image bytes inside the message, unlike the token-based graphic
        /// items. The auto-property stores the array reference it is given and makes no copy.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ImageData)]
        public byte[] ImageData { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ImageUploader)]
        public string ImageUploader { get; set; }

        public static PushConsultationImageNotification2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PushConsultationImageNotification2>(message);
        }
    }

    /// <summary>
    /// Notification: reject emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.RejectEmergencyConsultationNotification)]
    public class RejectEmergencyConsultationNotification : DictionaryMessage
    {
        /// <summary>
        /// Reason comes first, followed by the same ConsultationId and ExpertId that the reject and
        /// cancel requests carry.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Reason)]
        public string Reason { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ConsultationId)]
        public string ConsultationId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ExpertId)]
        public string ExpertId { get; set; }

        public static RejectEmergencyConsultationNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RejectEmergencyConsultationNotification>(message);
        }
    }

    /// <summary>
    /// Request: reject emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.RejectEmergencyConsultationRequest)]
    public class RejectEmergencyConsultationRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.ConsultationId)]
        public string ConsultationId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ExpertId)]
        public string ExpertId { get; set; }

        /// <summary>
        /// DoctorId is the one member this request adds over CancelEmergencyConsultationRequest.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.DoctorId)]
        public string DoctorId { get; set; }

        public static RejectEmergencyConsultationRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RejectEmergencyConsultationRequest>(message);
        }
    }

    /// <summary>
    /// Reply: reject emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.RejectEmergencyConsultationResult)]
    public class RejectEmergencyConsultationResult : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static RejectEmergencyConsultationResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RejectEmergencyConsultationResult>(message);
        }
    }

    /// <summary>
    /// Request: reject meeting.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.RejectMeetingRequest)]
    public class RejectMeetingRequest : ClientRequestMessage
    {
        /// <summary>
        /// RejectMeetingRequest has the fields of AcceptMeetingRequest except FeatureSource and
        /// PushLiveState. Its login source maps to the LoginSource tag, not to Source.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.RecipientId)]
        public string RecipientId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ClientLanguage)]
        public LanguageType ClientLanguage { get; set; }

        public static RejectMeetingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RejectMeetingRequest>(message);
        }
    }

    /// <summary>
    /// Item: report preview pdf.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.ReportPreviewPdfMessage)]
    public class ReportPreviewPdfMessage : DictionaryMessage
    {
        public static ReportPreviewPdfMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportPreviewPdfMessage>(message);
        }
    }

    /// <summary>
    /// Request: search accurate user.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SearchAccurateUserRequest)]
    public class SearchAccurateUserRequest : ClientRequestMessage
    {
        /// <summary>
        /// The request sends a single keyword. SearchAccurateUserResult lists Education.MicroClass
        /// UserInfoMessage items under a TrainingTagId item tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Keyword)]
        public string Keyword { get; set; }

        public static SearchAccurateUserRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SearchAccurateUserRequest>(message);
        }
    }

    /// <summary>
    /// Reply: search accurate user.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SearchAccurateUserResult)]
    public class SearchAccurateUserResult : DictionaryMessage
    {
        [MessageListMember(RemoteDiagnosisTagsId.Users, TrainingTagId.UserInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Education.MicroClass.UserInfoMessage> Users { get; set; }

        public static SearchAccurateUserResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SearchAccurateUserResult>(message);
        }
    }

    /// <summary>
    /// send consultation image request2.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SendConsultationImageRequest2)]
    public class SendConsultationImageRequest2 : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ImageId)]
        public string ImageId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ImageType)]
        public string ImageType { get; set; }

        /// <summary>
        /// The image bytes travel in the request itself and are held by reference, not copied.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ImageData)]
        public byte[] ImageData { get; set; }

        /// <summary>
        /// ReportEditorId is the one member with no counterpart in
        /// PushConsultationImageNotification2.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ReportEditorId)]
        public string ReportEditorId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ImageUploader)]
        public string ImageUploader { get; set; }

        public static SendConsultationImageRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SendConsultationImageRequest2>(message);
        }
    }

    /// <summary>
    /// Request: send QR login notify.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SendQRLoginNotifyRequest)]
    public class SendQRLoginNotifyRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.LeafId)]
        public string LeafId { get; set; }

        public static SendQRLoginNotifyRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SendQRLoginNotifyRequest>(message);
        }
    }

    /// <summary>
    /// Request: set follow up visit status client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SetFollowUpVisitStatusClientRequest)]
    public class SetFollowUpVisitStatusClientRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        /// <summary>
        /// Only the status enum is sent with the record id. IsNeedFollowUpVisit is set through
        /// SetNeedFollowUpVisitClientRequest instead.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.FollowUpVisitStatus)]
        public FollowUpVisitStatus FollowUpVisitStatus { get; set; }

        public static SetFollowUpVisitStatusClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetFollowUpVisitStatusClientRequest>(message);
        }
    }

    /// <summary>
    /// Request: set need follow up visit client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SetNeedFollowUpVisitClientRequest)]
    public class SetNeedFollowUpVisitClientRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        /// <summary>
        /// IsNeed is a non-nullable bool, so every request states a definite true or false.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.IsNeed)]
        public bool IsNeed { get; set; }

        public static SetNeedFollowUpVisitClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetNeedFollowUpVisitClientRequest>(message);
        }
    }

    /// <summary>
    /// Request: set open upload record notify.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SetOpenUploadRecordNotifyRequest)]
    public class SetOpenUploadRecordNotifyRequest : ClientRequestMessage
    {
        /// <summary>
        /// IsOpen is a non-nullable bool, so the request always carries a definite on or off value.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.IsOpen)]
        public bool IsOpen { get; set; }

        public static SetOpenUploadRecordNotifyRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetOpenUploadRecordNotifyRequest>(message);
        }
    }

    /// <summary>
    /// Reply: set open upload record notify.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SetOpenUploadRecordNotifyResult)]
    public class SetOpenUploadRecordNotifyResult : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static SetOpenUploadRecordNotifyResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetOpenUploadRecordNotifyResult>(message);
        }
    }

    /// <summary>
    /// Request: set pre file items.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SetPreFileItemsRequest)]
    public class SetPreFileItemsRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// The elements are FileItemClientMessage under its class tag. An empty list is not
        /// rejected in this class, and the reply reports only IsSuccess.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.PreFileItems, RemoteDiagnosisTagsId.FileItemClientMessage)]
        public List<FileItemClientMessage> PreFileItems { get; set; }

        public static SetPreFileItemsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetPreFileItemsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: set pre file items.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SetPreFileItemsResult)]
    public class SetPreFileItemsResult : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static SetPreFileItemsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetPreFileItemsResult>(message);
        }
    }

    /// <summary>
    /// Request: set sorted experts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SetSortedExpertsRequest)]
    public class SetSortedExpertsRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request uses the same list tag and Account SortExpertMessage element as
        /// FindSortedExpertsResult.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.SortedExperts, AccountTagId.SortExpertMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Account.SortExpertMessage> SortedExperts { get; set; }

        public static SetSortedExpertsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetSortedExpertsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: set sorted experts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.SetSortedExpertsResult)]
    public class SetSortedExpertsResult : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static SetSortedExpertsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetSortedExpertsResult>(message);
        }
    }

    /// <summary>
    /// Notification: start consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.StartConsultationNotification)]
    public class StartConsultationNotification : DictionaryMessage
    {
        /// <summary>
        /// StartConsultationNotification carries only the consultation id.
        /// StartEmergencyConsultationNotification carries nothing but its class tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationId)]
        public string ConsultationId { get; set; }

        public static StartConsultationNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartConsultationNotification>(message);
        }
    }

    /// <summary>
    /// Notification: start emergency consultation.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.StartEmergencyConsultationNotification)]
    public class StartEmergencyConsultationNotification : DictionaryMessage
    {
        public static StartEmergencyConsultationNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartEmergencyConsultationNotification>(message);
        }
    }

    /// <summary>
    /// start independ conversation request2.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.StartIndependConversationRequest2)]
    public class StartIndependConversationRequest2 : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorName)]
        public string InitiatorName { get; set; }

        /// <summary>
        /// Mode comes from the LiveTalking namespace. StartMeetingRequest2 and
        /// StartMeetingNotification use the same enum under the same Mode tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Mode)]
        public Alsaren.vCloud.Protocol.Messages.Client.LiveTalking.LiveTalkingMode Mode { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Source)]
        public LoginSource Source { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// This member uses the ConsulationRecordId tag, as StartMeetingRequest2 and
        /// GetConsulationInfoByRoomIdResult do, not the ConsultationRecordId tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsulationRecordId)]
        public string ConsulationRecordId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ClientLanguage)]
        public LanguageType ClientLanguage { get; set; }

        public static StartIndependConversationRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartIndependConversationRequest2>(message);
        }
    }

    /// <summary>
    /// Notification: start meeting.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.StartMeetingNotification)]
    public class StartMeetingNotification : DictionaryMessage
    {
        /// <summary>
        /// This notification holds the room setup that MeetingResult also returns (RoomId,
        /// IntegerRoomId, AppId, LiveProtocol, Members, LiveTerminals), plus Mode. It has no State
        /// member.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Mode)]
        public Alsaren.vCloud.Protocol.Messages.Client.LiveTalking.LiveTalkingMode Mode { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageListMember(RemoteDiagnosisTagsId.Members, LiveVideoTagId.MeetingMemberInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.MeetingMemberInfoMessage> Members { get; set; }

        [MessageListMember(RemoteDiagnosisTagsId.LiveTerminals, LiveVideoTagId.MeetingLiveTerminalInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.MeetingLiveTerminalInfoMessage> LiveTerminals { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.AppId)]
        public int AppId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.IntegerRoomId)]
        public int IntegerRoomId { get; set; }

        public static StartMeetingNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartMeetingNotification>(message);
        }
    }

    /// <summary>
    /// start meeting request2.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.StartMeetingRequest2)]
    public class StartMeetingRequest2 : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InitiatorName)]
        public string InitiatorName { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Mode)]
        public Alsaren.vCloud.Protocol.Messages.Client.LiveTalking.LiveTalkingMode Mode { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Source)]
        public LoginSource Source { get; set; }

        /// <summary>
        /// People are invited as RecipientInfo objects, while terminals go in TerminalIds as plain
        /// strings in a separate list.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.RecipientIds, LiveVideoTagId.RecipientInfo)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.RecipientInfo> RecipientIds { get; set; }

        [MessageListMember(RemoteDiagnosisTagsId.TerminalIds, RemoteDiagnosisTagsId.TerminalIdsItem)]
        public List<string> TerminalIds { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ConsulationRecordId)]
        public string ConsulationRecordId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ClientLanguage)]
        public LanguageType ClientLanguage { get; set; }

        public static StartMeetingRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartMeetingRequest2>(message);
        }
    }

    /// <summary>
    /// update appointment request1.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateAppointmentRequest1)]
    public class UpdateAppointmentRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// This request carries most of CreateAppointmentRequest1's fields, with Id and PatientId
        /// as separate members and no CreatorId. Gender, Birthday and AppointDate are non-nullable,
        /// so every update sends a value for them.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Name)]
        public string Name { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Gender)]
        public GenderType Gender { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Age)]
        public string Age { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Birthday)]
        public DateTime Birthday { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PatientId)]
        public string PatientId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ContactInfo)]
        public string ContactInfo { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.History)]
        public string History { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PrimaryDiagnosis)]
        public string PrimaryDiagnosis { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.HospitalId)]
        public string HospitalId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ExpertId)]
        public string ExpertId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.AppointDate)]
        public DateTime AppointDate { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.InspectionItems)]
        public string InspectionItems { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.DeviceModel)]
        public string DeviceModel { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ScanDoctor)]
        public string ScanDoctor { get; set; }

        public static UpdateAppointmentRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateAppointmentRequest1>(message);
        }
    }

    /// <summary>
    /// Request: update consultation evaluate client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateConsultationEvaluateClientRequest)]
    public class UpdateConsultationEvaluateClientRequest : ClientRequestMessage
    {
        /// <summary>
        /// The evaluation is addressed by its own Id, not by a consultation record id, and both
        /// EvaluateGrade and Feedback are sent.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.EvaluateGrade)]
        public EvaluateGrade EvaluateGrade { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Feedback)]
        public string Feedback { get; set; }

        public static UpdateConsultationEvaluateClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateConsultationEvaluateClientRequest>(message);
        }
    }

    /// <summary>
    /// Request: update consultation record quality status.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateConsultationRecordQualityStatusRequest)]
    public class UpdateConsultationRecordQualityStatusRequest : ClientRequestMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        /// <summary>
        /// ConsultationState and QualityType are both non-nullable enums, so a sender that means to
        /// change only one must still supply the other.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationState)]
        public ConsultationState ConsultationState { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.QualityType)]
        public QualityType QualityType { get; set; }

        public static UpdateConsultationRecordQualityStatusRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateConsultationRecordQualityStatusRequest>(message);
        }
    }

    /// <summary>
    /// Request: update follow up visit info client.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateFollowUpVisitInfoClientRequest)]
    public class UpdateFollowUpVisitInfoClientRequest : ClientRequestMessage
    {
        /// <summary>
        /// Id is the only key here. GeneralCase and ClinicalSituation are plain strings, and empty
        /// or null values are not rejected.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public string Id { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.GeneralCase)]
        public string GeneralCase { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.ClinicalSituation)]
        public string ClinicalSituation { get; set; }

        public static UpdateFollowUpVisitInfoClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateFollowUpVisitInfoClientRequest>(message);
        }
    }

    /// <summary>
    /// Request: update shifts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateShiftsRequest)]
    public class UpdateShiftsRequest : ClientRequestMessage
    {
        /// <summary>
        /// This is the List form of the Account ShiftMessage that GetShiftsResult returns as an
        /// IEnumerable, under the same item tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.Shifts, AccountTagId.ShiftMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Account.ShiftMessage> Shifts { get; set; }

        public static UpdateShiftsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateShiftsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: update shifts.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateShiftsResult)]
    public class UpdateShiftsResult : DictionaryMessage
    {
        [MessageMember(RemoteDiagnosisTagsId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static UpdateShiftsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateShiftsResult>(message);
        }
    }

    /// <summary>
    /// Request: update user name and hospital.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.UpdateUserNameAndHospitalRequest)]
    public class UpdateUserNameAndHospitalRequest : ClientRequestMessage
    {
        /// <summary>
        /// The user is named by AccountId under the RemoteDiagnosis tag. NickName and Hospital
        /// follow as plain strings.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.NickName)]
        public string NickName { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.Hospital)]
        public string Hospital { get; set; }

        public static UpdateUserNameAndHospitalRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateUserNameAndHospitalRequest>(message);
        }
    }

    /// <summary>
    /// Item: video token info.
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.VideoTokenInfoMessage)]
    public class VideoTokenInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// A video token is paired with its preview image's token. Both are strings, and nothing
        /// here requires either one to be set.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.VideoToken)]
        public string VideoToken { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PreviewImageToken)]
        public string PreviewImageToken { get; set; }

        public static VideoTokenInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<VideoTokenInfoMessage>(message);
        }
    }
}
