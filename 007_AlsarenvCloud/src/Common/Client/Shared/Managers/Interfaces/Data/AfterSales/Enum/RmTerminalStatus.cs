/*
 * Outcomes of checking a terminal; Success is sixth in order, so its implicit value is 5.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum
{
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
