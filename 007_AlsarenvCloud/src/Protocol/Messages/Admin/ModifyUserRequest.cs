/*
 * Declares a request that updates a user identified by Id. It carries names, contact details, a
 * hospital id and name, permissions, and three role values, one each for general, consultation and
 * training roles, using the UserPermissions and role enum types. Convert turns a received Message
 * into this typed request.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ModifyUser)]
    internal class ModifyUserRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// FirstName is private, so only code inside this class can use the property.
        /// </summary>
        [MessageMember(AdminTagId.FirstName)]
        private string FirstName { get; set; }

        /// <summary>
        /// Name and FullName are separate members, and FullName is the one tagged LastName.
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.LastName)]
        public string FullName { get; set; }

        [MessageMember(AdminTagId.Phone)]
        public string Phone { get; set; }

        [MessageMember(AdminTagId.Email)]
        public string Email { get; set; }

        /// <summary>
        /// The UserPermissions value is sent as a single member under the UserPermission tag.
        /// </summary>
        [MessageMember(AdminTagId.UserPermission)]
        public UserPermissions UserPermission { get; set; }

        [MessageMember(AdminTagId.RoleType)]
        public RoleType RoleType { get; set; }

        [MessageMember(AdminTagId.ConsultationRoleType)]
        public ConsultationRoleType ConsultationRoleType { get; set; }

        [MessageMember(AdminTagId.HospitalId)]
        public string HospitalId { get; set; }

        /// <summary>
        /// The hospital is sent both as an id and as a separate string under its own Hospital tag.
        /// </summary>
        [MessageMember(AdminTagId.Hospital)]
        public string Hospital { get; set; }
        
        [MessageMember(AdminTagId.TrainingRoleType)]
        public TrainingRoleType TrainingRoleType { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ModifyUserRequest Convert(Message message)
        {
            return ConvertToMessage<ModifyUserRequest>(message);
        }
    }
}
