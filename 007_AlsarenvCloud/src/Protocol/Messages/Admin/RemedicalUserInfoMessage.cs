/*
 * Carries a user's type as a UserTypes value and a permission code as an int; Convert gets it from
 * a received Message through ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.RemedicalUser)]
    internal class RemedicalUserInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.UserType)]
        public UserTypes UserType { get; set; }

        /// <summary>
        /// This is an int here, though UserInfoMessage gives the same tag the UserPermissions type.
        /// </summary>
        [MessageMember(AdminTagId.UserPermission)]
        public int UserPermission { get; set; }

        public static RemedicalUserInfoMessage Convert(Message message)
        {
            return ConvertToMessage<RemedicalUserInfoMessage>(message);
        }
    }
}
