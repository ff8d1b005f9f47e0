namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// A scanned terminal code (VCloudTerminal://name): the terminal's name.
    /// </summary>
    public class ScanTerminalQrCodeArgs
    {
        public string TerminalName { get; }

        public ScanTerminalQrCodeArgs(string terminalName)
        {
            TerminalName = terminalName;
        }
    }
}
