using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces
{
    /// <summary>
    /// Contract of the view model ConsultationPreviewReportPageViewModel.
    /// </summary>
    public interface IConsultationPreviewReportPageViewModel : IPageViewModel
    {
    }
}
