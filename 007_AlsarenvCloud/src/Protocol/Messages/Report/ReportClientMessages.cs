/*
 * Declares report shapes: a report server lookup request and its reply, a report info type built
 * on NewReportInfoMessage3, and patient info with nested detail messages. Every class and property
 * is bound to a ReportTagId. The reply, report info and patient classes are internal, while the
 * request and AnimalDetailMessage are public. AnimalDetailMessage sits inside
 * ReportPatientInfoMessage1 under its own class tag. Each Convert passes a received Message to
 * DictionaryMessage.ConvertToMessage with its own type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// Item: animal detail.
    /// </summary>
    [MessageClass(ReportTagId.AnimalDetailMessage)]
    public class AnimalDetailMessage : DictionaryMessage
    {
        /// <summary>
        /// Three strings, nested as ReportPatientInfoMessage1.AnimalDetail.
        /// </summary>
        [MessageMember(ReportTagId.Breed)]
        public string Breed { get; set; }

        [MessageMember(ReportTagId.Species)]
        public string Species { get; set; }

        [MessageMember(ReportTagId.Owner)]
        public string Owner { get; set; }

        public static AnimalDetailMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AnimalDetailMessage>(message);
        }
    }

    /// <summary>
    /// get report servers request2.
    /// </summary>
    [MessageClass(ReportTagId.GetReportServersRequest2)]
    public class GetReportServersRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// The list holds ReportServerType enum values, each keyed by the ServerType item tag.
        /// </summary>
        [MessageListMember(ReportTagId.ServerTypes, ReportTagId.ServerType)]
        public List<ReportServerType> ServerTypes { get; set; }

        public static GetReportServersRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportServersRequest2>(message);
        }
    }

    /// <summary>
    /// get report servers result2.
    /// </summary>
    [MessageClass(ReportTagId.GetReportServersResult2)]
    internal class GetReportServersResult2 : DictionaryMessage
    {
        [MessageMember(ReportTagId.StorageType)]
        public StorageType StorageType { get; set; }

        [MessageMember(ReportTagId.StorageConfig)]
        public string StorageConfig { get; set; }

        /// <summary>
        /// The property is named EntityMessages but is bound to the ServerInfos tag, with
        /// ServerInfoMessage as the per-item tag.
        /// </summary>
        [MessageListMember(ReportTagId.ServerInfos, ReportTagId.ServerInfoMessage)]
        public List<ServerInfoMessage> EntityMessages { get; set; }

        public static GetReportServersResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportServersResult2>(message);
        }
    }

    /// <summary>
    /// new report info message4.
    /// </summary>
    [MessageClass(ReportTagId.NewReportInfoMessage4)]
    internal class NewReportInfoMessage4 : Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports.NewReportInfoMessage3
    {
        /// <summary>
        /// Adds two quality members to those inherited from NewReportInfoMessage3.
        /// </summary>
        [MessageMember(ReportTagId.QualifiedState)]
        public QualifiedState QualifiedState { get; set; }

        [MessageMember(ReportTagId.QualityType)]
        public QualityType QualityType { get; set; }

        /// <summary>
        /// The static new modifier hides the base class's member named Convert, so calling Convert
        /// on this class returns NewReportInfoMessage4.
        /// </summary>
        public static new NewReportInfoMessage4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewReportInfoMessage4>(message);
        }
    }

    /// <summary>
    /// report patient info message1.
    /// </summary>
    [MessageClass(ReportTagId.ReportPatientInfoMessage1)]
    internal class ReportPatientInfoMessage1 : DictionaryMessage
    {
        /// <summary>
        /// Id is bound to the Identification tag, while PatientId below has a tag of its own.
        /// </summary>
        [MessageMember(ReportTagId.Identification)]
        public string Id { get; set; }

        [MessageMember(ReportTagId.PatientId)]
        public string PatientId { get; set; }

        [MessageMember(ReportTagId.FirstName)]
        public string FirstName { get; set; }

        [MessageMember(ReportTagId.Birthday)]
        public DateTime Birthday { get; set; }

        [MessageMember(ReportTagId.IsMale)]
        public bool IsMale { get; set; }

        [MessageMember(ReportTagId.Height)]
        public float Height { get; set; }

        [MessageMember(ReportTagId.Weight)]
        public float Weight { get; set; }

        /// <summary>
        /// Age is a string under a tag specific to this class, kept beside Birthday, which is a
        /// DateTime.
        /// </summary>
        [MessageMember(ReportTagId.ReportPatientInfoMessage1Age)]
        public string Age { get; set; }

        [MessageMember(ReportTagId.LastName)]
        public string LastName { get; set; }

        /// <summary>
        /// This and the next three members are single nested messages: animal detail plus UR, GYN
        /// and OB info, each under its own tag.
        /// </summary>
        [MessageMember(ReportTagId.AnimalDetailMessage)]
        public AnimalDetailMessage AnimalDetail { get; set; }

        [MessageMember(ReportTagId.PatientURInfo)]
        public ReportPatientURInfoMessage PatientUrInfo { get; set; }

        [MessageMember(ReportTagId.PatientGYNInfo)]
        public ReportPatientGYNInfoMessage PatientGynInfo { get; set; }

        [MessageMember(ReportTagId.PatientOBInfo)]
        public ReportPatientOBInfoMessage PatientObInfo { get; set; }

        public static ReportPatientInfoMessage1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportPatientInfoMessage1>(message);
        }
    }
}
