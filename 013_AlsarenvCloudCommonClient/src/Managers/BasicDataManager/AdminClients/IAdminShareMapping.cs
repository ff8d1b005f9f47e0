namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 管理员共享关系
    /// </summary>
    public interface IAdminShareMapping : IEntity
    {
        /// <summary>
        /// 共享方管理员
        /// </summary>
        IAccountInfo ShareAdmin { get; set; }

        /// <summary>
        /// 接收方管理员
        /// </summary>
        IAccountInfo ReceiveAdmin { get; set; }

        /// <summary>
        /// Free text describing the share relation between the two administrators.
        /// </summary>
        string Description { get; set; }
    }
}
