/*
 * Request carrying a list of course Ids under the CourseIds and Id tags, whereas
 * AdminDeleteVideoCategoryRequest uses Ids and Id; Convert rebuilds it from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminDeleteCourseRequest)]
    class AdminDeleteCourseRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.CourseIds, AdminTagId.Id)]
        public IReadOnlyList<string> Ids { get; set; }
        public static AdminDeleteCourseRequest Convert(Message message)
        {
            return ConvertToMessage<AdminDeleteCourseRequest>(message);
        }
    }
}
