/*
 * Declares a request that creates a feature with a name, a description and two flags. Convert
 * produces the typed request from a generic Message through the inherited ConvertToMessage helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.NewFeatureRequest)]
    internal class NewFeatureRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        /// <summary>
        /// Both bool flags read false when the sender leaves them unset.
        /// </summary>
        [MessageMember(AdminTagId.IsDefault)]
        public bool IsDefault { get; set; }

        [MessageMember(AdminTagId.AssignToAllUsers)]
        public bool AssignToAllUsers { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static NewFeatureRequest Convert(Message message)
        {
            return ConvertToMessage<NewFeatureRequest>(message);
        }
    }
}
