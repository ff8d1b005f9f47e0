/*
 * Admin view of a class: id, name, description, ClassState, creation time, student count and the
 * teacher's id and name. Convert gets it from a received Message through the inherited
 * ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    [MessageClass(AdminTagId.AdminClassMessage)]
    class AdminClassMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Uses the Description tag, not the ApplyDescription tag that the organization and user
        /// group messages use.
        /// </summary>
        [MessageMember(AdminTagId.Description)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.State)]
        public ClassState State { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// A stand-alone count, since this message carries no student list to count.
        /// </summary>
        [MessageMember(AdminTagId.StudentsCount)]
        public int StudentsCount { get; set; }

        [MessageMember(AdminTagId.TeacherId)]
        public string TeacherId { get; set; }

        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }

        public static AdminClassMessage Convert(Message message)
        {
            return ConvertToMessage<AdminClassMessage>(message);
        }
    }
}
