using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces
{
    /// <summary>
    /// Contract of the view model NewPreviewReportPageViewModel.
    /// </summary>
    public interface INewPreviewReportPageViewModel : IPageViewModel
    {
    }
}
