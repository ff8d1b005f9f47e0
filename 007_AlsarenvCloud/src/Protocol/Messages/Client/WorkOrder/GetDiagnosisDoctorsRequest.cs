using Alsaren.IUS.Common.Transfer;
#pragma warning disable 1591
namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    /// <summary>
    /// Asks for the diagnosis doctors linked to one terminal.
    /// </summary>
    [MessageClass(WorkOrderTagId.GetDiagnosisDoctors)]
    class GetDiagnosisDoctorsRequest : ClientRequestMessage
    {
        /// <summary>
        /// Selects which terminal's doctors come back.
        /// </summary>
        [MessageMember(WorkOrderTagId.TerminalId)]
        public string TerminalId { get; set; }

        public static GetDiagnosisDoctorsRequest Convert(Message message)
        {
            return ConvertToMessage<GetDiagnosisDoctorsRequest>(message);
        }
    }
}
