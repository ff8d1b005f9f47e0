namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 账户基类
    /// </summary>
    public interface IAccountBase : IEntity
    {
        /// <summary>
        /// 获取或设置用户账户昵称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 获取或设置用户账户全名
        /// </summary>
        string FullName { get; set; }

        /// <summary>
        /// 获取或设置用户账户联系电话
        /// </summary>
        string Phone { get; set; }

        /// <summary>
        /// 获取或设置用户账户邮箱
        /// </summary>
        string Email { get; set; }
    }
}
