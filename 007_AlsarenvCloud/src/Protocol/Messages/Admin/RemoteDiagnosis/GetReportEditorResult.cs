/*
 * Returns the remote diagnosis report editor as one nested UserInfoMessage under the UserInfo tag,
 * rather than as flat fields.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;

namespace Alsaren.vCloud.Protocol.Messages.Admin.RemoteDiagnosis
{
    /// <summary>
    /// 获取远程诊断报告编辑者响应
    /// </summary>
    [MessageClass(AdminTagId.GetReportEditorResult)]
    class GetReportEditorResult : DictionaryMessage
    {
        /// <summary>
        /// 用户节点
        /// </summary>
        [MessageMember(AdminTagId.UserInfo)]
        public UserInfoMessage UserInfo { get; set; }

        /// <summary>
        /// Typed conversion of a received Message into this result.
        /// </summary>
        public static GetReportEditorResult Convert(Message message)
        {
            return ConvertToMessage<GetReportEditorResult>(message);
        }
    }
}
