/*
 * Declares a request that sets the diagnosis packages of one organization. It carries the
 * organization id and a list of package ids, and Convert builds it from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ModifyOrganizationPackages)]
    internal class ModifyOrganizationPackagesRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        /// <summary>
        /// DiagnosisPackageIds tags the list, and DiagnosisPackageId tags each string id inside it.
        /// </summary>
        [MessageListMember(AdminTagId.DiagnosisPackageIds, AdminTagId.DiagnosisPackageId)]
        public IReadOnlyList<string> PackageIds { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ModifyOrganizationPackagesRequest Convert(Message message)
        {
            return ConvertToMessage<ModifyOrganizationPackagesRequest>(message);
        }
    }
}
