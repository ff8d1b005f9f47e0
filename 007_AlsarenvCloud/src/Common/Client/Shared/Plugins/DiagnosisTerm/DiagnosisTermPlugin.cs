/*
 * Registers a client plugin of the DiagnosisTerm plugin type, with a new TermsViewViewModel as its
 * view model.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.ViewModels;
using Alsaren.vCloud.Diagnosis;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm
{
    class DiagnosisTermPlugin : ClientPlugin
    {
        public DiagnosisTermPlugin() : base(PluginType.DiagnosisTerm)
        {
            ViewModel = new TermsViewViewModel();
        }
    }

}
