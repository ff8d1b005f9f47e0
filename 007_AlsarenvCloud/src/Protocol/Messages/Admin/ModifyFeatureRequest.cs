/*
 * Declares a request that changes an existing feature, identified by Id. It carries a description
 * and two flags, and Convert produces the typed request from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ModifyFeatureRequest)]
    internal class ModifyFeatureRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// The description travels under the ApplyDescription tag.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.IsDefault)]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Like IsDefault, this flag reads false when the sender leaves it unset, because that is
        /// the default for a bool.
        /// </summary>
        [MessageMember(AdminTagId.AssignToAllUsers)]
        public bool AssignToAllUsers { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ModifyFeatureRequest Convert(Message message)
        {
            return ConvertToMessage<ModifyFeatureRequest>(message);
        }

    }
}
