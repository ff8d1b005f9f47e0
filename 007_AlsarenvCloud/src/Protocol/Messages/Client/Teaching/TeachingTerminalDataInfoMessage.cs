/*
 * Describes one teaching-terminal data record: its id, a VidType, a description, a preview file
 * token, a creation time, a read-only list of TeachingImageFileMessage files and a submitted flag.
 * It is registered under the TeachingDataMessage tag, which FindTeachingTerminalDatasResult uses
 * for each item. Several property names differ from their tags: Id uses TerminalDataId,
 * Application uses TerminalDataDesc and PreviewFileToken uses PreviewImageFileToken. So the
 * attributes, not the property names, decide which tag each value uses.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 教學終端數據消息
    /// </summary>
    [MessageClass(TeachingTagId.TeachingDataMessage)]
    public class TeachingTerminalDataInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 教學終端資料Id
        /// </summary>
        [MessageMember(TeachingTagId.TerminalDataId)]
        public string Id { get; set; }

        /// <summary>
        /// 類型
        /// </summary>
        [MessageMember(TeachingTagId.DataType)]
        public VidType DataType { get; set; }

        /// <summary>
        /// 租用端教學終端描述
        /// </summary>
        [MessageMember(TeachingTagId.TerminalDataDesc)]
        public string Application { get; set; }

        /// <summary>
        /// 預覽圖像以供檢索（縮略圖）
        /// </summary>
        [MessageMember(TeachingTagId.PreviewImageFileToken)]
        public string PreviewFileToken { get; set; }

        /// <summary>
        /// 教學終端創建日期
        /// </summary>
        [MessageMember(TeachingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 文件記錄
        /// </summary>
        [MessageListMember(TeachingTagId.TerminalDataFiles, TeachingTagId.TeachingImageFileMessage)]
        public IReadOnlyList<TeachingImageFileMessage> Files { get; set; }

        /// <summary>
        /// 是否已提交
        /// </summary>
        [MessageMember(TeachingTagId.HasSubmited)]
        public bool HasSubmited { get; set; }
        
        /// <summary>
        /// Hides any inherited static Convert. HasSubmited uses the HasSubmited tag, not the
        /// IsSubmitted tag that FindTeachingTerminalDatasRequest filters on.
        /// </summary>
        public static new TeachingTerminalDataInfoMessage Convert(Message message)
        {
            return ConvertToMessage<TeachingTerminalDataInfoMessage>(message);
        }
    }
}
