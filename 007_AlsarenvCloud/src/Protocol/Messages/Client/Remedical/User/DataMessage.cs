/*
 * Internal message that pairs a patient record (PatientDocMessage) with a read-only list of
 * DataCommentMessage items. The list's item tag, TerminalDataComment, is the class tag of
 * DataCommentMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.User
{
    /// <summary>
    /// 会诊手机端-影像数据实体
    /// </summary>
    [MessageClass(RemedicalTagId.TerminalData)]
    internal class DataMessage : DictionaryMessage
    {
        #region 属性

        /// <summary>
        /// 患者信息
        /// </summary>
        [MessageMember(RemedicalTagId.Patient)]
        public PatientDocMessage PatientInfo { get; set; }

        /// <summary>
        /// 图像数据评论列表
        /// </summary>
        [MessageListMember(RemedicalTagId.TerminalDataComments, RemedicalTagId.TerminalDataComment)]
        public IReadOnlyList<DataCommentMessage> Comments { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to ConvertToMessage with this class as the target.
        /// </summary>
        public static DataMessage Convert(Message message)
        {
            return ConvertToMessage<DataMessage>(message);
        }

        #endregion
    }
}
