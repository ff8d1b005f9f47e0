/*
 * Three values, Mobile=0, Email=1 and Phone=2; a default-initialised field reads as Mobile.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Account
{
    /// <summary>
    /// 当前用户账号信息注册栏类型
    /// </summary>
    public enum CurrentRegistCategory
    {
        Mobile,
        Email,
        Phone,
    }
}
