/*
 * Success is 0, so a default-initialised ChangePasswordResult reads as success.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 修改密码时的反馈结果
    /// </summary>
    public enum ChangePasswordResult
    {
        Success,
        Fail,
        WrongOriginalPassword,
        Unknown,
    }
}
