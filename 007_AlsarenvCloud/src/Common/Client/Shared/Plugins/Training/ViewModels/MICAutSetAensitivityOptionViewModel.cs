/*
 * A boolean option view model that adds nothing to BoolOptionViewModel; its constructor only
 * passes the parameter to the base class.
 */
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class MICAutSetAensitivityOptionViewModel : BoolOptionViewModel
    {
        public MICAutSetAensitivityOptionViewModel(BoolParameter parameter) : base(parameter)
        {

        }
        
    }
}
