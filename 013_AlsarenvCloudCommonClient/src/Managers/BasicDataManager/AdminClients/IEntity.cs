using System;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 账户基类
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// 类目Id
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 类目创建的事件
        /// </summary>
        DateTime CreateTime { get; set; }
    }
}
