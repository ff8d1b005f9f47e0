/*
 * Wraps a ReportTemplateInfo as a list item for the template page. It copies IsCustom and Name
 * from the wrapped object at construction, so later changes to that object's name do not change
 * Name. Delete removes the stored template through the report template manager, and ToString
 * returns the translated name.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
    using Alsaren.vCloud.Common.Client.Shared.Managers;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;
    using Alsaren.IUS.Common.Utilities;

    public class ReportTemplateViewModel : ViewModel
    {
        private readonly IReportTemplateManager _reportTemplateManager;
        private ReportTemplateInfo _reportTemplateInfo;

        public bool IsCustom { get; set; }

        public string Name { get; private set; }

        public ReportTemplateInfo ReportTemplateInfo { get; set; }

        public ReportTemplateViewModel(ReportTemplateInfo reportTemplateInfo)
        {
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            ReportTemplateInfo = reportTemplateInfo;
            IsCustom = reportTemplateInfo.IsCustom;
            Name = reportTemplateInfo.Name;
        }

        public void Delete()
        {
            _reportTemplateManager.DeleteTemplate(ReportTemplateInfo);
        }

        public override string ToString()
        {
            return TranslateHelper.Translate(Name);
        }
    }
}
