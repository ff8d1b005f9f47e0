namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// 功能模块
    /// </summary>
    public interface IFeature :IEntity
    {
        /// <summary>
        /// 获取或设置功能模块的名称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 获取或设置功能模块的描述
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// 获取或设置功能模块的属性（是否默认）
        /// </summary>
        bool IsDefault { get; set; }
    }
}
