/*
 * Admin request to assign assistants to the class and course given by ClassId and CourseId;
 * Convert gets it from a received Message through ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    [MessageClass(AdminTagId.AdminAssignAssistantsRequest)]
    class AdminAssignAssistantsRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.ClassId)]
        public string ClassId { get; set; }

        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// Declared as IEnumerable, unlike the IReadOnlyList lists of most messages here, so
        /// callers get no Count or indexer.
        /// </summary>
        [MessageListMember(AdminTagId.AssistantIds,AdminTagId.Id)]
        public IEnumerable<string> AssistantIds { get; set; }

        public static AdminAssignAssistantsRequest Convert(Message message)
        {
            return ConvertToMessage<AdminAssignAssistantsRequest>(message);
        }
    }
}
