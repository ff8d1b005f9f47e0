/*
 * Admin request to assign students to the class and course given by ClassId and CourseId, laid out
 * like AdminAssignAssistantsRequest; Convert gets it from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    [MessageClass(AdminTagId.AdminAssignStudentsRequest)]
    class AdminAssignStudentsRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.ClassId)]
        public string ClassId { get; set; }

        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// Declared as IEnumerable like the assistant list, so callers get no Count or indexer;
        /// each item carries the generic Id tag.
        /// </summary>
        [MessageListMember(AdminTagId.StudentIds, AdminTagId.Id)]
        public IEnumerable<string> StudentIds { get; set; }

        public static AdminAssignStudentsRequest Convert(Message message)
        {
            return ConvertToMessage<AdminAssignStudentsRequest>(message);
        }
    }
}
