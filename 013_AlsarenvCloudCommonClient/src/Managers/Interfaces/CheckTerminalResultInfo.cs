using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Whether a terminal name is registered, with the terminal and its organization when it is.
    /// </summary>
    public class CheckTerminalResultInfo
    {
        public CheckResult Status { get; }
        public TerminalInfo Terminal { get; }
        public OrganizationInfo Organization { get; }
        public CheckTerminalResultInfo(CheckResult status, TerminalInfo terminal = null, OrganizationInfo organization = null)
        {
            Status = status;
            Terminal = terminal;
            Organization = organization;
        }
    }
}
