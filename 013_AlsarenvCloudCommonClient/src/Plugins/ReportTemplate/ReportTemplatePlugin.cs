using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.ReportTemplate
{
    /// <summary>
    /// 报告模版插件类
    /// </summary>
    public class ReportTemplatePlugin : ClientPlugin
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportTemplatePlugin() : base(PluginType.ReportTemplate)
        {
        }
    }
}
