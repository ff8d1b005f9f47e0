/*
 * Live refresh states, from None (0, the default) through start, fail, success, offline terminal,
 * timeouts, closure, waiting and RetryDye.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public enum RefreshStatus
    {
        None,
        StartLiving,
        Fail,
        Success,
        TerminalIsOffline,
        ClearRefresh,
        ImageTimeoutDuringLiving,
        TerminalRoomClosed,
        WaitingToLoad,
        RetryDye,
    }
}
