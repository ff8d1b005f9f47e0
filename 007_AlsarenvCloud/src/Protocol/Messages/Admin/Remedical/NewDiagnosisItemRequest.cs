/*
 * Request that creates a diagnosis item. It carries a name, a description sent under
 * ApplyDescription, and the creating admin's id.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewDiagnosisItem)]
    class NewDiagnosisItemRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }
        /// <summary>
        /// The CreateAdminId property maps to the AdminId tag.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string CreateAdminId { get; set; }

        public new static NewDiagnosisItemRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewDiagnosisItemRequest>(message);
        }
    }
}
