/*
 * Device management result codes: Ok, DuplcatedName, Unknown and ExccedMaxLimit, numbered 0 to 3.
 */
namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager
{
    public enum DeviceManagementStatus
    {
        Ok,
        DuplcatedName,
        Unknown,
        ExccedMaxLimit,
    }
}
