/*
 * Describes one teacher by Id, name, nickname, first and last name, introduction and a small
 * avatar; Convert rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminTeacherMessage)]
    class AdminTeacherMessage:DictionaryMessage
    {
        /// <summary>
        /// This is the same TeacherId tag that the find-course replies use for TercherId.
        /// </summary>
        [MessageMember(AdminTagId.TeacherId)]
        public string TeacherId { get; set; }
        [MessageMember(AdminTagId.TeacherName)]
        public string TeacherName { get; set; }
        [MessageMember(AdminTagId.NickName)]
        public string NickName { get; set; }
        [MessageMember(AdminTagId.FirstName)]
        public string FirstName { get; set; }
        [MessageMember(AdminTagId.LastName)]
        public string LastName { get; set; }
        [MessageMember(AdminTagId.Introduction)]
        public string Introduction { get; set; }
        /// <summary>
        /// The avatar travels as raw bytes, and nothing in this class records its image format or
        /// size.
        /// </summary>
        [MessageMember(AdminTagId.SmallAvatar)]
        public byte[] SmallAvatar { get; set; }
        public static AdminTeacherMessage Convert(Message message)
        {
            return ConvertToMessage<AdminTeacherMessage>(message);
        }
    }
}
