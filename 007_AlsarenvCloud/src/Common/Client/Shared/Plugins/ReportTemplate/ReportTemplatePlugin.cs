/*
 * Declares the report template client plugin, passing PluginType.ReportTemplate to ClientPlugin
 * and adding no behavior of its own.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate
{
    internal class ReportTemplatePlugin : ClientPlugin
    {
        public ReportTemplatePlugin()
            : base(PluginType.ReportTemplate)
        {
        }
    }
}
