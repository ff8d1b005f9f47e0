using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// its callers use.
namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// Item: animal detail.
    /// </summary>
    [MessageClass(ReportTagId.AnimalDetailMessage)]
    public class AnimalDetailMessage : DictionaryMessage
    {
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
    internal class GetReportServersRequest2 : Alsaren.vCloud.Protocol.Messages.Report.GetReportServersRequest
    {
        public static new GetReportServersRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportServersRequest2>(message);
        }
    }

    /// <summary>
    /// get report servers result2.
    /// </summary>
    [MessageClass(ReportTagId.GetReportServersResult2)]
    internal class GetReportServersResult2 : Alsaren.vCloud.Protocol.Messages.Report.GetReportServersResult
    {
        [MessageMember(ReportTagId.StorageType)]
        public Alsaren.vCloud.Protocol.Infrastructures.StorageType StorageType { get; set; }

        [MessageMember(ReportTagId.StorageConfig)]
        public string StorageConfig { get; set; }

        public static new GetReportServersResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportServersResult2>(message);
        }
    }

    /// <summary>
    /// new report info message4.
    /// </summary>
    [MessageClass(ReportTagId.NewReportInfoMessage4)]
    public class NewReportInfoMessage4 : Alsaren.vCloud.Protocol.Messages.Report.NewReportInfoMessage
    {
        [MessageMember(ReportTagId.ReportMeasureElementValues)]
        public string ReportMeasureElementValues { get; set; }

        [MessageListMember(ReportTagId.TagCodeList, ReportTagId.TagCodeListItem)]
        public List<string> TagCodeList { get; set; }

        [MessageMember(ReportTagId.Organ)]
        public EnumOrgans Organ { get; set; }

        [MessageMember(ReportTagId.QualifiedState)]
        public Alsaren.vCloud.Protocol.Infrastructures.QualifiedState QualifiedState { get; set; }

        [MessageMember(ReportTagId.QualityType)]
        public Alsaren.vCloud.Protocol.Infrastructures.QualityType QualityType { get; set; }

        public static new NewReportInfoMessage4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewReportInfoMessage4>(message);
        }
    }

    /// <summary>
    /// report patient info message1.
    /// </summary>
    [MessageClass(ReportTagId.ReportPatientInfoMessage1)]
    internal class ReportPatientInfoMessage1 : Alsaren.vCloud.Protocol.Messages.Report.ReportPatientInfoMessage
    {
        [MessageMember(ReportTagId.Age)]
        public string Age { get; set; }

        [MessageMember(ReportTagId.AnimalDetail)]
        public Alsaren.vCloud.Protocol.Messages.Report.AnimalDetailMessage AnimalDetail { get; set; }

        public static new ReportPatientInfoMessage1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportPatientInfoMessage1>(message);
        }
    }
}
