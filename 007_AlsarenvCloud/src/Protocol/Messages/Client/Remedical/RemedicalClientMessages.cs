/*
 * Defines the request, reply and item messages the client exchanges for quality control of
 * terminal data and of reports, display and storage server lookups, direct expert lookup, report
 * packing and image locations. Each class is bound to a wire tag by MessageClass. Each property is
 * bound to a key by MessageMember, or for collections by MessageListMember, which takes a list tag
 * and an item tag. Each static Convert passes a generic Message to
 * DictionaryMessage.ConvertToMessage, typed to its own class. Requests derive from
 * ClientRequestMessage, while replies and items derive from DictionaryMessage. Item classes appear
 * nested as members or list items of other messages.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// add quality control request2.
    /// </summary>
    [MessageClass(RemedicalTagId.AddQualityControlRequest2)]
    public class AddQualityControlRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// TerminalDataId is keyed by a tag that belongs to this request alone, not by a shared id
        /// tag. The delete, get-by-data-id and update requests below likewise each carry
        /// TerminalDataId under their own request-specific tag, so the same property name maps to
        /// four different keys.
        /// </summary>
        [MessageMember(RemedicalTagId.AddQualityControlRequest2TerminalDataId)]
        public string TerminalDataId { get; set; }

        [MessageMember(RemedicalTagId.ControlPersonId)]
        public string ControlPersonId { get; set; }

        [MessageMember(RemedicalTagId.Opinion)]
        public string Opinion { get; set; }

        /// <summary>
        /// The list travels under the ScoreItems tag, and each item under
        /// RemedicalTagId.QualityControlScoreItemClientMessage. The report requests below reuse the
        /// ScoreItems list tag but pair it with ReportTagId's item tag and a different item type,
        /// so the two score lists are not interchangeable.
        /// </summary>
        [MessageListMember(RemedicalTagId.ScoreItems, RemedicalTagId.QualityControlScoreItemClientMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas.QualityControlScoreItemClientMessage> ScoreItems { get; set; }

        /// <summary>
        /// Hands the received message to DictionaryMessage.ConvertToMessage with this class as the
        /// type argument, so the caller gets it back typed as AddQualityControlRequest2. Every
        /// Convert in this file has the same one-line shape and differs only in the type argument.
        /// </summary>
        public static AddQualityControlRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddQualityControlRequest2>(message);
        }
    }

    /// <summary>
    /// Reply: add quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.AddQualityControlResult)]
    public class AddQualityControlResult : DictionaryMessage
    {
        /// <summary>
        /// A newly constructed instance holds false here until the property is set. Code reading
        /// this reply cannot tell an unset value from an explicit failure.
        /// </summary>
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static AddQualityControlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddQualityControlResult>(message);
        }
    }

    /// <summary>
    /// Request: add report quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.AddReportQualityControlRequest)]
    public class AddReportQualityControlRequest : ClientRequestMessage
    {
        /// <summary>
        /// ReportId uses the shared RemedicalTagId.ReportId key, which the delete, get-by-data-id
        /// and update report quality control requests also use.
        /// </summary>
        [MessageMember(RemedicalTagId.ReportId)]
        public string ReportId { get; set; }

        [MessageMember(RemedicalTagId.ControlPersonId)]
        public string ControlPersonId { get; set; }

        [MessageMember(RemedicalTagId.Opinion)]
        public string Opinion { get; set; }

        /// <summary>
        /// Each item is a ReportQualityControlScoreItemClientMessage carrying an int Sort and a
        /// double Score. For example, a list of {Sort 1, Score 8.5} and {Sort 2, Score 7} pairs
        /// each position with its score.
        /// </summary>
        [MessageListMember(RemedicalTagId.ScoreItems, ReportTagId.ReportQualityControlScoreItemClientMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports.ReportQualityControlScoreItemClientMessage> ScoreItems { get; set; }

        public static AddReportQualityControlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddReportQualityControlRequest>(message);
        }
    }

    /// <summary>
    /// Reply: add report quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.AddReportQualityControlResult)]
    public class AddReportQualityControlResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static AddReportQualityControlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddReportQualityControlResult>(message);
        }
    }

    /// <summary>
    /// Item: breast image location.
    /// </summary>
    [MessageClass(RemedicalTagId.BreastImageLocationMessage)]
    public class BreastImageLocationMessage : Alsaren.vCloud.Protocol.Messages.Client.Remedical.ImageLocationMessage
    {
        /// <summary>
        /// Position and Quadrant are plain strings added on top of the memberless
        /// ImageLocationMessage base. Nothing at this level restricts their values.
        /// </summary>
        [MessageMember(RemedicalTagId.Position)]
        public string Position { get; set; }

        [MessageMember(RemedicalTagId.Quadrant)]
        public string Quadrant { get; set; }

        /// <summary>
        /// The new modifier hides the base ImageLocationMessage.Convert. Static calls bind at
        /// compile time, so calling the base method yields an ImageLocationMessage, and only
        /// BreastImageLocationMessage.Convert yields this type.
        /// </summary>
        public static new BreastImageLocationMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<BreastImageLocationMessage>(message);
        }
    }

    /// <summary>
    /// Request: delete quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.DeleteQualityControlRequest)]
    public class DeleteQualityControlRequest : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.DeleteQualityControlRequestTerminalDataId)]
        public string TerminalDataId { get; set; }

        /// <summary>
        /// ControlPersonId shares RemedicalTagId.ControlPersonId with the add and update requests.
        /// So the person key is the same across create, change and delete.
        /// </summary>
        [MessageMember(RemedicalTagId.ControlPersonId)]
        public string ControlPersonId { get; set; }

        public static DeleteQualityControlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteQualityControlRequest>(message);
        }
    }

    /// <summary>
    /// Reply: delete quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.DeleteQualityControlResult)]
    public class DeleteQualityControlResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static DeleteQualityControlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteQualityControlResult>(message);
        }
    }

    /// <summary>
    /// Request: delete report quality control by id.
    /// </summary>
    [MessageClass(RemedicalTagId.DeleteReportQualityControlByIdRequest)]
    public class DeleteReportQualityControlByIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// Only ReportId is sent here. DeleteReportQualityControlRequest sends ReportId plus
        /// ControlPersonId, so the two delete requests differ exactly by the person key.
        /// </summary>
        [MessageMember(RemedicalTagId.ReportId)]
        public string ReportId { get; set; }

        public static DeleteReportQualityControlByIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteReportQualityControlByIdRequest>(message);
        }
    }

    /// <summary>
    /// Reply: delete report quality control by id.
    /// </summary>
    [MessageClass(RemedicalTagId.DeleteReportQualityControlByIdResult)]
    public class DeleteReportQualityControlByIdResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static DeleteReportQualityControlByIdResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteReportQualityControlByIdResult>(message);
        }
    }

    /// <summary>
    /// Request: delete report quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.DeleteReportQualityControlRequest)]
    public class DeleteReportQualityControlRequest : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.ReportId)]
        public string ReportId { get; set; }

        [MessageMember(RemedicalTagId.ControlPersonId)]
        public string ControlPersonId { get; set; }

        public static DeleteReportQualityControlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteReportQualityControlRequest>(message);
        }
    }

    /// <summary>
    /// Reply: delete report quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.DeleteReportQualityControlResult)]
    public class DeleteReportQualityControlResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static DeleteReportQualityControlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteReportQualityControlResult>(message);
        }
    }

    /// <summary>
    /// Request: find direct experts.
    /// </summary>
    [MessageClass(RemedicalTagId.FindDirectExpertsRequest)]
    public class FindDirectExpertsRequest : ClientRequestMessage
    {
        /// <summary>
        /// AccountId is the request's single key. The reply carries a list of addresses.
        /// </summary>
        [MessageMember(RemedicalTagId.AccountId)]
        public string AccountId { get; set; }

        public static FindDirectExpertsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindDirectExpertsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find direct experts.
    /// </summary>
    [MessageClass(RemedicalTagId.FindDirectExpertsResult)]
    internal class FindDirectExpertsResult : DictionaryMessage
    {
        /// <summary>
        /// Items use an AddressBookTagId item tag and the AddressBook namespace's
        /// UserAddressWithFullNameMessage type. This reply class is internal while its request is
        /// public, so code outside this assembly can build the request but cannot name this reply
        /// type.
        /// </summary>
        [MessageListMember(RemedicalTagId.Addresses, AddressBookTagId.UserAddressWithFullNameMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.AddressBook.UserAddressWithFullNameMessage> Addresses { get; set; }

        public static FindDirectExpertsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindDirectExpertsResult>(message);
        }
    }

    /// <summary>
    /// Request: get display server info.
    /// </summary>
    [MessageClass(RemedicalTagId.GetDisplayServerInfoRequest)]
    public class GetDisplayServerInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// The request has no members, so it is identified solely by its class tag. Convert only
        /// retypes the message.
        /// </summary>
        public static GetDisplayServerInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetDisplayServerInfoRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get display server info.
    /// </summary>
    [MessageClass(RemedicalTagId.GetDisplayServerInfoResult)]
    public class GetDisplayServerInfoResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.DisplayServerUrl)]
        public string DisplayServerUrl { get; set; }

        /// <summary>
        /// StorageType is an enum value carried under RemedicalTagId.StorageType.
        /// GetServiceStorageInfoResult carries a StorageType under the same tag.
        /// </summary>
        [MessageMember(RemedicalTagId.StorageType)]
        public StorageType StorageType { get; set; }

        public static GetDisplayServerInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetDisplayServerInfoResult>(message);
        }
    }

    /// <summary>
    /// Request: get packing report file.
    /// </summary>
    [MessageClass(RemedicalTagId.GetPackingReportFileRequest)]
    public class GetPackingReportFileRequest : ClientRequestMessage
    {
        /// <summary>
        /// ReportToken is a plain string under RemedicalTagId.ReportToken. PackingReportResult
        /// returns a string under that same key.
        /// </summary>
        [MessageMember(RemedicalTagId.ReportToken)]
        public string ReportToken { get; set; }

        /// <summary>
        /// FilePosition is a long, so offsets beyond the int range of 2,147,483,647 still fit.
        /// </summary>
        [MessageMember(RemedicalTagId.FilePosition)]
        public long FilePosition { get; set; }

        public static GetPackingReportFileRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPackingReportFileRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get packing report file.
    /// </summary>
    [MessageClass(RemedicalTagId.GetPackingReportFileResult)]
    public class GetPackingReportFileResult : DictionaryMessage
    {
        /// <summary>
        /// FileData is an IBuffer, not a byte array. The bytes stay in whatever buffer the
        /// converter provides.
        /// </summary>
        [MessageMember(RemedicalTagId.FileData)]
        public Alsaren.IUS.Common.IO.IBuffer FileData { get; set; }

        /// <summary>
        /// The reply repeats FilePosition under the same RemedicalTagId.FilePosition key as the
        /// request, and adds CountSize. Both are longs, so neither overflows at 2,147,483,648.
        /// </summary>
        [MessageMember(RemedicalTagId.FilePosition)]
        public long FilePosition { get; set; }

        [MessageMember(RemedicalTagId.CountSize)]
        public long CountSize { get; set; }

        public static GetPackingReportFileResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPackingReportFileResult>(message);
        }
    }

    /// <summary>
    /// get quality control by data id request2.
    /// </summary>
    [MessageClass(RemedicalTagId.GetQualityControlByDataIdRequest2)]
    public class GetQualityControlByDataIdRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// This key is specific to this request and differs from the add, delete and update
        /// requests' TerminalDataId keys.
        /// </summary>
        [MessageMember(RemedicalTagId.GetQualityControlByDataIdRequest2TerminalDataId)]
        public string TerminalDataId { get; set; }

        public static GetQualityControlByDataIdRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetQualityControlByDataIdRequest2>(message);
        }
    }

    /// <summary>
    /// get quality control by data id result2.
    /// </summary>
    [MessageClass(RemedicalTagId.GetQualityControlByDataIdResult2)]
    public class GetQualityControlByDataIdResult2 : DictionaryMessage
    {
        /// <summary>
        /// ErrMessage travels beside IsSuccess, so a reply can report why the lookup did not
        /// succeed along with the flag.
        /// </summary>
        [MessageMember(RemedicalTagId.ErrMessage)]
        public string ErrMessage { get; set; }

        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// The list is typed as IReadOnlyList, unlike the List used by the by-record reply. Callers
        /// cannot add or remove entries through this property.
        /// </summary>
        [MessageListMember(RemedicalTagId.QualityControlDatas, RemedicalTagId.QualityControlMessage2)]
        public IReadOnlyList<Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas.QualityControlMessage2> QualityControlDatas { get; set; }

        public static GetQualityControlByDataIdResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetQualityControlByDataIdResult2>(message);
        }
    }

    /// <summary>
    /// get quality control by record id request2.
    /// </summary>
    [MessageClass(RemedicalTagId.GetQualityControlByRecordIdRequest2)]
    public class GetQualityControlByRecordIdRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// TerminalRecordId uses the shared RemedicalTagId.TerminalRecordId key, the same one
        /// GetReportQualityControlByRecordIdRequest sends.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        public static GetQualityControlByRecordIdRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetQualityControlByRecordIdRequest2>(message);
        }
    }

    /// <summary>
    /// get quality control by record id result2.
    /// </summary>
    [MessageClass(RemedicalTagId.GetQualityControlByRecordIdResult2)]
    public class GetQualityControlByRecordIdResult2 : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        [MessageMember(RemedicalTagId.ErrMessage)]
        public string ErrMessage { get; set; }

        /// <summary>
        /// Unlike the flat list in the by-data-id reply, this reply returns a list of groups under
        /// QualityControlGroupDatas.
        /// </summary>
        [MessageListMember(RemedicalTagId.QualityControlGroupDatas, RemedicalTagId.QualityControlGroupMessage2)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas.QualityControlGroupMessage2> QualityControlGroupDatas { get; set; }

        public static GetQualityControlByRecordIdResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetQualityControlByRecordIdResult2>(message);
        }
    }

    /// <summary>
    /// Request: get remedical storage info.
    /// </summary>
    [MessageClass(RemedicalTagId.GetRemedicalStorageInfoRequest)]
    public class GetRemedicalStorageInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// The request has no members, so only its class tag distinguishes it from other empty
        /// requests such as GetDisplayServerInfoRequest.
        /// </summary>
        public static GetRemedicalStorageInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRemedicalStorageInfoRequest>(message);
        }
    }

    /// <summary>
    /// Request: get report quality control by data id.
    /// </summary>
    [MessageClass(RemedicalTagId.GetReportQualityControlByDataIdRequest)]
    public class GetReportQualityControlByDataIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// The only key sent is ReportId, under the shared RemedicalTagId.ReportId tag.
        /// </summary>
        [MessageMember(RemedicalTagId.ReportId)]
        public string ReportId { get; set; }

        public static GetReportQualityControlByDataIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportQualityControlByDataIdRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get report quality control by data id.
    /// </summary>
    [MessageClass(RemedicalTagId.GetReportQualityControlByDataIdResult)]
    public class GetReportQualityControlByDataIdResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.ErrMessage)]
        public string ErrMessage { get; set; }

        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Items are ReportQualityControlMessage, each holding a control person, an opinion, a
        /// double score, a control time and a list of score items.
        /// </summary>
        [MessageListMember(RemedicalTagId.QualityControlDatas, ReportTagId.ReportQualityControlMessage)]
        public IReadOnlyList<Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports.ReportQualityControlMessage> QualityControlDatas { get; set; }

        public static GetReportQualityControlByDataIdResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportQualityControlByDataIdResult>(message);
        }
    }

    /// <summary>
    /// Request: get report quality control by record id.
    /// </summary>
    [MessageClass(RemedicalTagId.GetReportQualityControlByRecordIdRequest)]
    public class GetReportQualityControlByRecordIdRequest : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        public static GetReportQualityControlByRecordIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportQualityControlByRecordIdRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get report quality control by record id.
    /// </summary>
    [MessageClass(RemedicalTagId.GetReportQualityControlByRecordIdResult)]
    public class GetReportQualityControlByRecordIdResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        [MessageMember(RemedicalTagId.ErrMessage)]
        public string ErrMessage { get; set; }

        /// <summary>
        /// The result nests two levels deep: each ReportQualityControlGroupMessage wraps its own
        /// list of ReportQualityControlMessage. For example, two groups of three entries give six
        /// quality control records in all.
        /// </summary>
        [MessageListMember(RemedicalTagId.QualityControlGroupDatas, ReportTagId.ReportQualityControlGroupMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports.ReportQualityControlGroupMessage> QualityControlGroupDatas { get; set; }

        public static GetReportQualityControlByRecordIdResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReportQualityControlByRecordIdResult>(message);
        }
    }

    /// <summary>
    /// Reply: get service storage info.
    /// </summary>
    [MessageClass(RemedicalTagId.GetServiceStorageInfoResult)]
    public class GetServiceStorageInfoResult : DictionaryMessage
    {
        /// <summary>
        /// StorageServerUrl, StorageType and Config arrive together. Config is a plain string, and
        /// any structure inside it is left to the code that reads it.
        /// </summary>
        [MessageMember(RemedicalTagId.StorageServerUrl)]
        public string StorageServerUrl { get; set; }

        [MessageMember(RemedicalTagId.StorageType)]
        public StorageType StorageType { get; set; }

        [MessageMember(RemedicalTagId.Config)]
        public string Config { get; set; }

        public static GetServiceStorageInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetServiceStorageInfoResult>(message);
        }
    }

    /// <summary>
    /// Item: image data7.
    /// </summary>
    [MessageClass(RemedicalTagId.ImageData7Message)]
    internal class ImageData7Message : DictionaryMessage
    {
        /// <summary>
        /// PatientInfo is keyed with ReportTagId.ReportPatientInfoMessage1, while every other
        /// member of this class uses a RemedicalTagId key.
        /// </summary>
        [MessageMember(ReportTagId.ReportPatientInfoMessage1)]
        public Alsaren.vCloud.Protocol.Messages.Report.ReportPatientInfoMessage1 PatientInfo { get; set; }

        /// <summary>
        /// The score is a double while QualityControlCount is an int, so a fractional score sits
        /// beside a whole-number count.
        /// </summary>
        [MessageMember(RemedicalTagId.QualityControlScore)]
        public double QualityControlScore { get; set; }

        [MessageMember(RemedicalTagId.Id)]
        public string Id { get; set; }

        [MessageMember(RemedicalTagId.DataType)]
        public VidType DataType { get; set; }

        [MessageMember(RemedicalTagId.Application)]
        public string Application { get; set; }

        [MessageMember(RemedicalTagId.PreviewFileToken)]
        public string PreviewFileToken { get; set; }

        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(RemedicalTagId.QualityControlCount)]
        public int QualityControlCount { get; set; }

        /// <summary>
        /// The property name ImageLocaltionMessage is used as it stands. Its type is the base
        /// ImageLocationMessage, so a Breast, Liver or Position location object can be assigned to
        /// it. Its key is the same tag the base class is bound to.
        /// </summary>
        [MessageMember(RemedicalTagId.ImageLocationMessage)]
        public ImageLocationMessage ImageLocaltionMessage { get; set; }

        [MessageMember(RemedicalTagId.Carotid3DInfo)]
        public Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas.Carotid3DInfoMessage Carotid3DInfo { get; set; }

        /// <summary>
        /// Files and Comments are both lists, with items tagged TerminalDataFile and
        /// TerminalDataComment respectively.
        /// </summary>
        [MessageListMember(RemedicalTagId.Files, RemedicalTagId.TerminalDataFile)]
        public List<ImageFileMessage> Files { get; set; }

        [MessageListMember(RemedicalTagId.Comments, RemedicalTagId.TerminalDataComment)]
        public List<ImageCommentMessage> Comments { get; set; }

        public static ImageData7Message Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ImageData7Message>(message);
        }
    }

    /// <summary>
    /// Item: image location.
    /// </summary>
    [MessageClass(RemedicalTagId.ImageLocationMessage)]
    public class ImageLocationMessage : DictionaryMessage
    {
        /// <summary>
        /// The base location class declares no members of its own. Each subclass adds its fields
        /// and hides this Convert with its own.
        /// </summary>
        public static ImageLocationMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ImageLocationMessage>(message);
        }
    }

    /// <summary>
    /// Item: liver image location.
    /// </summary>
    [MessageClass(RemedicalTagId.LiverImageLocationMessage)]
    public class LiverImageLocationMessage : Alsaren.vCloud.Protocol.Messages.Client.Remedical.ImageLocationMessage
    {
        /// <summary>
        /// The liver variant adds only Position. The breast variant adds Position and Quadrant
        /// under the same Position tag.
        /// </summary>
        [MessageMember(RemedicalTagId.Position)]
        public string Position { get; set; }

        public static new LiverImageLocationMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LiverImageLocationMessage>(message);
        }
    }

    /// <summary>
    /// Request: packing report.
    /// </summary>
    [MessageClass(RemedicalTagId.PackingReportRequest)]
    public class PackingReportRequest : ClientRequestMessage
    {
        /// <summary>
        /// Record ids are sent as a list of strings, each item under TerminalRecordIdsItem. UserId
        /// travels alongside them.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalRecordIds, RemedicalTagId.TerminalRecordIdsItem)]
        public List<string> TerminalRecordIds { get; set; }

        [MessageMember(RemedicalTagId.UserId)]
        public string UserId { get; set; }

        public static PackingReportRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PackingReportRequest>(message);
        }
    }

    /// <summary>
    /// Reply: packing report.
    /// </summary>
    [MessageClass(RemedicalTagId.PackingReportResult)]
    public class PackingReportResult : DictionaryMessage
    {
        /// <summary>
        /// The single reply member is the ReportToken string, under the same key that
        /// GetPackingReportFileRequest sends its token.
        /// </summary>
        [MessageMember(RemedicalTagId.ReportToken)]
        public string ReportToken { get; set; }

        public static PackingReportResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PackingReportResult>(message);
        }
    }

    /// <summary>
    /// Item: position image location.
    /// </summary>
    [MessageClass(RemedicalTagId.PositionImageLocationMessage)]
    internal class PositionImageLocationMessage : Alsaren.vCloud.Protocol.Messages.Client.Remedical.ImageLocationMessage
    {
        /// <summary>
        /// Group is keyed with AddressBookTagId.GroupAddress and typed as the AddressBook
        /// GroupAddressMessage. It is the only location member drawn from another tag set.
        /// </summary>
        [MessageMember(AddressBookTagId.GroupAddress)]
        public Alsaren.vCloud.Protocol.Messages.Client.AddressBook.GroupAddressMessage Group { get; set; }

        [MessageMember(RemedicalTagId.Position)]
        public string Position { get; set; }

        public static new PositionImageLocationMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PositionImageLocationMessage>(message);
        }
    }

    /// <summary>
    /// update quality control request2.
    /// </summary>
    [MessageClass(RemedicalTagId.UpdateQualityControlRequest2)]
    public class UpdateQualityControlRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// This request mirrors AddQualityControlRequest2 member for member. ControlPersonId,
        /// Opinion and ScoreItems use the same tags, and only the TerminalDataId key differs.
        /// </summary>
        [MessageMember(RemedicalTagId.UpdateQualityControlRequest2TerminalDataId)]
        public string TerminalDataId { get; set; }

        [MessageMember(RemedicalTagId.ControlPersonId)]
        public string ControlPersonId { get; set; }

        [MessageMember(RemedicalTagId.Opinion)]
        public string Opinion { get; set; }

        [MessageListMember(RemedicalTagId.ScoreItems, RemedicalTagId.QualityControlScoreItemClientMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas.QualityControlScoreItemClientMessage> ScoreItems { get; set; }

        public static UpdateQualityControlRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateQualityControlRequest2>(message);
        }
    }

    /// <summary>
    /// Reply: update quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.UpdateQualityControlResult)]
    public class UpdateQualityControlResult : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static UpdateQualityControlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateQualityControlResult>(message);
        }
    }

    /// <summary>
    /// Request: update report quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.UpdateReportQualityControlRequest)]
    public class UpdateReportQualityControlRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request mirrors AddReportQualityControlRequest exactly, including ReportId,
        /// ControlPersonId, Opinion, and ScoreItems with the same ReportTagId item tag.
        /// </summary>
        [MessageMember(RemedicalTagId.ReportId)]
        public string ReportId { get; set; }

        [MessageMember(RemedicalTagId.ControlPersonId)]
        public string ControlPersonId { get; set; }

        [MessageMember(RemedicalTagId.Opinion)]
        public string Opinion { get; set; }

        [MessageListMember(RemedicalTagId.ScoreItems, ReportTagId.ReportQualityControlScoreItemClientMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports.ReportQualityControlScoreItemClientMessage> ScoreItems { get; set; }

        public static UpdateReportQualityControlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateReportQualityControlRequest>(message);
        }
    }

    /// <summary>
    /// Reply: update report quality control.
    /// </summary>
    [MessageClass(RemedicalTagId.UpdateReportQualityControlResult)]
    public class UpdateReportQualityControlResult : DictionaryMessage
    {
        /// <summary>
        /// As with the other single-flag replies here, an instance whose IsSuccess was never set
        /// reports false.
        /// </summary>
        [MessageMember(RemedicalTagId.IsSuccess)]
        public bool IsSuccess { get; set; }

        public static UpdateReportQualityControlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateReportQualityControlResult>(message);
        }
    }
}
