/*
 * Request that creates a diagnosis package with a name, a description, the creating admin's id and
 * the ids of the diagnosis items it groups.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewDiagnosisPackage)]
    class NewDiagnosisPackageRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }
        [MessageMember(AdminTagId.AdminId)]
        public string CreateAdminId { get; set; }

        /// <summary>
        /// Same DiagnosisItemIds and DiagnosisItemId tag pair as ModifyDiagnosisPackageRequest, so
        /// both requests carry item lists in one layout.
        /// </summary>
        [MessageListMember(AdminTagId.DiagnosisItemIds, AdminTagId.DiagnosisItemId)]
        public IReadOnlyList<string> ItemIds { get; set; }

        public new static NewDiagnosisPackageRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewDiagnosisPackageRequest>(message);
        }
    }
}
