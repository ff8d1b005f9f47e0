/*
 * Registers a client plugin of type AIDiagnosis and adds nothing beyond the base class.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AIDiagnosis
{
    internal class AIDiagnosisPlugin: ClientPlugin
    {
        public AIDiagnosisPlugin() : base(PluginType.AIDiagnosis)
        {
        }
    }
}
