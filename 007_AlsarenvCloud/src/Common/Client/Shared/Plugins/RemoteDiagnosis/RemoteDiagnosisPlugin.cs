/*
 * Registers the remote diagnosis plugin under the RemoteDiagnosis plugin type and gives it a page
 * view model whose description is that type's name.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis
{
    class RemoteDiagnosisPlugin : ClientPlugin
    {
        public RemoteDiagnosisPlugin() :base(PluginType.RemoteDiagnosis)
        {
            ViewModel = new RemoteDiagnosisPageViewModel
            {
                Description = Type.ToString()
            };
        }
    }
}
