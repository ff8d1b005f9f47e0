/*
 * Result codes for device management calls, with the same members in the same order as the admin
 * TerminalStatus.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager
{
    /// <summary>
    /// 设备管理 返回状态
    /// </summary>
	public enum DeviceManagementStatus
    {
        Ok,
        DuplcatedName,
        Unknown,
        ExccedMaxLimit
    }
}
