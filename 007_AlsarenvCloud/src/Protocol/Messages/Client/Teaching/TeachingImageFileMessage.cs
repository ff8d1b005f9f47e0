/*
 * Describes one image file of a teaching-terminal record: its id, file name, ImageQuality and
 * creation time. TeachingTerminalDataInfoMessage lists these under TerminalDataFiles. Id and
 * FileName travel under TerminalDataFileId and TerminalDataFileName, not the generic Id and Name
 * tags.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 教學終端文件消息
    /// </summary>
    [MessageClass(TeachingTagId.TeachingImageFileMessage)]
    public class TeachingImageFileMessage : DictionaryMessage
    {
        /// <summary>
        /// 教學終端文件Id
        /// </summary>
        [MessageMember(TeachingTagId.TerminalDataFileId)]
        public string Id { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        [MessageMember(TeachingTagId.TerminalDataFileName)]
        public string FileName { get; set; }

        /// <summary>
        /// 圖像質量
        /// </summary>
        [MessageMember(TeachingTagId.ImageQuality)]
        public ImageQuality ImageQuality { get; set; }

        /// <summary>
        /// 教學終端創建日期
        /// </summary>
        [MessageMember(TeachingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Hides any inherited static Convert. CreateTime holds DateTime.MinValue on an instance
        /// built with new.
        /// </summary>
        public static new TeachingImageFileMessage Convert(Message message)
        {
            return ConvertToMessage<TeachingImageFileMessage>(message);
        }
    }
}
