/*
 * Wraps a report template document for selection; a null document stands for the user-defined
 * entry, which gets an empty Id, a translated "UserDefined" name and IsCustom left false.
 */
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class ReportTemplateViewModel : ViewModel
    {
        public string Id => ReportTemplateDocument == null ? string.Empty : ReportTemplateDocument.Id;

        public bool IsCustom { get; set; }

        public string Name { get; }
        
        public ReportTemplateDocument ReportTemplateDocument { get; set; }

        public ReportTemplateViewModel(ReportTemplateDocument reportTemplateDocument)
        {
            if (reportTemplateDocument != null)
            {
                IsCustom = reportTemplateDocument.IsCustom;
            }

            ReportTemplateDocument = reportTemplateDocument;
            // Name is fixed here, so assigning ReportTemplateDocument later changes Id but not
            // Name or Description.
            Name = reportTemplateDocument == null ? TranslateHelper.Translate("UserDefined") : reportTemplateDocument.Name;
            Description = Name;
        }
    }
}
