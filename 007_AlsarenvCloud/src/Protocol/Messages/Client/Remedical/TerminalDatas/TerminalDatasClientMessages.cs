/*
 * Declares the tagged messages for reading one terminal record's patient data and its
 * quality-control results. Each class is bound to a tag by [MessageClass], and each property to a
 * tag by [MessageMember] or [MessageListMember]. Each class's static Convert rebuilds it from a
 * received Message through DictionaryMessage.ConvertToMessage. Nesting follows the item tags:
 * QualityControlGroupMessage2 lists QualityControlMessage2 items, which list score items from the
 * Teaching area.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas
{
    /// <summary>
    /// get patient record datas request11.
    /// </summary>
    [MessageClass(RemedicalTagId.GetPatientRecordDatasRequest11)]
    public class GetPatientRecordDatasRequest11 : ClientRequestMessage
    {
        /// <summary>
        /// TerminalRecordId, CreateTime and OnlyQualitied are the only members this request adds.
        /// The class does not check that the id is non-null or non-empty.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(RemedicalTagId.OnlyQualitied)]
        public bool OnlyQualitied { get; set; }

        /// <summary>
        /// Every class in these files repeats this pattern. A static Convert is typed to its own
        /// class, so callers get the concrete type without a cast. The mapping itself is done by
        /// DictionaryMessage.ConvertToMessage, driven by the attributes on the properties.
        /// </summary>
        public static GetPatientRecordDatasRequest11 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasRequest11>(message);
        }
    }

    /// <summary>
    /// get patient record datas success9.
    /// </summary>
    [MessageClass(RemedicalTagId.GetPatientRecordDatasSuccess9)]
    internal class GetPatientRecordDatasSuccess9 : DictionaryMessage
    {
        /// <summary>
        /// The first attribute argument is the tag of the list and the second is the tag of each
        /// element. The element type is written with its full namespace, which resolves it to the
        /// Client.Remedical ImageData7Message.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDatas, RemedicalTagId.ImageData7Message)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Remedical.ImageData7Message> Datas { get; set; }

        /// <summary>
        /// This is a second list with its own list and item tags. Image data and carotid 3D data
        /// therefore arrive in separate collections, never mixed in one list.
        /// </summary>
        [MessageListMember(RemedicalTagId.Carotid3DDatas, RemedicalTagId.Carotid3DInfo1)]
        public List<Carotid3DInfo1Message> Carotid3DDatas { get; set; }

        public static GetPatientRecordDatasSuccess9 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasSuccess9>(message);
        }
    }

    /// <summary>
    /// quality control group message2.
    /// </summary>
    [MessageClass(RemedicalTagId.QualityControlGroupMessage2)]
    public class QualityControlGroupMessage2 : DictionaryMessage
    {
        /// <summary>
        /// The item tag is the same tag that QualityControlMessage2 declares as its class tag
        /// below.
        /// </summary>
        [MessageListMember(RemedicalTagId.QualityControlDatas, RemedicalTagId.QualityControlMessage2)]
        public List<QualityControlMessage2> QualityControlDatas { get; set; }

        public static QualityControlGroupMessage2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<QualityControlGroupMessage2>(message);
        }
    }

    /// <summary>
    /// quality control message2.
    /// </summary>
    [MessageClass(RemedicalTagId.QualityControlMessage2)]
    public class QualityControlMessage2 : DictionaryMessage
    {
        /// <summary>
        /// Score is a plain double with no range check here. Whatever value the converter produces
        /// is stored as it is.
        /// </summary>
        [MessageMember(RemedicalTagId.Score)]
        public double Score { get; set; }

        [MessageMember(RemedicalTagId.ControlPersonId)]
        public string ControlPersonId { get; set; }

        [MessageMember(RemedicalTagId.Opinion)]
        public string Opinion { get; set; }

        [MessageMember(RemedicalTagId.ControlPersonName)]
        public string ControlPersonName { get; set; }

        [MessageMember(RemedicalTagId.ControlTime)]
        public DateTime ControlTime { get; set; }

        /// <summary>
        /// Items use a TeachingTagId item tag and a type from the Client.Teaching namespace. This
        /// list therefore depends on how that area defines ScoreItemMessage.
        /// </summary>
        [MessageListMember(RemedicalTagId.ScoreItems, TeachingTagId.ScoreItemMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Teaching.ScoreItemMessage> ScoreItems { get; set; }

        public static QualityControlMessage2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<QualityControlMessage2>(message);
        }
    }

    /// <summary>
    /// Item: quality control score item client.
    /// </summary>
    [MessageClass(RemedicalTagId.QualityControlScoreItemClientMessage)]
    public class QualityControlScoreItemClientMessage : DictionaryMessage
    {
        /// <summary>
        /// No members are mapped, so the class tag is the only information this message carries.
        /// </summary>
        public static QualityControlScoreItemClientMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<QualityControlScoreItemClientMessage>(message);
        }
    }
}
