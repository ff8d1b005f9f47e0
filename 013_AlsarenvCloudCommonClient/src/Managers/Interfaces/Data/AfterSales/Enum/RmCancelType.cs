/*
 * Tells which side canceled a remote maintenance session, client or terminal.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum
{
    /// <summary>
    /// 远程维护取消方
    /// </summary>
    public enum RmCancelType
    {
        CanceledByClient,
        CanceledByTerminal
    }
}
