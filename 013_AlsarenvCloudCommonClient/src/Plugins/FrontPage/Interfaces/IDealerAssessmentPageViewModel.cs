using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces
{
    /// <summary>
    /// Contract of the view model DealerAssessmentPageViewModel.
    /// </summary>
    public interface IDealerAssessmentPageViewModel : IPageViewModel
    {
    }
}
