using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales
{
    /// <summary>
    /// 远程管理 插点
    /// </summary>
    internal class AfterSalesPlugin : ClientPlugin
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public AfterSalesPlugin() : base(PluginType.AfterSales)
        {
        }
    }
}
