/*
 * Result of an existence check, with a separate case for a request timeout.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public enum CheckResult
    {
        Exist = 0,
        NotExist,
        RequestTimeOut
    }
}
