/*
 * Requests that an automatic printing configuration be assigned to terminals and organizations. It
 * mirrors AssignDataPushConfigTerminalsRequest: the configuration id is under the Id tag, and two
 * string lists hold the terminal ids and the organization ids with the same tag pairs. Apart from
 * the PosterConfigId property name, the class tag AssignTerminalsToPosterConfig is what separates
 * it from that request.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 请求分配自动打印方案终端
    /// </summary>
    [MessageClass(AdminTagId.AssignTerminalsToPosterConfig)]
    class AssignPosterConfigTerminalsRequest:ClientRequestMessage
    {
        /// <summary>
        /// 自动打印方案标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string PosterConfigId { get; set; }

        /// <summary>
        /// 终端标识节点
        /// </summary>
        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        /// <summary>
        /// 分配的机构标识列表
        /// </summary>
        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        /// <summary>
        /// Converts a received Message to this request through the inherited ConvertToMessage.
        /// </summary>
        public static AssignPosterConfigTerminalsRequest Convert(Message message)
        {
            return ConvertToMessage<AssignPosterConfigTerminalsRequest>(message);
        }
    }
}
