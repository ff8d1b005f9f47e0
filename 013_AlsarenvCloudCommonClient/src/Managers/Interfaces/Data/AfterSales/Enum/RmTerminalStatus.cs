/*
 * Results of preparing a terminal for remote maintenance: Success, or a reason such as no
 * provider, a busy terminal or a version mismatch.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum
{
    /// <summary>
    /// 远程维护终端状态
    /// </summary>
    public enum RmTerminalStatus
    {
        NoTerminalsProvider,
        GetUserByRequestFailed,
        HaveNotReadyTerminal,
        UnknownError,
        TerminalBusy,
        Success,
        TerminalVersionNotMatch
    }
}
