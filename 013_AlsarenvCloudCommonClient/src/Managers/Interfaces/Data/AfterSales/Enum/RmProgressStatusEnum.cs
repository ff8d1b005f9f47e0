/*
 * Progress states of a remote maintenance session: running, finished, canceled or failed.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum
{
    /// <summary>
    /// 远程维护进度状态
    /// </summary>
    public enum RmProgressStatusEnum
    {
        Progressing,
        Finished,
        Canceled,
        Failed
    }
}
