/*
 * Outcomes of updating terminal info: success, failure, or changed by someone else.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 更新终端信息结果
    /// </summary>
    public enum UpdateTerminalInfoStatus
    {
        Success,
        Failed,
        ChangedByOthers
    }
}
