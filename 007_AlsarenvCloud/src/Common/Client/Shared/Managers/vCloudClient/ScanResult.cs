/*
 * Possible scan outcomes, with Unknow as the default zero value.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    public enum ScanResult
    {
        Unknow,
        Success,
        WrongRoleType
    }
}
