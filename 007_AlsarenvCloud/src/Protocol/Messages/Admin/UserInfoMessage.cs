/*
 * User record with identity, contact details, creator account, a UserPermissions value, role
 * types, three has-role flags, hospital and nick name. It is the only public type among these
 * messages. Convert gets it from a received Message through ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.UserInfo)]
    public class UserInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public String Id { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(AdminTagId.Name)]
        public String Name { get; set; }

        /// <summary>
        /// FullName is bound to the LastName tag, as in NewUserRequest.
        /// </summary>
        [MessageMember(AdminTagId.LastName)]
        public String FullName { get; set; }

        [MessageMember(AdminTagId.Phone)]
        public String Phone { get; set; }

        [MessageMember(AdminTagId.Email)]
        public String Email { get; set; }

        /// <summary>
        /// Creator carries the AccountName tag, the same tag OrganizationMessage uses for
        /// CreateAdminAccount.
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public String Creator { get; set; }

        [MessageMember(AdminTagId.UserPermission)]
        public UserPermissions UserPermission { get; set; }

        [MessageMember(AdminTagId.RoleType)]
        public RoleType RoleType { get; set; }

        [MessageMember(AdminTagId.ConsultationRoleType)]
        public ConsultationRoleType ConsultationRoleType { get; set; }

        [MessageMember(AdminTagId.TrainingRoleType)]
        public TrainingRoleType TrainingRoleType { get; set; }
        
        /// <summary>
        /// The has-role flags are separate booleans next to the role type enums, and nothing in
        /// this class ties the two together.
        /// </summary>
        [MessageMember(AdminTagId.HasConsultationRole)]
        public Boolean HasConsultationRole { get; set; }

        [MessageMember(AdminTagId.HasTrainingRole)]
        public Boolean HasTrainingRole { get; set; }

        [MessageMember(AdminTagId.HasRemoteExamRole)]
        public Boolean HasRemoteExamRole { get; set; }

        [MessageMember(AdminTagId.HospitalId)]
        public String HospitalId { get; set; }

        [MessageMember(AdminTagId.Hospital)]
        public String Hospital { get; set; }

        [MessageMember(AdminTagId.NickName)]
        public String NickName { get; set; }

        /// <summary>
        /// Private, so code outside this class cannot read or set FirstName even though it has a
        /// member tag.
        /// </summary>
        [MessageMember(AdminTagId.FirstName)]
        private String FirstName { get; set; }

        public static UserInfoMessage Convert(Message message)
        {
            return ConvertToMessage<UserInfoMessage>(message);
        }
    }
}
