using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Outcome of registering a new terminal: the new terminal and organization ids and the cover token.
    /// </summary>
    public class AddTerminalResultInfo
    {
        public AssignResult Status { get; }
        public string TerminalId { get; }
        public string OrganizationId { get; }
        public string FileToken { get; }
        public AddTerminalResultInfo(AssignResult status, string terminalId, string organizationId, string fileToken)
        {
            Status = status;
            TerminalId = terminalId;
            OrganizationId = organizationId;
            FileToken = fileToken;
        }
    }
}
