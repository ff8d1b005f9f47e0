/*
 * Describes one administrator as a tagged message, used on its own, nested inside FindAdminResult
 * and listed in FindAdminsResult. Convert builds it from a Message through
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.AdminInfo)]
    class AdminInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(AdminTagId.AdminType)]
        public AdminType Type { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.Password)]
        public string Password { get; set; }

        /// <summary>
        /// FullName is carried under the LastName tag, so code on the other side that reads the
        /// LastName entry receives this value.
        /// </summary>
        [MessageMember(AdminTagId.LastName)]
        public string FullName { get; set; }

        [MessageMember(AdminTagId.Phone)]
        public string Phone { get; set; }

        [MessageMember(AdminTagId.Email)]
        public string Email { get; set; }

        [MessageMember(AdminTagId.FirstName)]
        private string FirstName { get; set; }



        public static new AdminInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AdminInfoMessage>(message);
        }
    }
}
