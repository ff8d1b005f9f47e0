/*
 * Declares the tagged messages for terminal exam records: adding a record, paging through filtered
 * record lists, sharing a record, and the list items those replies carry. Requests derive from
 * ClientRequestMessage, while replies, notifications and items derive from DictionaryMessage.
 * Every class is rebuilt from a received Message by its static Convert. ExamRecordClientMessage is
 * the element of every GetRecords reply. RecordWithLabelsFilterMessage is the filter nested in the
 * GetClientRecord10, GetClientRecord11 and GetRecords9 requests.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    /// <summary>
    /// Item: AI diagnosis record info.
    /// </summary>
    [MessageClass(RemedicalTagId.AIDiagnosisRecordInfoMessage)]
    public class AIDiagnosisRecordInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// One item describes one organ's AI diagnosis state. A record carries several of these
        /// through ExamRecordClientMessage.AIDiagnosisStatusList.
        /// </summary>
        [MessageMember(RemedicalTagId.Organ)]
        public EnumOrgans Organ { get; set; }

        [MessageMember(RemedicalTagId.Status)]
        public EnumAiDiagnosisStatus Status { get; set; }

        /// <summary>
        /// ErrMessage is free text beside Status. Nothing in this class ties its presence to a
        /// particular Status value.
        /// </summary>
        [MessageMember(RemedicalTagId.ErrMessage)]
        public string ErrMessage { get; set; }

        public static AIDiagnosisRecordInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AIDiagnosisRecordInfoMessage>(message);
        }
    }

    /// <summary>
    /// Notification: add new record.
    /// </summary>
    [MessageClass(RemedicalTagId.AddNewRecordNotification)]
    public class AddNewRecordNotification : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.PatientName)]
        public string PatientName { get; set; }

        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientId { get; set; }

        /// <summary>
        /// ComeFrom is a free string, not one of the enum-typed source fields used elsewhere in
        /// this protocol.
        /// </summary>
        [MessageMember(RemedicalTagId.ComeFrom)]
        public string ComeFrom { get; set; }

        public static AddNewRecordNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddNewRecordNotification>(message);
        }
    }

    /// <summary>
    /// Request: add user record.
    /// </summary>
    [MessageClass(RemedicalTagId.AddUserRecordRequest)]
    public class AddUserRecordRequest : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(RemedicalTagId.FirstName)]
        public string FirstName { get; set; }

        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientId { get; set; }

        /// <summary>
        /// Each element is a RecordDataBaseMessage, and the item tag is that class's own class tag.
        /// </summary>
        [MessageListMember(RemedicalTagId.RecordDatas, RemedicalTagId.RecordDataBaseMessage)]
        public List<RecordDataBaseMessage> RecordDatas { get; set; }

        public static AddUserRecordRequest Convert(Message message)
        {
            // Convert returns the request typed as AddUserRecordRequest, so callers can read
            // AccountId, FirstName, PatientId and RecordDatas directly.
            return DictionaryMessage.ConvertToMessage<AddUserRecordRequest>(message);
        }
    }

    /// <summary>
    /// Reply: check finish record.
    /// </summary>
    [MessageClass(RemedicalTagId.CheckFinishRecordResult)]
    public class CheckFinishRecordResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.IsFinishRecord)]
        public bool IsFinishRecord { get; set; }

        public static CheckFinishRecordResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CheckFinishRecordResult>(message);
        }
    }

    /// <summary>
    /// Item: exam record client.
    /// </summary>
    [MessageClass(RemedicalTagId.ExamRecordClientMessage)]
    public class ExamRecordClientMessage : DictionaryMessage
    {
        /// <summary>
        /// This class is the element of TerminalRecords in GetRecords8Success, GetRecords10Success
        /// and GetRecords11Success. Adding or retagging a member here changes all three replies at
        /// once.
        /// </summary>
        [MessageMember(RemedicalTagId.Id)]
        public string Id { get; set; }

        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientId { get; set; }

        [MessageMember(RemedicalTagId.PatientFirstName)]
        public string PatientFirstName { get; set; }

        [MessageMember(RemedicalTagId.PatientLastName)]
        public string PatientLastName { get; set; }

        [MessageMember(RemedicalTagId.ExamId)]
        public string ExamId { get; set; }

        [MessageMember(RemedicalTagId.AccessionNumber)]
        public string AccessionNumber { get; set; }

        [MessageMember(RemedicalTagId.OrganizationDesc)]
        public string OrganizationDesc { get; set; }

        [MessageMember(RemedicalTagId.TerminalDesc)]
        public string TerminalDesc { get; set; }

        [MessageMember(RemedicalTagId.HasCarotid3D)]
        public bool HasCarotid3D { get; set; }

        [MessageMember(RemedicalTagId.ReportUploadStatus)]
        public bool ReportUploadStatus { get; set; }

        /// <summary>
        /// QualifiedState and QualityType are two separate enum values under their own tags. This
        /// class does not relate one to the other.
        /// </summary>
        [MessageMember(RemedicalTagId.QualifiedState)]
        public QualifiedState QualifiedState { get; set; }

        [MessageMember(RemedicalTagId.QualityType)]
        public QualityType QualityType { get; set; }

        /// <summary>
        /// The property is declared as IReadOnlyList. Code holding the message can read the list or
        /// replace it whole, but cannot add or remove items through this property.
        /// </summary>
        [MessageListMember(RemedicalTagId.AIDiagnosisStatusList, RemedicalTagId.AIDiagnosisRecordInfoMessage)]
        public IReadOnlyList<AIDiagnosisRecordInfoMessage> AIDiagnosisStatusList { get; set; }

        /// <summary>
        /// SharerIds is a plain string list whose elements use SharerIdsItem as their item tag.
        /// </summary>
        [MessageListMember(RemedicalTagId.SharerIds, RemedicalTagId.SharerIdsItem)]
        public List<string> SharerIds { get; set; }

        [MessageMember(RemedicalTagId.PatientMobile)]
        public string PatientMobile { get; set; }

        [MessageMember(RemedicalTagId.PrelDiagnosis)]
        public string PrelDiagnosis { get; set; }

        [MessageMember(RemedicalTagId.ExamDoctor)]
        public string ExamDoctor { get; set; }

        /// <summary>
        /// PatientBirthday and PatientAge are carried independently, with the age as a string.
        /// Nothing here derives one from the other or checks that they agree.
        /// </summary>
        [MessageMember(RemedicalTagId.PatientBirthday)]
        public DateTime PatientBirthday { get; set; }

        [MessageMember(RemedicalTagId.HasReport)]
        public bool HasReport { get; set; }

        [MessageMember(RemedicalTagId.PatientAge)]
        public string PatientAge { get; set; }

        [MessageMember(RemedicalTagId.PatientGender)]
        public string PatientGender { get; set; }

        [MessageMember(RemedicalTagId.CreatorUserId)]
        public string CreatorUserId { get; set; }

        /// <summary>
        /// VidQualifiedCount and QualifiedScore are separate numbers, an int and a double. The
        /// class does not compute either one from the other.
        /// </summary>
        [MessageMember(RemedicalTagId.VidQualifiedCount)]
        public int VidQualifiedCount { get; set; }

        [MessageMember(RemedicalTagId.QualifiedScore)]
        public double QualifiedScore { get; set; }

        [MessageMember(RemedicalTagId.CustomDoctor)]
        public string CustomDoctor { get; set; }

        [MessageMember(RemedicalTagId.CustomOrganzation)]
        public string CustomOrganzation { get; set; }

        public static ExamRecordClientMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExamRecordClientMessage>(message);
        }
    }

    /// <summary>
    /// Request: get client record10.
    /// </summary>
    [MessageClass(RemedicalTagId.GetClientRecord10Request)]
    public class GetClientRecord10Request : ClientRequestMessage
    {
        /// <summary>
        /// GetClientRecord10Request, GetClientRecord11Request and GetRecords9Request declare the
        /// same four members with the same tags. Only their class tags tell them apart.
        /// </summary>
        [MessageMember(RemedicalTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// The member tag is RecordWithLabelsFilterMessage's own class tag. Here it marks a single
        /// nested message, not a list.
        /// </summary>
        [MessageMember(RemedicalTagId.RecordWithLabelsFilterMessage)]
        public RecordWithLabelsFilterMessage Filter { get; set; }

        /// <summary>
        /// PageIndex and PageSize are passed through as given. No zero, negative or upper-bound
        /// check is made in this class.
        /// </summary>
        [MessageMember(RemedicalTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(RemedicalTagId.PageSize)]
        public int PageSize { get; set; }

        public static GetClientRecord10Request Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetClientRecord10Request>(message);
        }
    }

    /// <summary>
    /// Request: get client record11.
    /// </summary>
    [MessageClass(RemedicalTagId.GetClientRecord11Request)]
    public class GetClientRecord11Request : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(RemedicalTagId.RecordWithLabelsFilterMessage)]
        public RecordWithLabelsFilterMessage Filter { get; set; }

        [MessageMember(RemedicalTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(RemedicalTagId.PageSize)]
        public int PageSize { get; set; }

        public static GetClientRecord11Request Convert(Message message)
        {
            // Returns the request typed as GetClientRecord11Request, even though its layout
            // matches the class above.
            return DictionaryMessage.ConvertToMessage<GetClientRecord11Request>(message);
        }
    }

    /// <summary>
    /// Reply: get records10.
    /// </summary>
    [MessageClass(RemedicalTagId.GetRecords10Success)]
    public class GetRecords10Success : DictionaryMessage
    {
        [MessageListMember(RemedicalTagId.TerminalRecords, RemedicalTagId.ExamRecordClientMessage)]
        public List<ExamRecordClientMessage> TerminalRecords { get; set; }

        /// <summary>
        /// Only this reply also carries AllTerminalRecordIds, a read-only list of id strings,
        /// beside the page of TerminalRecords. GetRecords11Success and GetRecords8Success carry
        /// just the page.
        /// </summary>
        [MessageListMember(RemedicalTagId.AllTerminalRecordIds, RemedicalTagId.AllTerminalRecordIdsItem)]
        public IReadOnlyList<string> AllTerminalRecordIds { get; set; }

        public static GetRecords10Success Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords10Success>(message);
        }
    }

    /// <summary>
    /// Reply: get records11.
    /// </summary>
    [MessageClass(RemedicalTagId.GetRecords11Success)]
    public class GetRecords11Success : DictionaryMessage
    {
        [MessageListMember(RemedicalTagId.TerminalRecords, RemedicalTagId.ExamRecordClientMessage)]
        public List<ExamRecordClientMessage> TerminalRecords { get; set; }

        public static GetRecords11Success Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords11Success>(message);
        }
    }

    /// <summary>
    /// Request: get records8.
    /// </summary>
    [MessageClass(RemedicalTagId.GetRecords8Request)]
    internal class GetRecords8Request : ClientRequestMessage
    {
        /// <summary>
        /// GetRecords8Request is internal, so it can be built and read only inside its assembly.
        /// Unlike GetRecords9Request, its filter is a RecordFilterMessage under the RecordFilter
        /// tag, not a RecordWithLabelsFilterMessage.
        /// </summary>
        [MessageMember(RemedicalTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(RemedicalTagId.RecordFilter)]
        public RecordFilterMessage Filter { get; set; }

        [MessageMember(RemedicalTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(RemedicalTagId.PageSize)]
        public int PageSize { get; set; }

        public static GetRecords8Request Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords8Request>(message);
        }
    }

    /// <summary>
    /// Reply: get records8.
    /// </summary>
    [MessageClass(RemedicalTagId.GetRecords8Success)]
    public class GetRecords8Success : DictionaryMessage
    {
        /// <summary>
        /// The element type and item tag are the same as in GetRecords10Success and
        /// GetRecords11Success.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalRecords, RemedicalTagId.ExamRecordClientMessage)]
        public List<ExamRecordClientMessage> TerminalRecords { get; set; }

        public static GetRecords8Success Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords8Success>(message);
        }
    }

    /// <summary>
    /// Request: get records9.
    /// </summary>
    [MessageClass(RemedicalTagId.GetRecords9Request)]
    public class GetRecords9Request : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(RemedicalTagId.RecordWithLabelsFilterMessage)]
        public RecordWithLabelsFilterMessage Filter { get; set; }

        [MessageMember(RemedicalTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(RemedicalTagId.PageSize)]
        public int PageSize { get; set; }

        public static GetRecords9Request Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecords9Request>(message);
        }
    }

    /// <summary>
    /// Item: record data base.
    /// </summary>
    [MessageClass(RemedicalTagId.RecordDataBaseMessage)]
    public class RecordDataBaseMessage : DictionaryMessage
    {
        /// <summary>
        /// DataType is a VidType enum. The content itself is referenced by ImageFileToken, a
        /// string, and is not carried as bytes in this message.
        /// </summary>
        [MessageMember(RemedicalTagId.DataType)]
        public VidType DataType { get; set; }

        [MessageMember(RemedicalTagId.ImageFileToken)]
        public string ImageFileToken { get; set; }

        [MessageMember(RemedicalTagId.Application)]
        public string Application { get; set; }

        public static RecordDataBaseMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RecordDataBaseMessage>(message);
        }
    }

    /// <summary>
    /// Item: record with labels filter.
    /// </summary>
    [MessageClass(RemedicalTagId.RecordWithLabelsFilterMessage)]
    public class RecordWithLabelsFilterMessage : DictionaryMessage
    {
        /// <summary>
        /// StartDateTime and EndDateTime are not compared here, so an end before the start is
        /// passed on unchanged.
        /// </summary>
        [MessageMember(RemedicalTagId.StartDateTime)]
        public DateTime StartDateTime { get; set; }

        [MessageMember(RemedicalTagId.EndDateTime)]
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// OrganizationIds and TerminalIds are independent, mutable string lists, each with its own
        /// item tag.
        /// </summary>
        [MessageListMember(RemedicalTagId.OrganizationIds, RemedicalTagId.OrganizationId)]
        public List<string> OrganizationIds { get; set; }

        [MessageListMember(RemedicalTagId.TerminalIds, RemedicalTagId.TerminalId)]
        public List<string> TerminalIds { get; set; }

        /// <summary>
        /// IsFilterByCurrentUser is a non-nullable bool, so every filter states true or false; it
        /// is never left unset.
        /// </summary>
        [MessageMember(RemedicalTagId.IsFilterByCurrentUser)]
        public bool IsFilterByCurrentUser { get; set; }

        [MessageMember(RemedicalTagId.Keyword)]
        public string Keyword { get; set; }

        [MessageMember(RemedicalTagId.FilterType)]
        public RecordFilterType FilterType { get; set; }

        /// <summary>
        /// Like AIDiagnosisStatusList, CustomLabels is read-only to whoever holds the message,
        /// unlike the List&lt;string&gt; id lists above.
        /// </summary>
        [MessageListMember(RemedicalTagId.CustomLabels, RemedicalTagId.CustomLabelsItem)]
        public IReadOnlyList<string> CustomLabels { get; set; }

        public static RecordWithLabelsFilterMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RecordWithLabelsFilterMessage>(message);
        }
    }

    /// <summary>
    /// Request: share exam record.
    /// </summary>
    [MessageClass(RemedicalTagId.ShareExamRecordRequest)]
    public class ShareExamRecordRequest : ClientRequestMessage
    {
        /// <summary>
        /// The record is named by TerminalRecordId and the people to share with by ReceiverIds.
        /// Neither an empty list nor duplicate receivers are rejected in this class.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        [MessageMember(RemedicalTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageListMember(RemedicalTagId.ReceiverIds, RemedicalTagId.ReceiverIdsItem)]
        public List<string> ReceiverIds { get; set; }

        public static ShareExamRecordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ShareExamRecordRequest>(message);
        }
    }
}
