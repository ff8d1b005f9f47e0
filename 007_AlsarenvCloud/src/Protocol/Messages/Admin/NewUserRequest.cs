/*
 * Request to create a user. It carries the account name, password, contact details, creating
 * admin, type and permission codes, granted application ids, role types and hospital. Convert gets
 * it from a received Message through the inherited ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.NewUser)]
    internal class NewUserRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.Password)]
        public string Password { get; set; }

        /// <summary>
        /// FullName is bound to the LastName tag, not to a full-name tag; UserInfoMessage binds its
        /// FullName the same way.
        /// </summary>
        [MessageMember(AdminTagId.LastName)]
        public string FullName { get; set; }

        [MessageMember(AdminTagId.Phone)]
        public string Phone { get; set; }

        [MessageMember(AdminTagId.Email)]
        public string Email { get; set; }

        [MessageMember(AdminTagId.AdminId)]
        public string CreateAdminId { get; set; }

        /// <summary>
        /// UserType and UserPermission are plain ints here. RemedicalUserInfoMessage gives the
        /// UserType tag the UserTypes enum, and UserInfoMessage gives the UserPermission tag the
        /// UserPermissions type.
        /// </summary>
        [MessageMember(AdminTagId.UserType)]
        public int UserType { get; set; }

        [MessageMember(AdminTagId.UserPermission)]
        public int UserPermission { get; set; }

        /// <summary>
        /// Each granted application id is an item tagged ApplicationId inside the ApplicationIds
        /// list tag.
        /// </summary>
        [MessageListMember(AdminTagId.ApplicationIds, AdminTagId.ApplicationId)]
        public IReadOnlyList<string> ApplicationIds { get; set; }

        [MessageMember(AdminTagId.RoleType)]
        public RoleType RoleType { get; set; }

        [MessageMember(AdminTagId.HospitalId)]
        public string HospitalId { get; set; }

        [MessageMember(AdminTagId.Hospital)]
        public string Hospital { get; set; }

        [MessageMember(AdminTagId.ConsultationRoleType)]
        public ConsultationRoleType ConsultationRoleType { get; set; }

        [MessageMember(AdminTagId.TrainingRoleType)]
        public TrainingRoleType TrainingRoleType { get; set; }

        /// <summary>
        /// With no access modifier this property is private, so only code inside this class, or
        /// reflection, can set or read it.
        /// </summary>
        [MessageMember(AdminTagId.FirstName)]
        string FirstName { get; set; }

        public static NewUserRequest Convert(Message message)
        {
            return ConvertToMessage<NewUserRequest>(message);
        }
    }
}
