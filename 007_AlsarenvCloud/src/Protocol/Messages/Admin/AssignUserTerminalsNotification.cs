/*
 * Carries the terminals and organizations assigned to a user as two tagged lists. Convert passes a
 * received Message to the inherited ConvertToMessage, typed to this class, and returns the result.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AssignTerminalTagId.AssignUserTerminalsNotification)]
    class AssignUserTerminalsNotification : DictionaryMessage
    {
        /// <summary>
        /// The list tag comes from AssignTerminalTagId, but the item tag comes from LiveVideoTagId,
        /// which matches the reused client live-video TerminalInfoMessage type.
        /// </summary>
        [MessageListMember(AssignTerminalTagId.Terminals,LiveVideoTagId.TerminalInfoMessage)]
        public IReadOnlyList<TerminalInfoMessage> TerminalMessages { get; set; }

        [MessageListMember(AssignTerminalTagId.OrganizationInfos,CommonTagId.OrganizationInfo)]
        public IReadOnlyList<OrganBaseInfoMessage> OrganizationMessages { get; set; }

        public static AssignUserTerminalsNotification Convert(Message message)
        {
            return ConvertToMessage<AssignUserTerminalsNotification>(message);
        }
    }
}
