/*
 * Page view model that adds nothing to BasePageViewModel and only fulfils IBlankPageViewModel.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class BlankPageViewModel : BasePageViewModel, IBlankPageViewModel
    {
    }
}
