/*
 * Describes one image file of a consultation: its id, file name, an ImageQuality value and a
 * creation time. Its class tag TerminalDataFile keeps it apart from the TerminalDataComment
 * messages. The static Convert gives the typed view of a received Message, the same way as the
 * other message classes.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// 会诊图像文件信息
    /// </summary>
    [MessageClass(RemedicalTagId.TerminalDataFile)]
    public class ImageFileMessage : DictionaryMessage
    {
        #region 属性
        /// <summary>
        /// 文件Id
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataFileId)]
        public string Id { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataFileName)]
        public string FileName { get; set; }

        /// <summary>
        /// 图像质量
        /// </summary>
        [MessageMember(RemedicalTagId.ImageQuality)]
        public ImageQuality ImageQuality { get; set; }

        /// <summary>
        /// 创建时间【转换后的】
        /// </summary>
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Delegates to the inherited generic ConvertToMessage, with this class as the target type.
        /// </summary>
        public static ImageFileMessage Convert(Message message)
        {
            return ConvertToMessage<ImageFileMessage>(message);
        }

        #endregion

    }
}
