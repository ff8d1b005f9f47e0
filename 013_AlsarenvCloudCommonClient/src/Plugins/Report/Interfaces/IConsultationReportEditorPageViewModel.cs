using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces
{
    /// <summary>
    /// Contract of the view model ConsultationReportEditorPageViewModel.
    /// </summary>
    public interface IConsultationReportEditorPageViewModel : IPageViewModel
    {
    }
}
