/*
 * Terminal info update result: success, failure, or changed by others.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum UpdateTerminalInfoStatus
    {
        Success = 0,

        Failed = 1,

        ChangedByOthers = 2
    }
}
