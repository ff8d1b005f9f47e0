/*
 * Drives the terms page. It lists the term templates from the diagnosis term manager, tracks the
 * selected one, and mirrors the manager's term and template change events into the nested
 * category, application, item and summary view models. Changing the selection saves pending edits
 * first, then points the manager at the new template and loads its terms. The default template is
 * kept in the "DiagnoseTermSource" user setting, which is updated by the set-default command, by
 * removal of a template and by the manager's default event. Handlers are attached in the
 * constructor and detached in DoDispose, and leaving the page after a server login flushes edits.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Term;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.DiagnosisTerm;
using Alsaren.vCloud.DiagnosisTerm.Args;
using Alsaren.vCloud.DiagnosisTerm.Data;
using System.Linq;


namespace Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels
{
    public class TermsViewViewModel : TermsViewModel, ITermsViewViewModel
    {
        private readonly IDiagnosisTermManager _termManager;
        private readonly IUIManager _uiManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly ISystemManager _systemManager;

        private TermTemplate _selectedTermTemplate;
        private readonly string _language;

        private string _defaultTemplateName;
        private IClientConfigurationManager _clientConfigureManager;
        public ObservableCollection<TermTemplate> TermTemplates { get; set; }

        /// <summary>
        /// Null is ignored. The order is fixed: the outgoing template's edits are saved through the
        /// manager before the field changes, then the manager's selection and the loaded terms
        /// follow the new value, and only then is the change announced.
        /// </summary>
        public TermTemplate SelectedTermTemplate
        {
            get { return _selectedTermTemplate; }
            set
            {
                if (value != null && _selectedTermTemplate != value)
                {
                    OnSelectedTemplateChanging();
                    _selectedTermTemplate = value;
                    OnSelectedTemplateChanged();
                    OnPropertyChanged("SelectedTermTemplate");
                }
            }
        }

        public string DefaultTemplateName
        {
            get { return _defaultTemplateName; }
            set
            {
                if (_defaultTemplateName != value)
                {
                    _defaultTemplateName = value;
                    OnPropertyChanged("DefaultTemplateName");
                }
            }
        }

        public ICommand RemoveCommand { get; }
        public ICommand SetDefaultCommand { get; }

        /// <summary>
        /// Templates are loaded before the event handlers are attached, so the initial list is
        /// built directly rather than through OnTermTemplateChanged. The top-page handler is
        /// attached only for server logins.
        /// </summary>
        public TermsViewViewModel()
        {
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _clientConfigureManager = AppManager.Instance.GetManager<IClientConfigurationManager>();

            _language = TranslateHelper.CurrentLanguage;
            RemoveCommand = new ButtonCommand(OnRemove);
            SetDefaultCommand = new ButtonCommand(OnSetDefault);

            TermTemplates = new ObservableCollection<TermTemplate>();
            InitializeTemplates();

            _termManager.TermChanged += OnTermChanged;
            _termManager.TermTemplatesChanged += OnTermTemplateChanged;
            _termManager.SetDefaultTermTemplate += OnSetDefaultTermTemplate;
            if (AppManager.Instance.GetManager<IPlatformManager>().LoginSource == LoginSource.Server)
            {
                _uiManager.TopPageChanged += OnTopPageChanged;
            }

            // The manager's default name is shown in translated form, the same form that
            // OnSetDefault and OnSetDefaultTermTemplate write.
            DefaultTemplateName = _termManager.DefaultTemplateName.Translate();
        }

        protected override void DoDispose()
        {
            // All manager and UI handlers are detached on dispose.
            _termManager.TermChanged -= OnTermChanged;
            _termManager.TermTemplatesChanged -= OnTermTemplateChanged;
            _termManager.SetDefaultTermTemplate -= OnSetDefaultTermTemplate;
            _uiManager.TopPageChanged -= OnTopPageChanged;

            base.DoDispose();
        }

        /// <summary>
        /// Saves only when the user leaves this page, meaning the previous top page was this view
        /// model's interface and the new one is something else. Moving between two other pages, or
        /// showing this page again, does nothing.
        /// </summary>
        private void OnTopPageChanged(object sender, TopPageChangedEvent e)
        {
            if (e.OriginalPage == typeof(ITermsViewViewModel) && e.TopPage != typeof(ITermsViewViewModel))
            {
                SaveChanged();
            }
        }

        /// <summary>
        /// Appends the manager's templates to TermTemplates without clearing it, so any rebuild
        /// must call Clear first, as OnTermTemplateChanged does. In all-in-one mode the template
        /// whose ToString equals the translated "PetAbdomen" text is left out, so the check depends
        /// on the current translation. The selection is written to the backing field and bypasses
        /// the setter, so no save, manager update or term load happens here.
        /// </summary>
        private void InitializeTemplates()
        {
            var templates = _termManager.Templates;
            var petAbdomen = "PetAbdomen".Translate();
            foreach (var term in templates)
            {
                if (_clientConfigureManager.IsAllInOneVersion && term.ToString() == petAbdomen)
                {
                    continue;
                }

                TermTemplates.Add(term);
            }
            _selectedTermTemplate = _termManager.SelectedTemplate;
        }

        public void ExportTemplate(string folderPath)
        {
            try
            {
                // The file is named after the selected template: a template shown as "Abdomen"
                // exports to "Abdomen.json" in folderPath, and with no selection the name is just
                // ".json".
                var fileName = $"{_selectedTermTemplate?.ToString() ?? ""}.json";
                var filePath = Path.Combine(folderPath,fileName);
                // An existing file is never overwritten; the user is told and nothing is exported.
                if (File.Exists(filePath))
                {
                    _uiManager.ShowMessageBox("Error", "ExistSameFileName");
                    return;
                }

                // A false return from the manager is reported as the template not being found.
                // Exceptions, such as one from an invalid folder path, are logged and shown as a
                // failure hint.
                if (!_termManager.ExportTemplate(filePath))
                {
                    _uiManager.ShowMessageBox("Error", "TermTemplateNotFound");
                    return;
                }
                _uiManager.ShowHintMessage(string.Format("TermExportSuccessful".Translate(), fileName));
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Export term template file failed:{e}");
                _uiManager.ShowHintMessage("TermExportFailed");
            }
        }

        /// <summary>
        /// The command parameter is the translated display name, so the template is found by
        /// comparing each Name's translation with it, and the first match wins if two translate
        /// alike. System-level templates are refused. After a Yes answer only the manager is asked
        /// to remove the template; the list is not changed here, and OnTermTemplateChanged handles
        /// a Removed template.
        /// </summary>
        private void OnRemove(object templateName)
        {
            var template = TermTemplates.FirstOrDefault(q => q.Name.Translate() == templateName.ToString());
            if (template == null)
            {
                return;
            }
            
            if (template.Level == TermElementLevel.System)
            {
                _uiManager.ShowMessageBox("Warning", "RemoveSystemTemplateFailed");
                return;
            }

            if (_uiManager.ShowMessageBox("Warning", "ConfirmToRemoveTemplate", MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                _termManager.RemoveTemplate(template);
            }
        }

        /// <summary>
        /// Stores the untranslated template name in "DiagnoseTermSource" and saves user settings,
        /// while DefaultTemplateName keeps the translated form for display. A template must be
        /// selected, because SelectedTermTemplate is dereferenced without a null check.
        /// </summary>
        private void OnSetDefault(object o)
        {
            var parameter = _systemManager.GetParameter<EnumStringParameter>("DiagnoseTermSource");
            parameter.Value = SelectedTermTemplate.Name;
            _systemManager.SaveUserSetting();
            DefaultTemplateName = SelectedTermTemplate.Name.Translate();
            _uiManager.ShowHintMessage("DefaultTemplateSetSuccessful");
        }

        /// <summary>
        /// Handles three kinds of event. Added is checked first, then Removed, and an event
        /// carrying neither triggers a full reload. Any exception is logged and its message shown
        /// as a hint instead of reaching the manager.
        /// </summary>
        private void OnTermTemplateChanged(object sender, TermTemplateChangedEventArgs eventArgs)
        {
            try
            {
                if (eventArgs.Added != null)
                {
                    //添加
                    var template = eventArgs.Added;
                    // The new template goes to the top of the list and becomes selected, which
                    // through the setter saves the previous template's edits and loads the new
                    // one's terms.
                    TermTemplates.Insert(0, template);
                    SelectedTermTemplate = template;
                }
                else if (eventArgs.Removed != null)
                {
                    //删除
                    var rTemplate = TermTemplates.FirstOrDefault(q => q.Name == eventArgs.Removed.Name);
                    if (rTemplate != null)
                    {
                        // Templates are matched by Name, not by reference, and the stored data for
                        // the removed template is deleted under that name first.
                        _localDataManager.Delete<TemplateStorageInfo>(rTemplate.Name);
                        // The replacement is the first remaining template with a different name.
                        // If there is none, nothing more happens: the removed template stays in
                        // the list, and no hint or setting change occurs.
                        var template = TermTemplates.FirstOrDefault(q => q.Name != eventArgs.Removed.Name);
                        if (template != null)
                        {
                            // The replacement becomes the selected template in both the manager
                            // and this view model before the removed entry leaves the list, and it
                            // is also saved as the new default.
                            _termManager.SelectedTemplate = template;
                            SelectedTermTemplate = template;
                            _uiManager.ShowHintMessage("TemplateRemoveSuccessful");
                            TermTemplates.Remove(rTemplate);
                            var parameter = _systemManager.GetParameter<EnumStringParameter>("DiagnoseTermSource");
                            parameter.Value = template.Name;
                            _systemManager.SaveUserSetting();
                            DefaultTemplateName = template.Name.Translate();
                        }
                    }
                }
                else
                {
                    // A bare event rebuilds the list from the manager. InitializeTemplates sets
                    // only the backing field, so no terms are reloaded for the selection.
                    TermTemplates.Clear();
                    InitializeTemplates();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"TermTemplate Changed error:{e}");
                _uiManager.ShowHintMessage(e.Message);
            }
        }

        private void OnSetDefaultTermTemplate(object sender, string name)
        {
            var parameter = _systemManager.GetParameter<EnumStringParameter>("DiagnoseTermSource");
            // The name passed with the event becomes the default, and the displayed name is
            // translated.
            parameter.Value = name;
            _systemManager.SaveUserSetting();
            DefaultTemplateName = name.Translate();
        }

        /// <summary>
        /// Runs before the field changes, so the save covers the template being left.
        /// </summary>
        private void OnSelectedTemplateChanging()
        {
            _termManager.SaveChanged();
        }

        /// <summary>
        /// Loads terms through the inherited LoadTerm using the template's Name, after the manager
        /// has been pointed at the same template.
        /// </summary>
        private void OnSelectedTemplateChanged()
        {
            if (_selectedTermTemplate == null)
            {
                return;
            }

            _termManager.SelectedTemplate = _selectedTermTemplate;
            LoadTerm(_selectedTermTemplate.Name);
        }

        /// <summary>
        /// Mirrors one added term, one removed term, or both into the view models under
        /// TermTemplate, matching categories, applications and items by name. Additions are applied
        /// before removals. Added entries are inserted at index 0 so they appear first.
        /// </summary>
        private void OnTermChanged(object sender, TermChangedEventArgs e)
        {
            #region Add

            if (e.AddedTerm != null)
            {
                switch (e.AddedTerm.TermType)
                {
                    case TermType.Category:
                        if (e.AddedTerm is TermCategory categoryInfo)
                        {
                            var cate = new TermCategoryViewModel(categoryInfo, TermTemplate);
                            // A category is inserted only if no existing category has the same
                            // name; the view model is created either way.
                            if (TermTemplate.Categories.All(q => q.CategoryName != categoryInfo.Name))
                            {
                                TermTemplate.Categories.Insert(0, cate);
                            }
                        }

                        break;

                    case TermType.Application:
                        if (e.AddedTerm is TermApplication application)
                        {
                            // An application goes under the category named by its ParentName, and
                            // if no category matches, the addition is dropped without notice.
                            var cate = TermTemplate.Categories.FirstOrDefault(q => q.CategoryName == application.ParentName);
                            if (cate != null)
                            {
                                var app = new TermApplicationViewModel(application, cate);
                                cate.Applications.Insert(0, app);
                            }
                        }

                        break;

                    case TermType.Item:
                        if (e.AddedTerm is TermItem item)
                        {
                            TermCategoryViewModel cate = null;
                            // An item without RootName is placed through the first category
                            // holding an application named ParentName; with a RootName the
                            // category is chosen by name. For example, an item with ParentName
                            // "Liver" and no RootName goes to the first category that has a
                            // "Liver" application, even if another category also has one.
                            if (string.IsNullOrEmpty(item.RootName))
                            {
                                cate = TermTemplate.Categories.FirstOrDefault(m => m.Applications.Any(q => q.ApplicationName == item.ParentName));
                            }
                            else
                            {
                                cate = TermTemplate.Categories.FirstOrDefault(m => m.CategoryName == item.RootName);
                            }

                            var app = cate?.Applications.FirstOrDefault(q => q.ApplicationName == item.ParentName);
                            if (app != null)
                            {
                                var itemVm = new TermItemViewModel(item, app);
                                app.ShowItems.Insert(0, itemVm);
                            }
                        }

                        break;
                }
            }

            #endregion

            #region Remove

            if (e.RemovedTerm != null)
            {
                switch (e.RemovedTerm.TermType)
                {
                    case TermType.Category:
                        if (e.RemovedTerm is TermCategory categoryInfo)
                        {
                            // If no category matched, Remove receives null, returns false and
                            // changes nothing. The first remaining category then becomes selected,
                            // or null if the list is now empty.
                            var cate = TermTemplate.Categories.FirstOrDefault(q => q.CategoryName == categoryInfo.Name);
                            TermTemplate.Categories.Remove(cate);
                            TermTemplate.SelectedCategory = TermTemplate.Categories.FirstOrDefault();
                        }

                        break;

                    case TermType.Application:
                        if (e.RemovedTerm is TermApplication application)
                        {
                            var cate = TermTemplate.Categories.FirstOrDefault(q => q.CategoryName == application.ParentName);
                            if (cate != null)
                            {
                                // After removal the first remaining application is selected, or
                                // none if the category is now empty.
                                var app = cate.Applications.FirstOrDefault(q => q.ApplicationName == application.Name);
                                cate.Applications.Remove(app);
                                cate.SelectedApplication = cate.Applications.FirstOrDefault();
                            }
                        }

                        break;

                    case TermType.Item:
                        if (e.RemovedTerm is TermItem item)
                        {
                            TermCategoryViewModel cate = null;
                            if (string.IsNullOrEmpty(item.RootName))
                            {
                                cate = TermTemplate.Categories.FirstOrDefault(m => m.Applications.Any(q => q.ApplicationName == item.ParentName));
                            }
                            else
                            {
                                cate = TermTemplate.Categories.FirstOrDefault(m => m.CategoryName == item.RootName);
                            }

                            var app = cate?.Applications.FirstOrDefault(q => q.ApplicationName == item.ParentName);
                            if (app != null)
                            {
                                // The item is found by Description and its summary card separately
                                // by Summary. The card is removed from both ShowItemSummaries and
                                // TermItemSummaries so the two lists stay in step.
                                var itemViewmodel = app.ShowItems.FirstOrDefault(q => q.ItemDescription == item.Description);
                                app.ShowItems.Remove(itemViewmodel);
                                var summaryVm = app.ShowItemSummaries.FirstOrDefault(q => q.Summary == item.Summary);
                                app.ShowItemSummaries.Remove(summaryVm);
                                app.TermItemSummaries.Remove(summaryVm);
                                app.SelectedItem = app.ShowItems.FirstOrDefault();
                            }
                        }

                        break;

                    case TermType.UnDefinedSummary:
                        if (e.RemovedTerm is TermElement summary)
                        {
                            // The category is found only through an application named ParentName,
                            // since RootName is not consulted here, and the card is matched by its
                            // text against the term's Name.
                            var cate = TermTemplate.Categories.FirstOrDefault(m => m.Applications.Any(q => q.ApplicationName == summary.ParentName));
                            var app = cate?.Applications.FirstOrDefault(q => q.ApplicationName == summary.ParentName);
                            if (app != null)
                            {
                                var card = app.UnDefinedSummaries.FirstOrDefault(q => q.UndefinedSummary == summary.Name);
                                app.UnDefinedSummaries.Remove(card);
                            }
                        }

                        break;
                }
            }

            #endregion
        }

        /// <summary>
        /// Saves through the manager, then resets the manager's IsEditing to false and CanSave to
        /// true.
        /// </summary>
        private void SaveChanged()
        {
            _termManager.SaveChanged();
            _termManager.IsEditing = false;
            _termManager.CanSave = true;
        }
    }
}
