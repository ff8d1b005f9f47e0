/*
 * Holds one comment on a consultation image: its id, text, creation and modification times, an
 * optional score, and the commenting user as a nested UserInfoMessage. Score is double?, so a
 * missing score can stay null rather than reading as 0. CreateTime is tagged
 * TerminalDataCommentCreateTime. DataCommentMessage shares the TerminalDataComment class tag but
 * keys its creation time under the plain CreateTime tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical
{
    /// <summary>
    /// 会诊图像评论信息
    /// </summary>
    [MessageClass(RemedicalTagId.TerminalDataComment)]
    public class ImageCommentMessage : DictionaryMessage
    {
        #region 属性
        /// <summary>
        /// 评论Id
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataCommentId)]
        public string Id { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalDataCommentDesc)]
        public string Description { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>

        [MessageMember(RemedicalTagId.TerminalDataCommentCreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 评分
        /// </summary>
        [MessageMember(RemedicalTagId.Score)]
        public double? Score { get; set; }

        /// <summary>
        /// 修改时间【转换后的】
        /// </summary>
        [MessageMember(RemedicalTagId.ModifyTime)]
        public DateTime ModifyTime { get; set; }


        /// <summary>
        /// 评论用户信息
        /// </summary>
        [MessageMember(RemedicalTagId.RemedicalUserInfo)]
        public UserInfoMessage User { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Turns a received Message into this type through the inherited ConvertToMessage helper.
        /// </summary>
        public static ImageCommentMessage Convert(Message message)
        {
            return ConvertToMessage<ImageCommentMessage>(message);
        }

        #endregion

    }
}
