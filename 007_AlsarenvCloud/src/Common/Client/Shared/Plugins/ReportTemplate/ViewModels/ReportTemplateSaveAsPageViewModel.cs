/*
 * Backs the Save As dialog. The user names the edited template, and Submit marks it custom and
 * saves it through the report template manager before the base submit handling runs.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
    using Alsaren.vCloud.Common.Client.Shared.Managers;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;
    using Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.Interfaces;

    public class ReportTemplateSaveAsPageViewModel : ModalPageViewModel, IReportTemplateSaveAsPageViewModel
    {
        private readonly ReportTemplateInfo _reportTemplateInfo;
        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name != value)
                {
                    _name = value;
                    this.OnPropertyChanged(() => Name);
                    // Refreshes Submit, which stays disabled while Name is null or empty.
                    SubmitCommand.OnCanExecuteChanged();

                    // Writes straight into the template object shared with the editing page, so a
                    // typed name stays on it even if the dialog is cancelled.
                    _reportTemplateInfo.Name = _name;
                }
            }
        }

        public ReportTemplateSaveAsPageViewModel(ReportTemplateInfo reportTemplateInfo)
        {
            _reportTemplateInfo = reportTemplateInfo;
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand, "OK", o => !string.IsNullOrEmpty(Name));
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            // Marks the template custom so Commit on the editing page can later overwrite it.
            _reportTemplateInfo.IsCustom = true;

            IReportTemplateManager reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            reportTemplateManager.SaveReportTemplate(_reportTemplateInfo);

            base.OnExecuteSubmitCommand(o);
        }
    }
}
