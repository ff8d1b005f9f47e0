/*
 * Wraps a report template document for selection lists, with a null document standing for a
 * user-defined template.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class ReportTemplateViewModel : Alsaren.IUS.Common.Client.ViewModels.ViewModel
    {
        /// <summary>
        /// Empty when there is no document.
        /// </summary>
        public string Id => ReportTemplateDocument != null ? ReportTemplateDocument.Id : string.Empty;

        public bool IsCustom { get; set; }
        public ReportTemplateDocument ReportTemplateDocument { get; set; }
        public string Name { get; }

        public ReportTemplateViewModel(ReportTemplateDocument reportTemplateDocument)
        {
            if (reportTemplateDocument != null)
            {
                IsCustom = reportTemplateDocument.IsCustom;
            }

            ReportTemplateDocument = reportTemplateDocument;
            // A null document gets the translated "UserDefined" name and leaves IsCustom false;
            // Description repeats the name.
            Name = reportTemplateDocument == null ? TranslateHelper.Translate("UserDefined") : reportTemplateDocument.Name;
            Description = Name;
        }
    }
}
