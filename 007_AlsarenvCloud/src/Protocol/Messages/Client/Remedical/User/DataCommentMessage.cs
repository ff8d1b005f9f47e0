/*
 * Internal counterpart of ImageCommentMessage, holding the comment text, creation time, an
 * optional score, and the user's name as a plain string instead of a nested user object. It shares
 * the TerminalDataComment class tag with ImageCommentMessage but reads fewer fields. DataMessage
 * collects these under that same tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.User
{
    /// <summary>
    /// 会诊手机端-会诊图像评论信息
    /// </summary>
    [MessageClass(RemedicalTagId.TerminalDataComment)]
    internal class DataCommentMessage : DictionaryMessage
    {
        #region 属性

        /// <summary>
        /// 描述
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataCommentDesc)]
        public string Description { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>

        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// DICOM 评分
        /// </summary>
        [MessageMember(RemedicalTagId.Score)]
        public double? Score { get; set; }

        /// <summary>
        /// 用户名称
        /// </summary>
        [MessageMember(RemedicalTagId.Name)]
        public string UserName { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to ConvertToMessage with this class as the target.
        /// </summary>
        public static DataCommentMessage Convert(Message message)
        {
            return ConvertToMessage<DataCommentMessage>(message);
        }

        #endregion
    }
}
