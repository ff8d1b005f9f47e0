using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.Interfaces
{
    /// <summary>
    /// Contract of the view model TermsViewModel.
    /// </summary>
    public interface ITermCarouselPageViewModel : IPageViewModel
    {
    }
}
