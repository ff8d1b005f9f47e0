/*
 * Request carrying a share mapping between two admins, ShareAdminId and ReceiveAdminId, along with
 * an Id and a description. All four members are single tagged strings, and Convert builds the
 * typed object from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewAdminShareMapping)]
    class NewAdminShareMappingRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// Description uses the ApplyDescription tag.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }
        [MessageMember(AdminTagId.ShareAdminId)]
        public string ShareAdminId { get; set; }
        [MessageMember(AdminTagId.ReceiveAdminId)]
        public string ReceiveAdminId { get; set; }

        public new static NewAdminShareMappingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewAdminShareMappingRequest>(message);
        }
    }
}
