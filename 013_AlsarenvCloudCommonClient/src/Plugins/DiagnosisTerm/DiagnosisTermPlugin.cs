/*
 * Registers a client plugin of the DiagnosisTerm type whose view model is a new TermsViewViewModel
 * created on construction.
 */
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm
{
    public class DiagnosisTermPlugin : ClientPlugin
    {
        public DiagnosisTermPlugin() : base(PluginType.DiagnosisTerm)
        {
            ViewModel = new ViewModels.TermsViewViewModel();
        }
    }
}
