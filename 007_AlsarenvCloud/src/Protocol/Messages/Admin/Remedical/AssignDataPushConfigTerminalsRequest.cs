/*
 * Asks for a data push configuration to be assigned to terminals and organizations. The
 * configuration id travels under the generic Id tag. The terminal ids and the organization ids are
 * each a string list with its own list tag and element tag. DataPushConfigMessage uses the same
 * tag pairs for its two id lists, so an assignment and the configuration it targets share the same
 * list shapes.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 请求分配数据推送方案终端
    /// </summary>
    [MessageClass(AdminTagId.AssignDataPushConfigTerminalsRequest)]
    class AssignDataPushConfigTerminalsRequest : ClientRequestMessage
    {
        /// <summary>
        /// 数据推送方案标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string DataPushConfigId { get; set; }

        /// <summary>
        /// 终端标识
        /// </summary>
        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        /// <summary>
        /// 分配的机构标识列表
        /// </summary>
        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        /// <summary>
        /// Reads the assignment request out of a received Message via ConvertToMessage.
        /// </summary>
        public static AssignDataPushConfigTerminalsRequest Convert(Message message)
        {
            return ConvertToMessage<AssignDataPushConfigTerminalsRequest>(message);
        }
    }
}
