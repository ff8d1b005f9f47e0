using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract of the view model TermsViewViewModel.
    /// </summary>
    public interface ITermsViewViewModel : IPageViewModel
    {
    }
}
