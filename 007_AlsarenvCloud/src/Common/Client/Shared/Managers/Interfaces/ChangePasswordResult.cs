/*
 * Outcomes of a password change, including the case of a wrong current password.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public enum ChangePasswordResult
    {
        Success,
        Fail,
        WrongOriginalPassword,
        Unknown
    }
}
