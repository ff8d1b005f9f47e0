/*
 * Asks for the diagnosis packages available to one terminal. Unlike LoadDiagnosisPackagesRequest,
 * it is not paged and derives directly from ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.LoadDiagnosisPackagesWithTerminalId)]
    class LoadDiagnosisPackagesWithTerminalIdRequest:ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.TerminalId)]
        public string TerminalId { get; set; }

        public static LoadDiagnosisPackagesWithTerminalIdRequest Convert(Message message)
        {
            return ConvertToMessage<LoadDiagnosisPackagesWithTerminalIdRequest>(message);
        }
    }
}
