/*
 * Request to give a set of users a set of courses. Each list is written as a container tag holding
 * one element tag per id, and Convert rebuilds the request from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.AssignCoursesToVistorsRequest)]
    class AssignCoursesToVistorsRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> UserIds { get; set; }

        [MessageListMember(AdminTagId.CourseIds, AdminTagId.CourseId)]
        public IReadOnlyList<string> CourseIds { get; set; }
        public static new AssignCoursesToVistorsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AssignCoursesToVistorsRequest>(message);
        }
    }
}
