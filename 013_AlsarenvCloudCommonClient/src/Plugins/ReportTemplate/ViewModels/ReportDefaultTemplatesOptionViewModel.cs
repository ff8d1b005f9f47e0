/*
 * Keeps ReportTemplateCollection in step with the template manager's collection events and exposes
 * the manager's default template as the selected item. Added templates are filtered by translated
 * name before they become view models, and removed ones are matched by Id. The subscription taken
 * in the constructor is released in DoDispose.
 */
using System.Collections.ObjectModel;
using System.Linq;

using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;

using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels
{
    /// <summary>
    /// 默认检查模板配置项视图模型
    /// </summary>
    public class ReportDefaultTemplatesOptionViewModel : EnumStringOptionViewModel
    {
        private readonly IReportTemplateManager _reportTemplateManager;
        private ReportTemplateViewModel _selectedTemplate;

        private IClientConfigurationManager _clientConfigureManager;

        /// <summary>
        /// 报告模板数据集合
        /// </summary>
        public ObservableCollection<ReportTemplateViewModel> ReportTemplateCollection { get; }

        /// <summary>
        /// 选择的模版
        /// </summary>
        public ReportTemplateViewModel SelectedTemplate
        {
            // The getter always re-reads the default from the manager and caches it in
            // _selectedTemplate, so the setter compares against the template found at the last
            // read. It returns null when the collection holds no template with the default's Id,
            // for example one filtered out below.
            get { return _selectedTemplate = GetDefaultTemplate(); }
            set
            {
                if (value != null && _selectedTemplate != value)
                {
                    _selectedTemplate = value;
                    // Setting a selection writes through to the manager's default template. A null
                    // value is ignored.
                    _reportTemplateManager.DefaultReportTemplate = _selectedTemplate.ReportTemplateDocument;
                    OnPropertyChanged(() => SelectedTemplate);
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="parameter"></param>
        public ReportDefaultTemplatesOptionViewModel(EnumStringParameter parameter) : base(parameter)
        {
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            ReportTemplateCollection = new ObservableCollection<ReportTemplateViewModel>();

            _reportTemplateManager.ReportTemplateCollectionChanged += OnReportTemplateCollectionChanged;
            _clientConfigureManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
        }

        private ReportTemplateViewModel GetDefaultTemplate()
        {
            return ReportTemplateCollection.FirstOrDefault(r => r.Id == _reportTemplateManager.DefaultReportTemplate.Id);
        }

        /// <summary>
        /// 处理报告模板集合发生改变的命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReportTemplateCollectionChanged(object sender, CollectionChangedArgs<ReportTemplateDocument> e)
        {
            // Both names are translated once per event and compared with each added template's
            // Name.
            string petName = TranslateHelper.Translate("Pet");
            string auxiliaryAdviceName = TranslateHelper.Translate("AuxiliaryAdvice");

            foreach (ReportTemplateDocument newTemplate in e.AddedItems)
            {
                ReportTemplateViewModel newTemplateVM = new ReportTemplateViewModel(newTemplate);
                // The template matching the translated "Pet" name is left out only in the
                // all-in-one version, and the one matching "AuxiliaryAdvice" is always left out. A
                // left-out template never enters the collection, so GetDefaultTemplate cannot find
                // it and it cannot be selected here.
                if (_clientConfigureManager.IsAllInOneVersion && newTemplate.Name == petName)
                {
                    continue;
                }

                if (newTemplate.Name == auxiliaryAdviceName)
                {
                    continue;
                }

                ReportTemplateCollection.Add(newTemplateVM);
            }

            foreach (var removedTemplate in e.RemovedItems)
            {
                // Removal matches by Id; an Id not in the collection, such as that of a filtered
                // template, is ignored.
                var foundTemplate = ReportTemplateCollection.FirstOrDefault(t => t.Id == removedTemplate.Id);
                if (foundTemplate != null)
                {
                    ReportTemplateCollection.Remove(foundTemplate);
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            _reportTemplateManager.ReportTemplateCollectionChanged -= OnReportTemplateCollectionChanged;
        }
    }
}
