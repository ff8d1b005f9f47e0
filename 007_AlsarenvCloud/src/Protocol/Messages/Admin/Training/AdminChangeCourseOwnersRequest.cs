/*
 * Request carrying a course Id under the Id tag and a list of admin Ids, used to change a course's
 * owners.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminChangeCourseOwnersRequest)]
    class AdminChangeCourseOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { set; get; }

        /// <summary>
        /// Declared with both the AdminIds and AdminId tags; AdminId is also the tag that
        /// AdminFindCoursesRequest uses for its single AdminId.
        /// </summary>
        [MessageListMember(AdminTagId.AdminIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> AdminIds { set; get; }

        public static AdminChangeCourseOwnersRequest Convert(Message message)
        {
            return ConvertToMessage<AdminChangeCourseOwnersRequest>(message);
        }
    }
}
