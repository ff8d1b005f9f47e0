namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 用户账户信息
    /// </summary>
    public interface IAccountInfo
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 账户名
        /// </summary>
        string Name { get; set; }
    }
}
