/*
 * Declares the two shapes of a single terminal data item sent to the client. ImageDataMessage and
 * ImageData2Message bind the same members to the same tags: id, VidType, the
 * TerminalDataDesc-tagged Application, preview file token, creation time, patient info, files and
 * comments. ImageData2Message adds one carotid 3D info member. The two are told apart by their
 * class tags, TerminalData and TerminalData2, which the record-data replies use as item tags for
 * their lists.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Report;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas
{
	[MessageClass(RemedicalTagId.TerminalData)]
    class ImageDataMessage : DictionaryMessage
    {
        #region Properties
        [MessageMember(RemedicalTagId.TerminalDataId)]
        public String Id { get; set; }
        [MessageMember(RemedicalTagId.DataType)]
        public VidType DataType { get; set; }
        /// <summary>
        /// Application is bound to TerminalDataDesc. The property name and the tag name differ, and
        /// the tag decides the key.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataDesc)]
        public String Application { get; set; }
        /// <summary>
        /// Uses the PreviewImageFileToken tag, the same tag PreviewImageMessage.FileToken uses.
        /// </summary>
        [MessageMember(RemedicalTagId.PreviewImageFileToken)]
        public String PreviewFileToken { get; set; }
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 2019.9.12 用于回传患者信息
        /// </summary>
        [MessageMember(ReportTagId.PatientInfo)]
        public ReportPatientInfoMessage PatientInfo { get; set; }

        [MessageListMember(RemedicalTagId.TerminalDataFiles, RemedicalTagId.TerminalDataFile)]
        public IReadOnlyList<ImageFileMessage> Files { get; set; }

        /// <summary>
        /// Uses the list and item tags of GetRecordDataCommentsSuccess, so an item's comments
        /// arrive as the same ImageCommentMessage entries.
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDataComments, RemedicalTagId.TerminalDataComment)]
        public IReadOnlyList<ImageCommentMessage> Comments { get; set; }
        #endregion

        #region Static
        /// <summary>
        /// Hides the base Convert, so ImageDataMessage.Convert must be named to get this type.
        /// </summary>
        public static new ImageDataMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ImageDataMessage>(message);
        }
        #endregion
    }
	/// <summary>
	/// 2020.6.16 增加颈动脉3D功能
	/// </summary>
	[MessageClass(RemedicalTagId.TerminalData2)]
    class ImageData2Message : DictionaryMessage
    {
        #region Properties
        /// <summary>
        /// ImageData2Message repeats every ImageDataMessage member under the same tag. Its only
        /// addition is Carotid3DInfo, a single Carotid3DInfoMessage, which is separate from the
        /// Carotid3DInfo1Message list in GetPatientRecordDatasSuccess4.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataId)]
        public String Id { get; set; }
        [MessageMember(RemedicalTagId.DataType)]
        public VidType DataType { get; set; }
        [MessageMember(RemedicalTagId.TerminalDataDesc)]
        public String Application { get; set; }
        [MessageMember(RemedicalTagId.PreviewImageFileToken)]
        public String PreviewFileToken { get; set; }
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 2019.9.12 用于回传患者信息
        /// </summary>
        [MessageMember(ReportTagId.PatientInfo)]
        public ReportPatientInfoMessage PatientInfo { get; set; }

        [MessageListMember(RemedicalTagId.TerminalDataFiles, RemedicalTagId.TerminalDataFile)]
        public IReadOnlyList<ImageFileMessage> Files { get; set; }

        [MessageListMember(RemedicalTagId.TerminalDataComments, RemedicalTagId.TerminalDataComment)]
        public IReadOnlyList<ImageCommentMessage> Comments { get; set; }

        /// <summary>
        /// 2020.6.16 颈动脉3D数据
        /// </summary>
        [MessageMember(RemedicalTagId.Carotid3DInfo)]
        public Carotid3DInfoMessage Carotid3DInfo { get; set; }
        #endregion

        #region Static
        public static new ImageData2Message Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ImageData2Message>(message);
        }
        #endregion
    }
} 
