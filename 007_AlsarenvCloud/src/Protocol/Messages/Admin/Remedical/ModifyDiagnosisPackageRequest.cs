/*
 * Request that updates a diagnosis package by Id, sending its name, its description and the ids of
 * its diagnosis items. The item ids go in a DiagnosisItemIds list whose entries carry the
 * DiagnosisItemId tag.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.ModifyDiagnosisPackage)]
    class ModifyDiagnosisPackageRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        /// <summary>
        /// Uses the Description tag, whereas NewDiagnosisPackageRequest sends its description under
        /// ApplyDescription.
        /// </summary>
        [MessageMember(AdminTagId.Description)]
        public string Description { get; set; }

        [MessageListMember(AdminTagId.DiagnosisItemIds, AdminTagId.DiagnosisItemId)]
        public IReadOnlyList<string> ItemIds { get; set; }

        public new static ModifyDiagnosisPackageRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyDiagnosisPackageRequest>(message);
        }
    }
}
