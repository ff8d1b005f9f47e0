/*
 * Load states; the live video code sets Loading while retrying, Success once prepared and Fail
 * after errors.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public enum ActivatorStatus
    {
        Loading,
        Success,
        Fail,
        Closed
    }
}
