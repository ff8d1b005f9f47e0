/*
 * Existence check outcomes: Exist (0), NotExist, and RequestTimeOut as a separate third case.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public enum CheckResult
    {
        Exist,
        NotExist,
        RequestTimeOut,
    }
}
