/*
 * Declares the client messages that fetch the terminal data items of a record, preview images for
 * chosen items, and a single item. The numbered record-data requests 2 to 4 have identical members
 * and differ only by class tag. The replies grow in steps. The unnumbered reply carries
 * ImageDataMessage items plus patient info, version 2 has the same items without patient info,
 * version 3 switches the items to ImageData2Message under the TerminalData2 item tag, and version
 * 4 adds a carotid 3D list. Properties bind to RemedicalTagId tags, except PatientInfo, which uses
 * ReportTagId. Each class has its own static Convert hiding the base one.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Report;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas
{
	/// <summary>
	/// TerminalRecordId picks the record, and CreateTime is sent alongside it. Versions 3 and 4
	/// below carry exactly these two members under the same tags.
	/// </summary>
	[MessageClass(RemedicalTagId.GetPatientRecordDatasRequest2)]
    class GetPatientRecordDatasRequest2 : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public String TerminalRecordId { get; set; }

        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        public static new GetPatientRecordDatasRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasRequest2>(message);
        }
    }
	/// <summary>
	/// Same shape as GetPatientRecordDatasRequest2; only the class tag differs.
	/// </summary>
	[MessageClass(RemedicalTagId.GetPatientRecordDatasRequest3)]
    class GetPatientRecordDatasRequest3 : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public String TerminalRecordId { get; set; }

        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        public static new GetPatientRecordDatasRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasRequest3>(message);
        }
    }
	/// <summary>
	/// Same shape again, told apart only by the GetPatientRecordDatasRequest4 class tag.
	/// </summary>
	[MessageClass(RemedicalTagId.GetPatientRecordDatasRequest4)]
    class GetPatientRecordDatasRequest4 : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public String TerminalRecordId { get; set; }

        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        public static new GetPatientRecordDatasRequest4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasRequest4>(message);
        }
    }
	[MessageClass(RemedicalTagId.GetPatientRecordDatasSuccess)]
    class GetPatientRecordDatasSuccess : DictionaryMessage
    {
        /// <summary>
        /// Items are ImageDataMessage entries under the TerminalData item tag, and each entry can
        /// hold its own PatientInfo. The message-level PatientInfo below is keyed by
        /// ReportTagId.PatientInfo, so tags from two id sets meet in one message.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDatas, RemedicalTagId.TerminalData)]
        public IReadOnlyList<ImageDataMessage> Datas { get; set; }
        /// <summary>
        /// 2019.9.12 用于回传患者信息
        /// </summary>
        [MessageMember(ReportTagId.PatientInfo)]
        public ReportPatientInfoMessage PatientInfo { get; set; }
        /// <summary>
        /// 2019.10.23 是否允许创建报告
        /// </summary>
        [MessageMember(RemedicalTagId.Valid)]
        public Boolean AvalailbeToDoRecord { get; set; }
        public static new GetPatientRecordDatasSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasSuccess>(message);
        }
    }
	[MessageClass(RemedicalTagId.GetPatientRecordDatasSuccess2)]
    class GetPatientRecordDatasSuccess2 : DictionaryMessage
    {
        /// <summary>
        /// Same items and Valid flag as GetPatientRecordDatasSuccess, but with no message-level
        /// PatientInfo.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDatas, RemedicalTagId.TerminalData)]
        public IReadOnlyList<ImageDataMessage> Datas { get; set; }
        /// <summary>2019.10.23 是否允许创建报告</summary>
        [MessageMember(RemedicalTagId.Valid)]
        public Boolean AvalailbeToDoRecord { get; set; }
        public static new GetPatientRecordDatasSuccess2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasSuccess2>(message);
        }
    }
	[MessageClass(RemedicalTagId.GetPatientRecordDatasSuccess3)]
    class GetPatientRecordDatasSuccess3 : DictionaryMessage
    {
        /// <summary>
        /// Items switch to ImageData2Message, and the item tag becomes TerminalData2, which matches
        /// that class's own MessageClass tag.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDatas, RemedicalTagId.TerminalData2)]
        public IReadOnlyList<ImageData2Message> Datas { get; set; }
        /// <summary>2019.10.23 是否允许创建报告</summary>
        [MessageMember(RemedicalTagId.Valid)]
        public Boolean AvalailbeToDoRecord { get; set; }
        public static new GetPatientRecordDatasSuccess3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasSuccess3>(message);
        }
    }
	/// <summary>
	/// 2020.6.16 新增颈动脉3D数据
	/// </summary>
	[MessageClass(RemedicalTagId.GetPatientRecordDatasSuccess4)]
    class GetPatientRecordDatasSuccess4 : DictionaryMessage
    {
        /// <summary>
        /// Datas has the same layout as in version 3. The Carotid3DDatas list below is the
        /// addition, with Carotid3DInfo1 as its item tag.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDatas, RemedicalTagId.TerminalData2)]
        public IReadOnlyList<ImageData2Message> Datas { get; set; }
        /// <summary>2020.6.16 颈动脉3D数据</summary>
        [MessageListMember(RemedicalTagId.Carotid3DDatas, RemedicalTagId.Carotid3DInfo1)]
        public IReadOnlyList<Carotid3DInfo1Message> Carotid3DDatas { get; set; }
        /// <summary>2019.10.23 是否允许创建报告</summary>
        [MessageMember(RemedicalTagId.Valid)]
        public Boolean AvalailbeToDoRecord { get; set; }
        public static new GetPatientRecordDatasSuccess4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPatientRecordDatasSuccess4>(message);
        }
    }
	[MessageClass(RemedicalTagId.GetPreviewImages)]
    class GetPreviewImagesRequest : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// TerminalDataIds is a list of plain strings, each item tagged TerminalDataId.
        /// TerminalRecordId travels alongside it as a single value.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDataIds, RemedicalTagId.TerminalDataId)]
        public IReadOnlyList<String> TerminalDataIds { get; set; }
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public String TerminalRecordId { get; set; }
        #endregion

        #region Static
        public static new GetPreviewImagesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPreviewImagesRequest>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.GetPreviewImagesSuccess)]
    class GetPreviewImagesSuccess : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// Each PreviewImageMessage pairs a TerminalDataId with a file token, so entries can be
        /// matched back to the ids that were requested.
        /// </summary>
        [MessageListMember(RemedicalTagId.PreviewImages, RemedicalTagId.PreviewImage)]
        public IReadOnlyList<PreviewImageMessage> Images { get; set; }
        #endregion

        #region Static
        public static new GetPreviewImagesSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetPreviewImagesSuccess>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.GetTerminalData)]
    class GetRecordDataRequest : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// The property is named TerminalDateId but is bound to the TerminalDataId tag, and the tag
        /// is what keys the value.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataId)]
        public String TerminalDateId { get; set; }
        #endregion

        #region Static
        public static new GetRecordDataRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecordDataRequest>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.GetTerminalDatas)]
    class GetRecordDatasRequest : DictionaryMessage
    {
        #region Properties
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public String TerminalRecordId { get; set; }

        /// <summary>
        /// NeedCheckRecord is a Boolean sent with the record id under its own tag.
        /// </summary>
        [MessageMember(RemedicalTagId.NeedCheckRecord)]
        public Boolean NeedCheckRecord { get; set; }
        #endregion

        #region Static
        public static new GetRecordDatasRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecordDatasRequest>(message);
        }
        #endregion
    }
	[MessageClass(RemedicalTagId.GetTerminalDatasSuccess)]
    class GetRecordDatasSuccess : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// Same ImageDataMessage list and Valid flag as GetPatientRecordDatasSuccess2, under a
        /// different class tag.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDatas, RemedicalTagId.TerminalData)]
        public IReadOnlyList<ImageDataMessage> Datas { get; set; }

        /// <summary>2019.10.23 是否允许创建报告</summary>
        [MessageMember(RemedicalTagId.Valid)]
        public Boolean AvalailbeToDoRecord { get; set; }
        #endregion

        #region Static
        public static new GetRecordDatasSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetRecordDatasSuccess>(message);
        }
        #endregion
    }
} 
