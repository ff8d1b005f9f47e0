/*
 * Asks for the user who edits remote diagnosis reports for one hospital, given by HospitalId;
 * GetReportEditorResult carries the reply.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;

namespace Alsaren.vCloud.Protocol.Messages.Admin.RemoteDiagnosis
{
    /// <summary>
    /// 获取远程诊断报告编辑者请求
    /// </summary>
    [MessageClass(AdminTagId.GetReportEditorRequest)]
    class GetReportEditorRequest : ClientRequestMessage
    {
        /// <summary>
        /// 医院Id
        /// </summary>
        [MessageMember(AdminTagId.HospitalId)]
        public string HospitalId { get; set; }

        /// <summary>
        /// Reads the request from a received Message via ConvertToMessage.
        /// </summary>
        public static GetReportEditorRequest Convert(Message message)
        {
            return ConvertToMessage<GetReportEditorRequest>(message);
        }
    }
}
