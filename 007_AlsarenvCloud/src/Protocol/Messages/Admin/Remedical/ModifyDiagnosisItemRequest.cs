/*
 * Request that changes the name and description of a diagnosis item chosen by Id; Convert builds
 * it from a generic Message via ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.ModifyDiagnosisItem)]
    class ModifyDiagnosisItemRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        /// <summary>
        /// Description is sent under the ApplyDescription tag, not the Description tag that
        /// ModifyDiagnosisPackageRequest uses.
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        public new static ModifyDiagnosisItemRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyDiagnosisItemRequest>(message);
        }
    }
}
