/*
 * Registers a client plugin of type PluginType.RemoteDiagnosis and gives it a
 * RemoteDiagnosisPageViewModel whose Description is the plugin type's name as text.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis
{
    public class RemoteDiagnosisPlugin : ClientPlugin
    {
        public RemoteDiagnosisPlugin() : base(PluginType.RemoteDiagnosis)
        {
            this.ViewModel = new RemoteDiagnosisPageViewModel
            {
                Description = this.Type.ToString()
            };
        }
    }
}
