/*
 * Declares a bool option over a BoolParameter that adds nothing to BoolOptionViewModel; all
 * behaviour comes from the base class.
 */
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class MICAutSetAensitivityOptionViewModel : BoolOptionViewModel
    {
        public MICAutSetAensitivityOptionViewModel(BoolParameter parameter) : base(parameter)
        {

        }
    }
}
