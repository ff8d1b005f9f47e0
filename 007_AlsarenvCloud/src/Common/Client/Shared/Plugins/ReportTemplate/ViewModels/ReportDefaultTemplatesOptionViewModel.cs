/*
 * Settings option that lets the user pick the default report template. ReportTemplateCollection
 * starts empty and follows the adds and removes that the report template manager reports through
 * ReportTemplateCollectionChanged, with removals matched by Id. Reading SelectedTemplate looks up
 * the manager's current default in that collection, and choosing a template writes its document
 * back as the manager's default.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.SettingPage.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    public class ReportDefaultTemplatesOptionViewModel : EnumStringOptionViewModel
    {
        private readonly IReportTemplateManager _reportTemplateManager;
        private ReportTemplateViewModel _selectedTemplate;
        public ObservableCollection<ReportTemplateViewModel> ReportTemplateCollection { get; }

        public ReportTemplateViewModel SelectedTemplate
        {
            // Every read recomputes the selection from the Id of the manager's
            // DefaultReportTemplate and stores it, returning null when no listed template has that
            // Id.
            get => _selectedTemplate = GetDefaultTemplate();
            set
            {
                // The comparison is against the value stored by the last read, so choosing the
                // template the getter last returned does nothing.
                if (value != null && _selectedTemplate != value)
                {
                    _selectedTemplate = value;
                    // ReportTemplateDocument is read from the value; a null value is ignored.
                    _reportTemplateManager.DefaultReportTemplate = _selectedTemplate.ReportTemplateDocument;
                    OnPropertyChanged(() => SelectedTemplate);
                }
            }
        }

        public ReportDefaultTemplatesOptionViewModel(EnumStringParameter parameter) : base(parameter)
        {
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            ReportTemplateCollection = new ObservableCollection<ReportTemplateViewModel>();
            _reportTemplateManager.ReportTemplateCollectionChanged += OnReportTemplateCollectionChanged;
        }

        private ReportTemplateViewModel GetDefaultTemplate()
        {
            return ReportTemplateCollection.FirstOrDefault(r => r.Id == _reportTemplateManager.DefaultReportTemplate.Id);
        }

        private void OnReportTemplateCollectionChanged(object sender, CollectionChangedArgs<ReportTemplateDocument> e)
        {
            foreach (var item in e.AddedItems)
            {
                var reportTemplateVm = new ReportTemplateViewModel(item);
                ReportTemplateCollection.Add(reportTemplateVm); 
            }

            foreach (var removedTemplate in e.RemovedItems)
            {
                var removedItem = ReportTemplateCollection.FirstOrDefault(t => t.Id == removedTemplate.Id);
                if (removedItem != null)
                {
                    ReportTemplateCollection.Remove(removedItem);
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaches the handler attached in the constructor, so the manager's event no longer
            // references this view model.
            _reportTemplateManager.ReportTemplateCollectionChanged -= OnReportTemplateCollectionChanged;
        }
    }
}
