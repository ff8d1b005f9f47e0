/*
 * Defines the request, reply, notification and item messages the client uses for report tags,
 * diagnosis reports, report measurements and report quality control status. Classes and properties
 * are bound to ReportTagId tags through MessageClass, MessageMember and MessageListMember, and
 * each Convert retypes a generic Message through DictionaryMessage.ConvertToMessage. Several item
 * types nest inside one another: a report info holds measure elements, which hold measure element
 * values, which hold a measure tag and a text value. LabelInfoMessage lists children of its own
 * type, forming a tree. ReportQualityControlGroupMessage, ReportQualityControlMessage and
 * ReportQualityControlScoreItemClientMessage supply the list items that the quality control
 * messages in the Remedical namespace send and receive.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports
{
    /// <summary>
    /// Request: add custom tags.
    /// </summary>
    [MessageClass(ReportTagId.AddCustomTagsRequest)]
    public class AddCustomTagsRequest : ClientRequestMessage
    {
        /// <summary>
        /// UserId and RecordId use the shared ReportTagId keys rather than request-specific ones.
        /// </summary>
        [MessageMember(ReportTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(ReportTagId.RecordId)]
        public string RecordId { get; set; }

        /// <summary>
        /// Tag codes go as a list of strings, each item under TagCodeListItem. NewAddReportRequest4
        /// and NewReportInfoMessage3 use the same list and item tag pair.
        /// </summary>
        [MessageListMember(ReportTagId.TagCodeList, ReportTagId.TagCodeListItem)]
        public List<string> TagCodeList { get; set; }

        public static AddCustomTagsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddCustomTagsRequest>(message);
        }
    }

    /// <summary>
    /// Request: add diagnosis reports.
    /// </summary>
    [MessageClass(ReportTagId.AddDiagnosisReportsRequest)]
    internal class AddDiagnosisReportsRequest : ClientRequestMessage
    {
        [MessageMember(ReportTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// TerminalRecordId uses a key specific to this request, while UserId uses the shared
        /// ReportTagId.UserId.
        /// </summary>
        [MessageMember(ReportTagId.AddDiagnosisReportsRequestTerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// Several reports can be sent at once, each as a NewReportInfoMessage3 item. This class is
        /// internal, so only this assembly can build it.
        /// </summary>
        [MessageListMember(ReportTagId.ReportInfoList, ReportTagId.NewReportInfoMessage3)]
        public List<NewReportInfoMessage3> ReportInfoList { get; set; }

        public static AddDiagnosisReportsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddDiagnosisReportsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: add diagnosis reports.
    /// </summary>
    [MessageClass(ReportTagId.AddDiagnosisReportsResult)]
    public class AddDiagnosisReportsResult : DictionaryMessage
    {
        /// <summary>
        /// The reply returns report codes as a plain list of strings under ReportCodesItem.
        /// </summary>
        [MessageListMember(ReportTagId.ReportCodes, ReportTagId.ReportCodesItem)]
        public List<string> ReportCodes { get; set; }

        public static AddDiagnosisReportsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddDiagnosisReportsResult>(message);
        }
    }

    /// <summary>
    /// get consultation reports request4.
    /// </summary>
    [MessageClass(ReportTagId.GetConsultationReportsRequest4)]
    public class GetConsultationReportsRequest4 : ClientRequestMessage
    {
        /// <summary>
        /// Both members of this request use keys specific to it rather than the shared UserId key.
        /// </summary>
        [MessageMember(ReportTagId.GetConsultationReportsRequest4UserId)]
        public string UserId { get; set; }

        [MessageMember(ReportTagId.GetConsultationReportsRequest4ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        public static GetConsultationReportsRequest4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetConsultationReportsRequest4>(message);
        }
    }

    /// <summary>
    /// Request: get report tags tree.
    /// </summary>
    [MessageClass(ReportTagId.GetReportTagsTreeRequest)]
    public class GetReportTagsTreeRequest : ClientRequestMessage
    {
        [MessageMember(ReportTagId.UserId)]
        public string UserId { get; set; }

        public static GetReportTagsTreeRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportTagsTreeRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get report tags tree.
    /// </summary>
    [MessageClass(ReportTagId.GetReportTagsTreeResult)]
    public class GetReportTagsTreeResult : DictionaryMessage
    {
        /// <summary>
        /// CustomLabels holds only the top level of the tree. Deeper levels hang off each label's
        /// Children.
        /// </summary>
        [MessageListMember(ReportTagId.CustomLabels, ReportTagId.LabelInfoMessage)]
        public List<LabelInfoMessage> CustomLabels { get; set; }

        public static GetReportTagsTreeResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportTagsTreeResult>(message);
        }
    }

    /// <summary>
    /// Item: label info.
    /// </summary>
    [MessageClass(ReportTagId.LabelInfoMessage)]
    public class LabelInfoMessage : DictionaryMessage
    {
        [MessageMember(ReportTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// LabelType is a CustomLabelType enum, and CreateTime is a DateTime. The rest of the
        /// label's descriptive fields are strings.
        /// </summary>
        [MessageMember(ReportTagId.LabelType)]
        public CustomLabelType LabelType { get; set; }

        [MessageMember(ReportTagId.Description)]
        public string Description { get; set; }

        [MessageMember(ReportTagId.Code)]
        public string Code { get; set; }

        [MessageMember(ReportTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// The item tag here is the class's own tag, so labels nest to any depth. For example, one
        /// root with two children, each with one child of its own, makes three levels and five
        /// labels.
        /// </summary>
        [MessageListMember(ReportTagId.Children, ReportTagId.LabelInfoMessage)]
        public List<LabelInfoMessage> Children { get; set; }

        [MessageMember(ReportTagId.IsShow)]
        public bool IsShow { get; set; }

        public static LabelInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LabelInfoMessage>(message);
        }
    }

    /// <summary>
    /// new add report request4.
    /// </summary>
    [MessageClass(ReportTagId.NewAddReportRequest4)]
    internal class NewAddReportRequest4 : ClientRequestMessage
    {
        [MessageMember(ReportTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(ReportTagId.NewAddReportRequest4TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// ReportInfo is a single NewReportInfoMessage4 from the Report namespace, unlike
        /// AddDiagnosisReportsRequest, which sends a list of NewReportInfoMessage3.
        /// </summary>
        [MessageMember(ReportTagId.NewReportInfoMessage4)]
        public Alsaren.vCloud.Protocol.Messages.Report.NewReportInfoMessage4 ReportInfo { get; set; }

        [MessageListMember(ReportTagId.TagCodeList, ReportTagId.TagCodeListItem)]
        public List<string> TagCodeList { get; set; }

        public static NewAddReportRequest4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewAddReportRequest4>(message);
        }
    }

    /// <summary>
    /// new get reports request4.
    /// </summary>
    [MessageClass(ReportTagId.NewGetReportsRequest4)]
    public class NewGetReportsRequest4 : ClientRequestMessage
    {
        /// <summary>
        /// Both members use keys specific to this request.
        /// </summary>
        [MessageMember(ReportTagId.NewGetReportsRequest4UserId)]
        public string UserId { get; set; }

        [MessageMember(ReportTagId.NewGetReportsRequest4TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        public static NewGetReportsRequest4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewGetReportsRequest4>(message);
        }
    }

    /// <summary>
    /// new get reports success4.
    /// </summary>
    [MessageClass(ReportTagId.NewGetReportsSuccess4)]
    internal class NewGetReportsSuccess4 : DictionaryMessage
    {
        /// <summary>
        /// This internal reply returns the reports as NewReportInfoMessage4 items, the same type a
        /// single report is sent as in NewAddReportRequest4.
        /// </summary>
        [MessageListMember(ReportTagId.Reports, ReportTagId.NewReportInfoMessage4)]
        public List<Alsaren.vCloud.Protocol.Messages.Report.NewReportInfoMessage4> Reports { get; set; }

        public static NewGetReportsSuccess4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewGetReportsSuccess4>(message);
        }
    }

    /// <summary>
    /// new report info message3.
    /// </summary>
    [MessageClass(ReportTagId.NewReportInfoMessage3)]
    internal class NewReportInfoMessage3 : DictionaryMessage
    {
        [MessageListMember(ReportTagId.PreviewImages, ReportTagId.ReportImageInfo)]
        public List<Alsaren.vCloud.Protocol.Messages.Report.ReportImageInfoMessage> PreviewImages { get; set; }

        [MessageMember(ReportTagId.Id)]
        public string Id { get; set; }

        [MessageMember(ReportTagId.Template)]
        public string Template { get; set; }

        /// <summary>
        /// ReportElementValues uses item tag ReportTagId.ReportElement here.
        /// ReportMeasureElementMessage reuses the same list tag with a different item tag and type.
        /// </summary>
        [MessageListMember(ReportTagId.ReportElementValues, ReportTagId.ReportElement)]
        public List<Alsaren.vCloud.Protocol.Messages.Report.ReportElementMessage> ReportElementValues { get; set; }

        /// <summary>
        /// Measurement values travel separately from plain element values, as
        /// ReportMeasureElementMessage items.
        /// </summary>
        [MessageListMember(ReportTagId.ReportMeasureElementValues, ReportTagId.ReportMeasureElementMessage)]
        public List<ReportMeasureElementMessage> ReportMeasureElementValues { get; set; }

        [MessageListMember(ReportTagId.TagCodeList, ReportTagId.TagCodeListItem)]
        public List<string> TagCodeList { get; set; }

        /// <summary>
        /// Organ is an EnumOrgans value carried under ReportTagId.Organ.
        /// </summary>
        [MessageMember(ReportTagId.Organ)]
        public EnumOrgans Organ { get; set; }

        public static NewReportInfoMessage3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewReportInfoMessage3>(message);
        }
    }

    /// <summary>
    /// Notification: packing report complete.
    /// </summary>
    [MessageClass(ReportTagId.PackingReportCompleteNotification)]
    public class PackingReportCompleteNotification : DictionaryMessage
    {
        /// <summary>
        /// The notification's single member is the ReportToken string, keyed by
        /// ReportTagId.ReportToken rather than the RemedicalTagId key used by the packing request
        /// and reply.
        /// </summary>
        [MessageMember(ReportTagId.ReportToken)]
        public string ReportToken { get; set; }

        public static PackingReportCompleteNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PackingReportCompleteNotification>(message);
        }
    }

    /// <summary>
    /// Item: report measrue element value.
    /// </summary>
    [MessageClass(ReportTagId.ReportMeasrueElementValueMessage)]
    internal class ReportMeasrueElementValueMessage : DictionaryMessage
    {
        /// <summary>
        /// Each value pairs a ReportMeasureTagMessage with a text element value. The class name
        /// ReportMeasrueElementValueMessage and the tag ReporTextElementValueMessage are used as
        /// they stand.
        /// </summary>
        [MessageMember(ReportTagId.ReportMeasureTagMessage)]
        public ReportMeasureTagMessage MeasureTag { get; set; }

        [MessageMember(ReportTagId.ReporTextElementValueMessage)]
        public Alsaren.vCloud.Protocol.Messages.Report.ReportTextElementValueMessage ElementValue { get; set; }

        public static ReportMeasrueElementValueMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportMeasrueElementValueMessage>(message);
        }
    }

    /// <summary>
    /// Item: report measure element.
    /// </summary>
    [MessageClass(ReportTagId.ReportMeasureElementMessage)]
    internal class ReportMeasureElementMessage : DictionaryMessage
    {
        [MessageMember(ReportTagId.ReportElementTag)]
        public Alsaren.vCloud.Protocol.Messages.Report.ReportElementTagMessage ElementTag { get; set; }

        /// <summary>
        /// The list pairs the shared ReportElementValues list tag with the
        /// ReportMeasrueElementValueMessage item tag, one measure value per item.
        /// </summary>
        [MessageListMember(ReportTagId.ReportElementValues, ReportTagId.ReportMeasrueElementValueMessage)]
        public List<ReportMeasrueElementValueMessage> ReportElementValues { get; set; }

        public static ReportMeasureElementMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportMeasureElementMessage>(message);
        }
    }

    /// <summary>
    /// Item: report measure tag.
    /// </summary>
    [MessageClass(ReportTagId.ReportMeasureTagMessage)]
    public class ReportMeasureTagMessage : DictionaryMessage
    {
        /// <summary>
        /// AvailableMethods is a string array bound with MessageMember, not MessageListMember, so
        /// it is declared as a single member rather than a tagged list.
        /// </summary>
        [MessageMember(ReportTagId.AvailableMethods)]
        public string[] AvailableMethods { get; set; }

        [MessageMember(ReportTagId.BaseType)]
        public string BaseType { get; set; }

        [MessageMember(ReportTagId.CalculationId)]
        public string CalculationId { get; set; }

        [MessageMember(ReportTagId.MatchId)]
        public string MatchId { get; set; }

        [MessageMember(ReportTagId.Method)]
        public string Method { get; set; }

        [MessageMember(ReportTagId.Mode)]
        public string Mode { get; set; }

        [MessageMember(ReportTagId.Output)]
        public string Output { get; set; }

        /// <summary>
        /// Output and OutputV2 are separate string members with separate keys.
        /// </summary>
        [MessageMember(ReportTagId.OutputV2)]
        public string OutputV2 { get; set; }

        [MessageMember(ReportTagId.Unit)]
        public string Unit { get; set; }

        [MessageMember(ReportTagId.UserId)]
        public string UserId { get; set; }

        public static ReportMeasureTagMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportMeasureTagMessage>(message);
        }
    }

    /// <summary>
    /// Item: report quality control group.
    /// </summary>
    [MessageClass(ReportTagId.ReportQualityControlGroupMessage)]
    public class ReportQualityControlGroupMessage : DictionaryMessage
    {
        /// <summary>
        /// A group holds only its list of quality control entries and carries no fields of its own.
        /// </summary>
        [MessageListMember(ReportTagId.QualityControlDatas, ReportTagId.ReportQualityControlMessage)]
        public List<ReportQualityControlMessage> QualityControlDatas { get; set; }

        public static ReportQualityControlGroupMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportQualityControlGroupMessage>(message);
        }
    }

    /// <summary>
    /// Item: report quality control.
    /// </summary>
    [MessageClass(ReportTagId.ReportQualityControlMessage)]
    public class ReportQualityControlMessage : DictionaryMessage
    {
        [MessageMember(ReportTagId.ControlPersonId)]
        public string ControlPersonId { get; set; }

        [MessageMember(ReportTagId.Opinion)]
        public string Opinion { get; set; }

        /// <summary>
        /// Score is a double, beside the control person's id and name, an opinion and a DateTime
        /// control time.
        /// </summary>
        [MessageMember(ReportTagId.Score)]
        public double Score { get; set; }

        [MessageMember(ReportTagId.ControlPersonName)]
        public string ControlPersonName { get; set; }

        [MessageMember(ReportTagId.ControlTime)]
        public DateTime ControlTime { get; set; }

        /// <summary>
        /// Score items here are Teaching ScoreItemMessage objects under a TeachingTagId item tag.
        /// The items sent in add and update requests use ReportQualityControlScoreItemClientMessage
        /// instead.
        /// </summary>
        [MessageListMember(ReportTagId.ScoreItems, TeachingTagId.ScoreItemMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Teaching.ScoreItemMessage> ScoreItems { get; set; }

        public static ReportQualityControlMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportQualityControlMessage>(message);
        }
    }

    /// <summary>
    /// Item: report quality control score item client.
    /// </summary>
    [MessageClass(ReportTagId.ReportQualityControlScoreItemClientMessage)]
    public class ReportQualityControlScoreItemClientMessage : DictionaryMessage
    {
        /// <summary>
        /// Sort is an int position and Score a double. For example, Sort 2 with Score 7.5 marks the
        /// second item scored at 7.5.
        /// </summary>
        [MessageMember(ReportTagId.Sort)]
        public int Sort { get; set; }

        [MessageMember(ReportTagId.Score)]
        public double Score { get; set; }

        public static ReportQualityControlScoreItemClientMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportQualityControlScoreItemClientMessage>(message);
        }
    }

    /// <summary>
    /// Request: set report quality status.
    /// </summary>
    [MessageClass(ReportTagId.SetReportQualityStatusRequest)]
    public class SetReportQualityStatusRequest : ClientRequestMessage
    {
        [MessageMember(ReportTagId.ReportId)]
        public string ReportId { get; set; }

        /// <summary>
        /// QualifiedState and QualityType are enum values sent beside the target ReportId.
        /// </summary>
        [MessageMember(ReportTagId.QualifiedState)]
        public QualifiedState QualifiedState { get; set; }

        [MessageMember(ReportTagId.QualityType)]
        public QualityType QualityType { get; set; }

        public static SetReportQualityStatusRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SetReportQualityStatusRequest>(message);
        }
    }
}
