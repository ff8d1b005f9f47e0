using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 账户基类
    /// </summary>
    public interface IEntityInfo
    {
        /// <summary>
        /// 类目Id
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 类目名称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 类目描述
        /// </summary>
        string Description { get; set; }
    }
}
