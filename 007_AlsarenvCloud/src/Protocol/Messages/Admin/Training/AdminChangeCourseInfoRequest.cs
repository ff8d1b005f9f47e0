/*
 * Request message for changing a course's details, with each property bound to an AdminTagId tag;
 * Convert rebuilds the typed request from a received Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminChangeCourseInfoRequest)]
    class AdminChangeCourseInfoRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        [MessageMember(AdminTagId.Information)]
        public string Information { get; set; }
        [MessageMember(AdminTagId.Price)]
        public float Price { get; set; }
        [MessageMember(AdminTagId.StarTime)]
        public DateTime StarTime { get; set; }
        [MessageMember(AdminTagId.Duration)]
        public int Duration { get; set; }
        [MessageMember(AdminTagId.Deadline)]
        public DateTime Deadline { get; set; }
        /// <summary>
        /// The teacher's Id travels under the UserId tag rather than TeacherId, so whatever reads
        /// this field must use UserId.
        /// </summary>
        [MessageMember(AdminTagId.UserId)]
        public string TeacherId { get; set; }
        /// <summary>
        /// CoverToken is carried under the same Poster tag that the course views use for Poster.
        /// </summary>
        [MessageMember(AdminTagId.Poster)]
        public string CoverToken { get; set; }
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }
        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }
        /// <summary>
        /// Delegates to the inherited ConvertToMessage with this type as the target.
        /// </summary>
        public static AdminChangeCourseInfoRequest Convert(Message message)
        {
            return ConvertToMessage<AdminChangeCourseInfoRequest>(message);
        }
    }
}
