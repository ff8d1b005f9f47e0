/*
 * Base state for modal report pages, pairing a template description, which the constructor leaves
 * unset, with a report view model built at construction.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels
{
    public abstract class ReportPageViewModelBase : ModalPageViewModel
    {
        public ReportTemplateInfo ReportTemplateInfo { get; set; }

        public ReportViewModel ReportViewModel { get; set; }

        protected ReportPageViewModelBase()
        {
            // Derived pages start with a non-null view model here, though the public setter can
            // later replace it.
            ReportViewModel = new ReportViewModel();
        }
    }
}
