/*
 * Lets the user pick a report template from all templates the template manager returns, and mark
 * the picked one as the default. The constructor loads the template list first, then preselects
 * the report's saved template by name, then builds the set-default command. Every accepted
 * selection change recomputes HasUserDefinedGestationalAge from the new template's patient-info
 * section before raising the change notification.
 */
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Data.Models.Setting;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ReportTemplateSectionViewModel: ViewModel
    {
        private readonly IReportTemplateManager _reportTemplateManager;
        private readonly IUIManager _uiManager;

        public IEnumerable<ReportTemplateInfo> Templates { get; private set; }

        private ReportTemplateInfo _selectedTemplate;

        public ReportTemplateInfo SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }

            set
            {
                // Null and unchanged values are ignored, so once a template is selected it cannot
                // be cleared back to null through this setter.
                if (_selectedTemplate != value && value != null)
                {
                    _selectedTemplate = value;
                    // The flag is recomputed before notifying, so listeners of SelectedTemplate
                    // read a flag that matches the new template.
                    UpdateHasUserDefinedGestationalAge();
                    OnPropertyChanged(() => SelectedTemplate);
                }
            }
        }

        public bool HasUserDefinedGestationalAge { get; private set; }

        public ButtonCommand SetDefaultTemplateCommand { get; private set; }

        public ReportTemplateSectionViewModel(ReportData reportData)
        {
            Description = "ReportTemplate";
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            Templates = _reportTemplateManager.GetAllTemplates();
            // Templates must be loaded before this line. An empty saved name picks the first
            // template. A name with no match yields null, which the setter ignores, so
            // SelectedTemplate stays null.
            SelectedTemplate = string.IsNullOrEmpty(reportData.ReportInfo.Template) ?
                Templates.FirstOrDefault() : Templates.FirstOrDefault(t => t.Name == reportData.ReportInfo.Template);
            SetDefaultTemplateCommand = new ButtonCommand(SetDefaultReportTemplate, "SetDefault", null);
            OnPropertyChanged(() => SetDefaultTemplateCommand);
        }

        private void SetDefaultReportTemplate(object obj)
        {
            // The hint shows failure when no template is selected; otherwise it shows whether the
            // manager reported success when storing the selected template's name as the default.
            _uiManager.ShowHintMessage(SelectedTemplate != null && _reportTemplateManager.SetDefaultReportTemplate(SelectedTemplate.Name) ? 
                "DefaultTemplateSetSuccessful" : "DefaultTemplateSetFailed");
        }

        private void UpdateHasUserDefinedGestationalAge()
        {
            var patientInfoSection =
                _selectedTemplate.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.PatientInfo) as PatientInfoSection;

            // Without a patient-info section, the flag keeps whatever value it already had.
            if (patientInfoSection != null)
            {
                // The flag is true only when an entry named "GestationalWeeksWithoutColon" has
                // PatientInfoType.UserDefined.
                HasUserDefinedGestationalAge = patientInfoSection.PatientInfos
                    .Any(p => p.Name == "GestationalWeeksWithoutColon" && p.PatientInfoType == PatientInfoType.UserDefined);
            }
        }
    }
}
