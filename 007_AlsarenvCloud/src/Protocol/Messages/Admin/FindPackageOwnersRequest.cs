/*
 * Request for the owners of a diagnosis package. PackageId is bound to the DiagnosisPackageId tag,
 * and Convert gets this type from a received Message through ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindDiagnosisPackageOwnersRequest)]
    class FindPackageOwnersRequest: ClientRequestMessage
    {
        [MessageMember(AdminTagId.DiagnosisPackageId)]
        public string PackageId { get; set; }

        public static FindPackageOwnersRequest Convert(Message message)
        {
            return ConvertToMessage<FindPackageOwnersRequest>(message);
        }
    }
}
