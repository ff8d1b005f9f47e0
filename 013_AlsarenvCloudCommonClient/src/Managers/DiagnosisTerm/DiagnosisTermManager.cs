/*
 * Keeps the diagnosis term templates of a client: which templates exist, which one is selected,
 * and the category, application and item tree inside it. The constructor can copy embedded term
 * JSON files to disk and loads sign values, but the template list stays empty until
 * InilizationTemplate runs. That method builds the list from configuration and stored user
 * templates and then picks the selected one. Load fills a template from three layers: the system
 * JSON file, the stored user edits, and a legacy XML file that is read once and deleted. Edits go
 * to the selected template, SaveChanged writes them back, and several events report edits,
 * selection and keyboard input to listeners.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Setting.ConfigModel;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.DiagnosisTerm.Args;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Term;
using Alsaren.vCloud.DiagnosisTerm.Args;
using Alsaren.vCloud.DiagnosisTerm.Data;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.DiagnosisTerm;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.DiagnosisTerm
{
    /// <summary>
    /// Most state lives in the selected template. The manager adds the template list, the pending
    /// term selection, and flags that it stores but never reads itself.
    /// </summary>
    public class DiagnosisTermManager : IDiagnosisTermManager, IClientManager, IDisposable, ICacheManager
    {
        /// <summary>
        /// Always either "Chinese" or "English". It picks the system JSON file, the key of the
        /// stored user edits, and the legacy XML file name, so edits saved under one language are
        /// not seen under the other.
        /// </summary>
        private readonly string _language;
        /// <summary>
        /// Kept in insertion order: AddTemplate puts new templates at index 0, and
        /// InilizationTemplate falls back to the first entry of this list, not of the sorted
        /// Templates view.
        /// </summary>
        private readonly IList<TermTemplate> _templates;
        /// <summary>
        /// Holds distinct summary strings, not items. Filled by AddSelectedTermItem and emptied
        /// after FinishSelectedTermItem publishes it.
        /// </summary>
        private readonly IList<string> _selectedSummarys;
        /// <summary>
        /// Holds distinct description strings. It is kept apart from the summary list, so the two
        /// lists can have different lengths.
        /// </summary>
        private readonly IList<string> _selectedDescriptions;
        /// <summary>
        /// Set directly by InilizationTemplate, because the SelectedTemplate setter ignores every
        /// assignment while this is still null.
        /// </summary>
        private TermTemplate _selectedTemplate;
        private bool _canSave = true;
        private string _defaultTemplateName;
        private string _summary;
        private string _keyword;
        private bool _description;
        /// <summary>
        /// Called with a template name and the language. It returns the path of a JSON file, which
        /// Load checks with File.Exists.
        /// </summary>
        private readonly Func<string, string, string> _getSystemTermFolderAction;
        private bool _isEditing;
        private readonly ISystemManager _systemManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IPlatformManager _platformManager;

        public event EventHandler SelectedTemplateChanged;
        public event EventHandler<TermItemChangedEventArgs> TermItemChanged;
        public event EventHandler<TermChangedEventArgs> TermChanged;
        public event EventHandler<TermKeyWordChangedEventArgs> TermKeyWordChanged;
        public event EventHandler<TermKeyBoardArgs> TermKeyBoardClick;
        public event EventHandler<TermTemplateChangedEventArgs> TermTemplatesChanged;
        public event EventHandler<string> SetDefaultTermTemplate;
        public event EventHandler<TermSelectedArgs> SelectTermCompleted;
        public event EventHandler SelectTermItemsCleared;

        /// <summary>
        /// Embedded term files are copied to disk only for the Usound and Android (phone) login sources. Signs load
        /// whenever a sign folder path is given.
        /// </summary>
        public DiagnosisTermManager(Func<string, string, string> getSystemTermFolderAction, string signFilePath = "")
        {
            _templates = new List<TermTemplate>();
            _selectedDescriptions = new List<string>();
            _selectedSummarys = new List<string>();
            _getSystemTermFolderAction = getSystemTermFolderAction;
            // Any language other than Chinese falls back to English for all term files and storage
            // keys.
            _language = TranslateHelper.CurrentLanguage == "Chinese" ? "Chinese" : "English";
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            SignValues = new List<string>();
            // Only these two login sources get embedded term files written to disk. Other sources
            // must already have the files that the folder delegate points to.
            if (_platformManager.LoginSource == LoginSource.Usound || _platformManager.LoginSource == LoginSource.Android)
            {
                InitializeTerms();
            }
            // Runs after the SignValues list is created, because InitializeSigns adds to it
            // through a cast to IList.
            InitializeSigns(signFilePath);
        }

        /// <summary>
        /// Selection can only move from one template to another. The first selection is made by
        /// InilizationTemplate writing the field.
        /// </summary>
        public TermTemplate SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                // A repeated assignment of the same instance changes nothing, so it neither
                // reloads nor updates the default name.
                if (_selectedTemplate != null && _selectedTemplate != value)
                {
                    _selectedTemplate = value;
                    // The return value is dropped. Load fills the matching entry of the list,
                    // which is normally the instance just assigned when it came from Templates.
                    Load(_selectedTemplate.Name);
                    // Only takes effect once InilizationTemplate has given _defaultTemplateName a
                    // non-null value.
                    DefaultTemplateName = _selectedTemplate.Name;
                }
            }
        }

        public IEnumerable<TermTemplate> Templates
        {
            // OrderByDescending is a stable sort, so templates of the same level keep their
            // insertion order.
            get { return _templates.OrderByDescending(q => q.Level); }
        }

        /// <summary>
        /// Every assignment raises TermItemChanged, even when the value is unchanged. KeyWord, by
        /// contrast, raises its event only on a change.
        /// </summary>
        public string Summary
        {
            get { return _summary; }
            set
            {
                _summary = value;
                OnTermItemChanged(value);
            }
        }

        public string KeyWord
        {
            get { return _keyword; }
            set
            {
                if (_keyword != value)
                {
                    _keyword = value;
                    OnKeyWordChanged(value);
                }
            }
        }

        public string DefaultTemplateName
        {
            get { return _defaultTemplateName; }
            set
            {
                // While the field is null, assignments are dropped. Only InilizationTemplate can
                // give it its first value.
                if (_defaultTemplateName != null && _defaultTemplateName != value)
                    _defaultTemplateName = value;
            }
        }

        /// <summary>
        /// IsEditing, CanSave and IsDescription only store a flag for callers. No code here reads
        /// them and none of them raises an event.
        /// </summary>
        public bool IsEditing
        {
            get { return _isEditing; }
            set
            {
                if (_isEditing != value)
                {
                    _isEditing = value;
                }
            }
        }

        public bool CanSave
        {
            get { return _canSave; }
            set
            {
                if (_canSave != value)
                {
                    _canSave = value;
                }
            }
        }

        public bool IsDescription
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                }
            }
        }

        /// <summary>
        /// Writes one Chinese.json and one English.json per configured source name under
        /// VCloudFolder/DiagnosticTerms/US/&lt;name&gt;. Existing files are overwritten on every
        /// construction.
        /// </summary>
        private void InitializeTerms()
        {
            var sm = AppManager.Instance.GetManager<ISystemManager>();
            var plm = AppManager.Instance.GetManager<IPlatformManager>();

            var dts = sm.GetParameter<EnumStringParameter>("DiagnoseTermSource");
            // Resources are looked up in the assembly that defines the platform manager's concrete
            // type, with that assembly's name as the prefix.
            var customaAssembly = plm.GetType().Assembly;
            var assemblyName = customaAssembly.GetName().Name;
            if (dts?.Source != null)
            {
                foreach (var termName in dts.Source)
                {
                    // Example: for an assembly named A and a source named Heart, the resource is
                    // "A.Resource.DiagnosticTerms.US.Heart.Chinese.json", copied to
                    // "<VCloudFolder>/DiagnosticTerms/US/Heart/Chinese.json".
                    var chineseSource = assemblyName + ".Resource.DiagnosticTerms.US." + termName + ".Chinese.json";
                    var englishSource = assemblyName + ".Resource.DiagnosticTerms.US." + termName + ".English.json";

                    var terTemplateFolder = Path.Combine(plm.VCloudFolder, "DiagnosticTerms", "US") + "/" + termName;
                    if (!Directory.Exists(terTemplateFolder))
                    {
                        Directory.CreateDirectory(terTemplateFolder);
                    }

                    var chineseTargetFile = terTemplateFolder + "/Chinese.json";
                    var englishTargetFile = terTemplateFolder + "/English.json";

                    using (var originalStream = customaAssembly.GetManifestResourceStream(chineseSource))
                    {
                        // File.Create truncates or creates the target first. If no resource with
                        // that name exists, the stream is null and an empty file is left behind.
                        using (var newStream = File.Create(chineseTargetFile))
                        {
                            originalStream?.CopyTo(newStream);
                        }
                    }

                    using (var originalStream = customaAssembly.GetManifestResourceStream(englishSource))
                    {
                        using (var newStream = File.Create(englishTargetFile))
                        {
                            originalStream?.CopyTo(newStream);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must run before templates are edited or selected. Calling it again adds only names not
        /// yet in the list, but it raises TermTemplatesChanged for each one it adds and reloads the
        /// default.
        /// </summary>
        public void InilizationTemplate()
        {
            var config = _systemManager.GetParameter<EnumStringParameter>("DiagnoseTermSource");
            if (config?.Source != null)
            {
                foreach (var termName in config.Source)
                {
                    // In this service mode the source named PetAbdomen is never offered as a
                    // template.
                    if (AppManager.IsHtykService && termName == "PetAbdomen")
                    {
                        continue;
                    }
                    // Names are unique in the list: a configured source is added only once, at
                    // Default level.
                    if (_templates.All(q => q.Name != termName))
                    {
                        var templ = new TermTemplate(termName, TermElementLevel.Default);
                        _templates.Add(templ);
                        TermTemplatesChanged?.Invoke(this,
                            new TermTemplateChangedEventArgs(templ, null));
                    }
                }
            }
            // Every stored user template whose name is not already present becomes an EHR-level
            // template. A stored template with the same name as a configured source stays merged
            // into that Default-level entry.
            foreach (var folder in _localDataManager.GetAll<TemplateStorageInfo>())
            {
                if (_templates.All(q => q.Name != folder.TemplateName))
                {
                    var templ = new TermTemplate(folder.TemplateName, TermElementLevel.EHR);
                    _templates.Add(templ);
                    TermTemplatesChanged?.Invoke(this,
                        new TermTemplateChangedEventArgs(templ, null));
                }
            }
            // The configured value is the base default, and a DiagnoseTermSource entry in
            // UserSetting.conf overrides it.
            _defaultTemplateName = config?.Value;
            var userSettings = _localDataManager.Get<SectionParameters>("UserSetting.conf");
            if (userSettings != null && userSettings.Sections.Any())
            {
                var list = new ConvertSerislizableParameterToParameterClient().GetAllSectionParameters(userSettings.Sections);
                if (list.ContainsKey("DiagnoseTermSource"))
                {
                    // The parameter is read as a StringParameter, while the system setting is read
                    // as an EnumStringParameter.
                    var diagnoseTermSourceParameter = list["DiagnoseTermSource"] as StringParameter;
                    _defaultTemplateName = diagnoseTermSourceParameter.Value;
                }
            }

            // When the default name matches a template, it is loaded and selected. Otherwise the
            // first entry in insertion order becomes both the default and the selection.
            if (_templates.FirstOrDefault(q => q.Name == _defaultTemplateName) != null)
            {
                var d = Load(_defaultTemplateName);
                _selectedTemplate = d;
            }
            else
            {
                if (_defaultTemplateName != _templates.FirstOrDefault().Name)
                {
                    _defaultTemplateName = _templates.FirstOrDefault().Name;
                }

                _selectedTemplate = Load(_templates.FirstOrDefault().Name);
            }
        }

        /// <summary>
        /// Returns the named template, filling its categories the first time. An unknown name
        /// yields a new empty template that is not added to _templates.
        /// </summary>
        private TermTemplate Load(string selectedTemplateName)
        {
            var selectedTemplate = _templates.FirstOrDefault(q => q.Name == selectedTemplateName);
            if (selectedTemplate == null)
            {
                selectedTemplate = new TermTemplate();
            }
            else if (selectedTemplate.Categories.Count > 0)
            {
                return selectedTemplate;
            }
            var termTypeFile = _getSystemTermFolderAction.Invoke(selectedTemplateName, _language);
            if (File.Exists(termTypeFile))
            {
                // System terms enter at Default level and stored user edits enter at EHR level
                // afterwards, so the EHR markers decide what GetChanged writes back.
                var termCategories = JsonHelper.DeserializerJsonResult<IList<TermCategory>>(File.ReadAllText(termTypeFile));
                if (termCategories != null)
                {
                    selectedTemplate.AddCategories(termCategories, TermElementLevel.Default);
                }
            }
            // User edits are stored under the key "<template name>|<language>", for example
            // "Heart|English".
            var usersStorage = _localDataManager.Get<TemplateStorageInfo>(selectedTemplateName + "|" + _language);
            if (usersStorage != null && usersStorage.TermCategories.Count > 0)
                selectedTemplate.AddCategories(usersStorage.TermCategories, TermElementLevel.EHR);
            var oldxmlFolder = _platformManager.UserDefinedXmlTermsFolder;
            // A legacy XML file at <UserDefinedXmlTermsFolder>/<template>/<language>.xml is merged
            // in and then deleted, so it is imported only once.
            if (Directory.Exists(_platformManager.UserDefinedXmlTermsFolder))
            {
                var xmlterm = Path.Combine(oldxmlFolder, selectedTemplateName, _language + ".xml");
                if (File.Exists(xmlterm))
                {
                    // Exceptions from reading the XML document are not caught inside ParseXmlTerm.
                    // They propagate out of Load, and the file is then not deleted.
                    ParseXmlTerm(xmlterm, selectedTemplate);
                    File.Delete(xmlterm);
                }
            }

            return selectedTemplate;
        }

        /// <summary>
        /// Adds a term to the selected template, which must have been set by InilizationTemplate.
        /// TermChanged is raised with the term as the added value even when no parent was found and
        /// nothing was inserted.
        /// </summary>
        public void AddTerm(Term term)
        {
            switch (term.TermType)
            {
                case TermType.Category:
                    _selectedTemplate.InsertCategory(term as TermCategory);
                    break;
                case TermType.Application:
                    {
                        // An application's ParentName is its category name, matched to the first
                        // category with that name.
                        var termCategory = _selectedTemplate.Categories.FirstOrDefault(q => q.Name == term.ParentName);
                        termCategory?.InsertApplication(term as TermApplication);
                        break;
                    }
                case TermType.Item:
                    if (!(term is TermItem termItem))
                        break;
                    TermCategory termCategory1;
                    // An item without RootName is placed under the first category that owns an
                    // application named ParentName. With RootName set, the category is chosen by
                    // that name, so two categories with same-named applications can be told apart.
                    if (string.IsNullOrEmpty(termItem.RootName))
                        termCategory1 = _selectedTemplate.Categories.FirstOrDefault(m => m.Applications.Any(q => q.Name == term.ParentName));
                    else
                        termCategory1 = _selectedTemplate.Categories.FirstOrDefault(m => m.Name == termItem.RootName);
                    TermApplication termApplication = termCategory1 != null ? termCategory1.Applications.FirstOrDefault(m => m.Name == term.ParentName) : null;
                    if (termApplication == null)
                        break;
                    // Items added here are always marked EHR, so GetChanged treats them as user
                    // edits.
                    termApplication.AddItem(termItem, TermElementLevel.EHR);
                    break;
            }

            TermChanged?.Invoke(this,
                new TermChangedEventArgs(term, null));
        }

        /// <summary>
        /// Finds the parent the same way as AddTerm, using the old term's names. It raises no
        /// event, unlike AddTerm and RemoveTerm.
        /// </summary>
        public void UpdateTerm(Term oldTerm, Term newTerm)
        {
            switch (oldTerm.TermType)
            {
                case TermType.Category:
                    _selectedTemplate.UpdateCategory(oldTerm as TermCategory, newTerm as TermCategory);
                    break;
                case TermType.Application:
                    {
                        var termCategory = _selectedTemplate.Categories.FirstOrDefault(q => q.Name == oldTerm.ParentName);
                        termCategory?.UpdateApplication(oldTerm as TermApplication, newTerm as TermApplication);
                        break;
                    }
                case TermType.Item:
                    if (!(oldTerm is TermItem oldtermItem))
                        break;
                    TermCategory termCategory1;
                    if (string.IsNullOrEmpty(oldtermItem.RootName))
                        termCategory1 = _selectedTemplate.Categories.FirstOrDefault(m => m.Applications.Any(q => q.Name == oldtermItem.ParentName));
                    else
                        termCategory1 = _selectedTemplate.Categories.FirstOrDefault(m => m.Name == oldtermItem.RootName);
                    TermApplication termApplication = termCategory1 != null ? termCategory1.Applications.FirstOrDefault(m => m.Name == oldtermItem.ParentName) : null;
                    if (termApplication == null)
                        break;
                    termApplication.UpdateItem(oldtermItem, newTerm as TermItem);
                    break;
            }
        }

        /// <summary>
        /// Removes a term from the selected template, using the same parent lookup as AddTerm.
        /// TermChanged is raised with the term as the removed value even if no parent matched.
        /// </summary>
        public void RemoveTerm(Term term)
        {
            switch (term.TermType)
            {
                case TermType.Category:
                    _selectedTemplate.RemoveCategory(term as TermCategory);
                    break;
                case TermType.Application:
                    {
                        var termCategory = _selectedTemplate.Categories.FirstOrDefault(q => q.Name == term.ParentName);
                        termCategory?.RemoveApplication(term as TermApplication);
                        break;
                    }

                case TermType.Item:
                    if (!(term is TermItem termItem))
                        break;
                    TermCategory termCategory1;
                    if (string.IsNullOrEmpty(termItem.RootName))
                        termCategory1 = _selectedTemplate.Categories.FirstOrDefault(m => m.Applications.Any(q => q.Name == term.ParentName));
                    else
                        termCategory1 = _selectedTemplate.Categories.FirstOrDefault(m => m.Name == termItem.RootName);
                    TermApplication termApplication = termCategory1 != null ? termCategory1.Applications.FirstOrDefault(m => m.Name == term.ParentName) : null;
                    if (termApplication == null)
                        break;
                    termApplication.RemoveItem(term as TermItem);
                    break;
                // Undefined summaries are looked up only through ParentName, the application name.
                // The first category that has such an application is used.
                case TermType.UnfinedSummary:
                    var termCategory2 = _selectedTemplate.Categories.FirstOrDefault(m => m.Applications.Any(q => q.Name == term.ParentName));
                    var term1 = termCategory2?.Applications.FirstOrDefault(m => m.Name == term.ParentName);
                    term1?.RemoveUnfinedSummary(term as TermElement);
                    break;
            }

            TermChanged?.Invoke(this,
                new TermChangedEventArgs(null, term));
        }

        /// <summary>
        /// Writes the selected template's user data to local storage. Any exception is logged and
        /// not rethrown.
        /// </summary>
        public void SaveChanged()
        {
            try
            {
                if (_localDataManager != null && SelectedTemplate != null)
                {
                    var config = AppManager.Instance.GetManager<IClientConfigurationManager>();
                    var isAllInOneVersion = config.IsAllInOneVersion;
                    var templates = new List<TermCategory>();
                    // In the all-in-one version every category is stored whatever its level.
                    // Otherwise only the EHR parts that GetChanged extracts are stored.
                    if (isAllInOneVersion)
                    {
                        foreach (var category in _selectedTemplate.Categories)
                        {
                            templates.Add(category);
                        }
                    }
                    else
                    {
                        templates = GetChanged();
                        if (templates.Count == 0)
                        {
                            // When nothing is user-defined, the stored entry is deleted rather
                            // than an empty one being stored. This deletion is keyed by the
                            // template name alone, while Load reads with the "name|language" key.
                            _localDataManager.Delete<TemplateStorageInfo>(SelectedTemplate.Name);
                            return;
                        }
                    }

                    var userDefintion = new TemplateStorageInfo(templates, SelectedTemplate.Name, _language);
                    _localDataManager.Store(userDefintion);
                }

            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Save user defined terms error:{e}");
            }
        }

        /// <summary>
        /// Builds fresh copies of the selected template's user-defined parts, all marked EHR.
        /// Example: a Default category with one Default application holding item A (Default) and
        /// item B (EHR) yields that category with that application holding only B.
        /// </summary>
        private List<TermCategory> GetChanged()
        {
            var termCategories = new List<TermCategory>();
            if (_selectedTemplate != null)
            {
                foreach (var termCategory in _selectedTemplate.Categories)
                {
                    //修改叶子节点情况,子节点全部为EHR情况
                    if (termCategory.Level == TermElementLevel.EHR)
                    {
                        var newcategory = new TermCategory(termCategory.Name, TermElementLevel.EHR);
                        foreach (var termApplication in termCategory.Applications)
                        {
                            var newapplication = new TermApplication(termApplication.Name, TermElementLevel.EHR);
                            foreach (var item in termApplication.Items)
                            {
                                var newitem = new TermItem(item.Description, item.Summary, newcategory.Name,
                                    newapplication.Name, TermElementLevel.EHR);
                                newapplication.AddItem(newitem, TermElementLevel.EHR);
                            }

                            // Undefined summaries are copied whenever present, at every level,
                            // because they only exist as user additions.
                            if (termApplication.UnDefinedSummaries != null && termApplication.UnDefinedSummaries.Count > 0)
                            {
                                foreach (var summary in termApplication.UnDefinedSummaries)
                                {
                                    newapplication.AddUnfinedSummary(summary);
                                }
                            }


                            newcategory.AddApplication(newapplication, TermElementLevel.EHR);
                        }

                        termCategories.Add(newcategory);
                    }
                    else
                    {
                        // The category copy is built first and kept only if at least one
                        // application ends up in it.
                        var newcategory = new TermCategory(termCategory.Name, TermElementLevel.EHR);
                        //修改叶子节点情况,子节点部分为EHR
                        foreach (var termApplication in termCategory.Applications)
                        {
                            // An EHR application inside a non-EHR category is copied with all its
                            // items.
                            if (termApplication.Level == TermElementLevel.EHR)
                            {
                                var newApplication = new TermApplication(termApplication.Name, TermElementLevel.EHR);
                                foreach (var item in termApplication.Items)
                                {
                                    var newitem = new TermItem(item.Description, item.Summary, newcategory.Name,
                                        newApplication.Name, TermElementLevel.EHR);
                                    newApplication.AddItem(newitem, TermElementLevel.EHR);
                                }

                                if (termApplication.UnDefinedSummaries != null && termApplication.UnDefinedSummaries.Count > 0)
                                {
                                    foreach (var summary in termApplication.UnDefinedSummaries)
                                    {
                                        newApplication.AddUnfinedSummary(summary);
                                    }
                                }

                                newcategory.AddApplication(newApplication, TermElementLevel.EHR);
                            }
                            else
                            {
                                var newApplication = new TermApplication(termApplication.Name, TermElementLevel.EHR);
                                foreach (var item in termApplication.Items)
                                {
                                    // A Default application keeps only its EHR items. It survives
                                    // only if it has such items or undefined summaries.
                                    if (item.Level == TermElementLevel.EHR)
                                    {
                                        var newitem = new TermItem(item.Description, item.Summary, newcategory.Name,
                                            newApplication.Name, TermElementLevel.EHR);

                                        newApplication.AddItem(newitem, TermElementLevel.EHR);
                                    }
                                }
                                if (termApplication.UnDefinedSummaries != null && termApplication.UnDefinedSummaries.Count > 0)
                                {
                                    foreach (var summary in termApplication.UnDefinedSummaries)
                                    {
                                        newApplication.AddUnfinedSummary(summary);
                                    }
                                }
                                if (newApplication.Items.Count > 0 || termApplication.UnDefinedSummaries?.Count > 0)
                                {
                                    newcategory.AddApplication(newApplication, TermElementLevel.EHR);
                                }
                            }
                        }

                        if (newcategory.Applications.Count > 0)
                        {
                            termCategories.Add(newcategory);
                        }
                    }
                }
            }


            return termCategories;
        }

        /// <summary>
        /// A template name not seen before goes to the front of the list and is announced as the
        /// new default. The template is stored in every case, so adding an existing name again
        /// stores its current categories.
        /// </summary>
        public void AddTemplate(TermTemplate termTemplate)
        {
            if (_templates.FirstOrDefault(q => q.Name == termTemplate.Name) == null)
            {
                _templates.Insert(0, termTemplate);
                TermTemplatesChanged?.Invoke(this,
                    new TermTemplateChangedEventArgs(termTemplate, null));
                // Only raises the event. Neither _defaultTemplateName nor the selection is changed
                // here.
                SetDefaultTermTemplate?.Invoke(this, termTemplate.Name);
            }
            // The stored entry is a TemplateStorageInfo, the same kind InilizationTemplate lists
            // on the next start to rebuild EHR templates.
            var template = new TemplateStorageInfo(termTemplate.Categories.ToList(), termTemplate.Name, _language);
            _localDataManager.Store(template);
        }

        /// <summary>
        /// Removes the template from memory only. Its stored entry stays in local storage, and the
        /// selected template is not changed.
        /// </summary>
        public void RemoveTemplate(TermTemplate termTemplate)
        {
            // Presence is checked by name, but Remove deletes by the list's equality check on the
            // given instance.
            if (_templates.FirstOrDefault(q => q.Name == termTemplate.Name) != null)
            {
                _templates.Remove(termTemplate);
                TermTemplatesChanged?.Invoke(this,
                    new TermTemplateChangedEventArgs(null, termTemplate));
            }
        }

        /// <summary>
        /// Empties both selection lists and tells listeners. FinishSelectedTermItem also calls it
        /// after publishing.
        /// </summary>
        public void ClearSelectTermItems()
        {
            _selectedDescriptions.Clear();
            _selectedSummarys.Clear();
            SelectTermItemsCleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// An item adds its description and its summary on their own, and each is skipped if
        /// already present. Two items that share a summary add it only once.
        /// </summary>
        public void AddSelectedTermItem(TermItem termItem)
        {
            var sum = termItem.Summary;
            var desc = termItem.Description;
            if (!_selectedDescriptions.Contains(desc))
            {
                _selectedDescriptions.Add(desc);
            }

            if (!_selectedSummarys.Contains(sum))
            {
                _selectedSummarys.Add(sum);
            }
        }

        /// <summary>
        /// Removal works on strings. Deselecting one item drops its description and summary even if
        /// another selected item has the same text.
        /// </summary>
        public void RemoveSelectedTermItem(TermItem termItem)
        {
            var sum = termItem.Summary;
            var desc = termItem.Description;
            if (_selectedDescriptions.Contains(desc))
            {
                _selectedDescriptions.Remove(desc);
            }

            if (_selectedSummarys.Contains(sum))
            {
                _selectedSummarys.Remove(sum);
            }
        }

        /// <summary>
        /// The event carries the manager's own list instances and the lists are cleared right
        /// after, so handlers must read the selection during the event call.
        /// </summary>
        public void FinishSelectedTermItem()
        {
            SelectTermCompleted?.Invoke(this, new TermSelectedArgs(_selectedDescriptions, _selectedSummarys));
            ClearSelectTermItems();
        }

        public void SelectedTemplateChange()
        {
            SelectedTemplateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnTermItemChanged(string summary)
        {
            TermItemChanged?.Invoke(this,
                new TermItemChangedEventArgs(summary));
        }

        private void OnKeyWordChanged(string keyword)
        {
            TermKeyWordChanged?.Invoke(this,
                new TermKeyWordChangedEventArgs(keyword));
        }

        /// <summary>
        /// Writes the selected template's categories as JSON to the given file, replacing any
        /// existing file. Returns false only when serialization yields an empty string.
        /// </summary>
        public bool ExportTemplate(string fileName)
        {
            var json = JsonHelper.SerializerToJsonString(SelectedTemplate.Categories, true);
            if (string.IsNullOrEmpty(json))
            {
                return false;
            }
            // JSON serializers may escape "/" as "\/". Replacing it keeps paths and fractions
            // readable, and "/" needs no escaping in JSON.
            json = json.Replace("\\/", "/");
            using (var newStream = File.Create(fileName))
            {
                using (var sw = new StreamWriter(newStream))
                {
                    sw.Write(json);
                }
            }
            return true;
        }

        /// <summary>
        /// Only forwards the key value to TermKeyBoardClick listeners. The manager keeps no
        /// keyboard state.
        /// </summary>
        public void SetKeyBoardClick(string keyValue)
        {
            TermKeyBoardClick?.Invoke(this,
                new TermKeyBoardArgs(keyValue));
        }

        /// <summary>
        /// Reads the Signs list of &lt;signRootPath&gt;/Sign.json into SignValues. An empty path or
        /// a missing file leaves the list empty.
        /// </summary>
        private void InitializeSigns(string signRootPath)
        {
            if (string.IsNullOrEmpty(signRootPath))
            {
                return;
            }
            var signPath = Path.Combine(signRootPath, "Sign.json");
            if (File.Exists(signPath))
            {
                var signs = JsonHelper.DeserializerJsonResult<Sign>(File.ReadAllText(signPath));
                // SignValues is declared as IEnumerable but was created as a List in the
                // constructor, so the cast to IList is what allows adding.
                foreach (var sign in signs.Signs)
                {
                    ((IList<string>)SignValues).Add(sign);
                }
            }
        }

        #region 解析旧版诊断术语xml配置文件

        /// <summary>
        /// Merges a legacy XML term file into the template as EHR data. The expected shape is
        /// TermType &gt; DiagnoseTerm[Type] &gt; Category[Name] &gt; Application[Name] &gt;
        /// Item[Name].
        /// </summary>
        private void ParseXmlTerm(string filePath, TermTemplate termTemplate)
        {
            // DTD processing is prohibited and no resolver is set, so a document that declares a
            // DTD makes reading fail instead of loading external content.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            XDocument xDocument;
            using (var reader = XmlReader.Create(filePath, readerSettings))
            {
                xDocument = XDocument.Load(reader);
            }
            try
            {
                var typeNode = xDocument.Element("TermType");
                if (typeNode != null)
                {
                    foreach (var descsOrIntes in typeNode.Elements("DiagnoseTerm"))
                    {
                        // Each DiagnoseTerm node creates its own category objects. The same
                        // category name under both a Description and a Summary node is passed to
                        // AddCategory twice.
                        foreach (var categoryNode in descsOrIntes.Elements("Category"))
                        {
                            var category = new TermCategory(categoryNode.Attribute("Name")?.Value,
                                TermElementLevel.EHR);
                            foreach (var applictionNode in categoryNode.Elements("Application"))
                            {
                                var application = new TermApplication(applictionNode.Attribute("Name")?.Value,
                                    TermElementLevel.EHR);
                                foreach (var itemNode in applictionNode.Elements("Item"))
                                {
                                    // The Type attribute of the enclosing DiagnoseTerm decides the
                                    // meaning. Description items become TermItems with an empty
                                    // summary, and Summary items become undefined summaries of the
                                    // application.
                                    if (descsOrIntes.Attribute("Type")?.Value == "Description")
                                    {
                                        var item = new TermItem(itemNode.Attribute("Name")?.Value, "",
                                            category.Name, application.Name, TermElementLevel.EHR);
                                        application.AddItem(item, TermElementLevel.EHR);
                                    }
                                    else if (descsOrIntes.Attribute("Type")?.Value == "Summary")
                                    {
                                        application.AddUnfinedSummary(new TermElement(itemNode.Attribute("Name")?.Value));
                                    }
                                }
                                // An application is added even when its items matched neither type
                                // and it stays empty.
                                category.AddApplication(application, TermElementLevel.EHR);
                            }

                            termTemplate.AddCategory(category, TermElementLevel.EHR);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError(
                    $"Parse old user defined terms of xml Exception:{e}");
            }
        }


        #endregion

        #region Implementation of IClientManager

        /// <summary>
        /// Close and Dispose release nothing. Cached state is dropped only by ClearCache.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
        }

        #endregion

        #region Implementation of ICacheManager

        /// <summary>
        /// Empties the template list and the signs, but the selected template field and default
        /// name keep their values. InilizationTemplate has to run again to fill the list.
        /// </summary>
        public void ClearCache()
        {
            _templates.Clear();
            ((IList<string>)SignValues).Clear();
        }

        /// <summary>
        /// Exposed read-only, but backed by the List created in the constructor. InitializeSigns
        /// and ClearCache change it in place.
        /// </summary>
        public IEnumerable<string> SignValues { get; }

        #endregion
    }
}
