/*
 * Drives the report template editing page. It lists the stored templates, keeps an editable copy
 * of the chosen one, and shows that copy as an ordered list of section view models. Choosing a
 * template clones its ReportTemplateInfo, and assigning that info rebuilds Sections: the fixed
 * sections are kept and the user-defined ones are recreated. Each section's
 * ReportTemplateInfoUpdated event, and each change to the two display flags, re-raises the
 * ReportTemplateInfo change so its bindings re-read it. Commit and Save As write the edited copy
 * through the report template manager, and import and export copy files between a chosen folder
 * and the account's ReportTemplate folder.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
    using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
    using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
    using Alsaren.vCloud.Common.Client.Shared.Managers;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;
    using Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.Interfaces;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Input;

    public class ReportTemplatePageViewModel : BasePageViewModel, IReportTemplatePageViewModel
    {
        /// <summary>
        /// Account-specific folder (AccountIdFolder plus ReportTemplate) that export copies from
        /// and import copies into.
        /// </summary>
        private readonly string _userDefinedFileFolder;
        /// <summary>
        /// Compared exactly with FileInfo.Extension on import, so a file ending in .JSON is not
        /// counted.
        /// </summary>
        private const string JsonExtension = ".json";
        private readonly IReportTemplateManager _reportTemplateManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// The list item currently chosen; its info is cloned into _reportTemplateInfo rather than
        /// edited in place.
        /// </summary>
        private ReportTemplateViewModel _selectedTemplate;
        private bool _showSeparator;
        /// <summary>
        /// The template being edited. The fixed section view models receive this object at
        /// construction, and UpdateSections passes each later replacement to them through Update.
        /// </summary>
        private ReportTemplateInfo _reportTemplateInfo;
        private ObservableCollection<SectionViewModelBase> _sections;
        private bool _showGreyBackgroud;

        public ObservableCollection<ReportTemplateViewModel> Templates { get; private set; }

        public ReportTemplateViewModel SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }

            set
            {
                if (_selectedTemplate != value)
                {
                    _selectedTemplate = value;

                    // Editing works on a clone, so the item in Templates keeps its stored values
                    // until Commit. Selecting null passes null on, and the ReportTemplateInfo
                    // setter turns that into a fresh default template.
                    ReportTemplateInfo = _selectedTemplate?.ReportTemplateInfo.Clone();

                    this.OnPropertyChanged(() => SelectedTemplate);
                }
            }
        }

        public ReportTemplateInfo ReportTemplateInfo
        {
            get
            {
                return _reportTemplateInfo;
            }

            set
            {
                if (value != _reportTemplateInfo)
                {
                    _reportTemplateInfo = value;

                    // This runs before the flags are read because UpdateSections replaces a null
                    // value with a new default template. For example, assigning null ends with
                    // both flags true, taken from that new template.
                    UpdateSections();

                    _showSeparator = _reportTemplateInfo?.ShowSeparator ?? true;
                    _showGreyBackgroud = _reportTemplateInfo?.ShowSectionTitleBackground ?? true;

                    this.OnPropertyChanged(() => ReportTemplateInfo);
                    this.OnPropertyChanged(() => ShowSeparator);
                    this.OnPropertyChanged(() => ShowGreyBackgroud);
                }
            }
        }

        public bool ShowSeparator
        {
            get
            {
                return _showSeparator;
            }

            set
            {
                if (_showSeparator != value)
                {
                    _showSeparator = value;
                    // Writes through to the edited template, so that template must not be null;
                    // the constructor and UpdateSections keep it set. ReportTemplateInfo is
                    // re-raised so its bindings see the change.
                    _reportTemplateInfo.ShowSeparator = value;

                    this.OnPropertyChanged(() => ShowSeparator);
                    this.OnPropertyChanged(() => ReportTemplateInfo);
                }
            }
        }

        public bool ShowGreyBackgroud
        {
            get
            {
                return _showGreyBackgroud;
            }

            set
            {
                if (value != _showGreyBackgroud)
                {
                    _showGreyBackgroud = value;
                    // Same write-through as ShowSeparator, for the section title background flag.
                    _reportTemplateInfo.ShowSectionTitleBackground = value;

                    this.OnPropertyChanged(() => ShowGreyBackgroud);
                    this.OnPropertyChanged(() => ReportTemplateInfo);
                }
            }
        }

        public ButtonCommand SetDefaultTemplateCommand { get; }

        public ObservableCollection<SectionViewModelBase> Sections
        {
            get
            {
                return _sections;
            }

            // Only the constructor and UpdateSections replace the whole collection; AddNewSection
            // adds to it in place.
            private set
            {
                if (_sections != value)
                {
                    _sections = value;

                    OnPropertyChanged(() => Sections);
                }
            }
        }

        public ButtonCommand AddNewSectionCommand { get; }

        public ButtonCommand CreateNewTemplateCommand { get; }

        public ButtonCommand SaveAsCommand { get; }

        public ButtonCommand CommitCommand { get; }

        public ICommand DeleteTemplateCommand { get; }

        /// <summary>
        /// Image file extensions, each with a leading dot, copied along with template files on import.
        /// </summary>
        private readonly IEnumerable<string> _imageExtensions = new List<string> { ".bmp", ".jpg", ".png", ".jpeg" };

        /// <summary>
        /// Resolves the managers from AppManager and loads every stored template into Templates.
        /// The page starts with an unsaved default template and no selection.
        /// </summary>
        public ReportTemplatePageViewModel()
        {
            _showSeparator = true;
            _showGreyBackgroud = true;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _userDefinedFileFolder = Path.Combine(platformManager.AccountIdFolder, "ReportTemplate");

            Templates = new ObservableCollection<ReportTemplateViewModel>(_reportTemplateManager.GetAllTemplates().Select(t => new ReportTemplateViewModel(t)));

            // Sets the field directly and skips the setter, because Sections is still null here
            // and UpdateSections would fail on it. The section view models below are then built
            // around this default template.
            CreateNewTemplate();

            // Eight fixed section view models in display order; the numbers passed are the indices
            // 2 to 7 for the image, text and signature sections.
            ObservableCollection<SectionViewModelBase> sections = new ObservableCollection<SectionViewModelBase>();
            sections.Add(new TitleSectionViewModel(_reportTemplateInfo));
            sections.Add(new PatientInfoSectionViewModel(_reportTemplateInfo));
            sections.Add(new ImageSectionViewModel(_reportTemplateInfo, "Images", 2, "SectionNotes.Image", ReportSectionType.Image));
            sections.Add(new ImageSectionViewModel(_reportTemplateInfo, "OBGraph", 3, "SectionNotes.OBGraph", ReportSectionType.OBGraph));
            sections.Add(new ImageSectionViewModel(_reportTemplateInfo, "Measurementworksheet", 4, "SectionNotes.Measurementworksheet", ReportSectionType.Worksheet));
            sections.Add(new TextSectionViewModel(_reportTemplateInfo, "Description", 5, "SectionNotes.Description", ReportSectionType.Description));
            sections.Add(new TextSectionViewModel(_reportTemplateInfo, "Summaries", 6, "SectionNotes.Summaries", ReportSectionType.Summary));
            sections.Add(new DigitalSignatureSectionViewModel(7, _reportTemplateInfo));
            Sections = sections;

            // Every section's edits are relayed as a ReportTemplateInfo change; OnClosedRequest
            // removes these handlers.
            foreach (SectionViewModelBase sectionViewModel in Sections)
            {
                sectionViewModel.ReportTemplateInfoUpdated += OnReportTemplateInfoUpdated;
            }

            SetDefaultTemplateCommand = new ButtonCommand(SetDefaultTemplate, "SetDefault");
            AddNewSectionCommand = new ButtonCommand(AddNewSection, "AddEmptySection");
            CreateNewTemplateCommand = new ButtonCommand(CreateNewTemplate, "New");
            SaveAsCommand = new ButtonCommand(SaveAs, "SaveAs");
            CommitCommand = new ButtonCommand(Commit, "Commit");
            DeleteTemplateCommand = new RelayCommand(DeleteTemplate);
        }

        /// <summary>
        /// Bound to a RelayCommand, so the parameter is untyped and anything other than a
        /// ReportTemplateViewModel is ignored. The manager deletes the stored template before the
        /// item leaves the list.
        /// </summary>
        private void DeleteTemplate(object template)
        {
            ReportTemplateViewModel templateViewModel = template as ReportTemplateViewModel;

            if (templateViewModel != null)
            {
                templateViewModel.Delete();
                Templates.Remove(templateViewModel);
            }
        }

        /// <summary>
        /// Rebuilds Sections for the current template. Fixed section view models are kept and
        /// updated, user-defined ones are discarded and recreated from the template's UserDefined
        /// sections, and the result is sorted by Index.
        /// </summary>
        private void UpdateSections()
        {
            if (_reportTemplateInfo == null)
            {
                CreateNewTemplate();
            }

            // A lazy query over the current Sections; both uses below enumerate it before Sections
            // is replaced.
            IEnumerable<SectionViewModelBase> oldTextSections =
                Sections.Where(s => s.SectionType == ReportSectionType.UserDefined);

            foreach (SectionViewModelBase sectionViewModel in oldTextSections)
            {
                // Unhooked so discarded view models no longer raise ReportTemplateInfo changes.
                sectionViewModel.ReportTemplateInfoUpdated -= OnReportTemplateInfoUpdated;
            }

            List<SectionViewModelBase> remainedSections = Sections.Except(oldTextSections).ToList();

            List<TextSectionViewModel> userDefinedSection =
                _reportTemplateInfo.Sections
                    .Where(s => s.SectionType == ReportSectionType.UserDefined)
                    .Select(
                        reportSection =>
                        new TextSectionViewModel(
                            _reportTemplateInfo,
                            reportSection.Name,
                            reportSection.Index,
                            "SectionNotes.Empty",
                            ReportSectionType.UserDefined))
                    .ToList();

            foreach (TextSectionViewModel sectionViewModel in userDefinedSection)
            {
                sectionViewModel.ReportTemplateInfoUpdated += OnReportTemplateInfoUpdated;
            }

            remainedSections.AddRange(userDefinedSection);

            foreach (SectionViewModelBase sectionViewModel in remainedSections)
            {
                sectionViewModel.Update(_reportTemplateInfo);
            }

            // First cannot fail here: the constructor adds a signature view model, and only
            // user-defined ones are dropped.
            SectionViewModelBase digitalSignature =
                remainedSections.First(s => s.SectionType == ReportSectionType.DigitalSignature);
            ReportSection signatureSection =
                _reportTemplateInfo.Sections.FirstOrDefault(s => s.SectionType == ReportSectionType.DigitalSignature);

            // A template without a signature section puts it last. Example: the default template
            // from CreateNewTemplate has no signature section, so with the eight fixed view models
            // and two user-defined ones the count is 10 and the signature gets index 9.
            if (signatureSection == null)
            {
                digitalSignature.Index = remainedSections.Count - 1;
            }
            else
            {
                digitalSignature.Index = signatureSection.Index;
            }

            // A new collection is assigned so the Sections change is raised. Sections with equal
            // Index keep their list order because OrderBy is stable.
            Sections = new ObservableCollection<SectionViewModelBase>(remainedSections.OrderBy(s => s.Index));
        }

        /// <summary>
        /// Does nothing when the folder does not exist. Otherwise it copies the account's template
        /// folder into a subfolder named CustomizedReportTemplates_ followed by today's date as
        /// yyyyMMdd; any exception is shown as ExportFailed and logged.
        /// </summary>
        public void ExportTemplates(string folder)
        {
            if (Directory.Exists(folder))
            {
                try
                {
                    var directoryName = Path.Combine(folder, string.Format("CustomizedReportTemplates_{0:yyyyMMdd}", DateTime.Now));
                    DirectoryHelper.CopyDirectoryConent(_userDefinedFileFolder, directoryName);

                    _uiManager.ShowHintMessage("ExportSuccess");
                }
                catch (Exception e)
                {
                    _uiManager.ShowHintMessage("ExportFailed");
                    Logger.WriteLineError($"ExportUserdefinedReportTemplates failed:{e}");
                }
            }
        }

        /// <summary>
        /// Does nothing when the folder does not exist. The destination folder is created before
        /// the check for template files, so it can exist even when the import is refused.
        /// </summary>
        public void ImportTemplates(string folder)
        {
            try
            {
                if (Directory.Exists(folder))
                {
                    if (!Directory.Exists(_userDefinedFileFolder))
                    {
                        Directory.CreateDirectory(_userDefinedFileFolder);
                    }

                    var directory = new DirectoryInfo(folder);

                    // Only files directly in the folder are checked. With no .json file there, a
                    // warning box is shown and nothing is copied.
                    if (directory.GetFiles().Any(f => f.Extension == JsonExtension) == false)
                    {
                        _uiManager.ShowMessageBox("Warning", "ReportTemplateFileNotFound", MessageBoxButtonEnum.Ok);
                        return;
                    }

                    // Only template JSON files and the listed image types are passed to the copy.
                    var fileTypes = new List<string>(_imageExtensions) { JsonExtension };
                    DirectoryHelper.CopyDirectoryConent(folder, _userDefinedFileFolder, fileTypes);

                    _uiManager.ShowHintMessage("ImportSuccess");
                }
            }
            catch (Exception e)
            {
                _uiManager.ShowHintMessage("ImportFailed");
                Logger.WriteLineError($"ImportUserdefinedReportTemplates failed:{e}");
            }
        }

        /// <summary>
        /// Relays a section edit as a ReportTemplateInfo change.
        /// </summary>
        private void OnReportTemplateInfoUpdated(object sender, EventArgs e)
        {
            OnPropertyChanged(() => ReportTemplateInfo);
        }

        /// <summary>
        /// Builds the default template: separator and grey title background on, and seven built-in
        /// sections indexed 0 to 6, with no signature or user-defined section. It sets the field
        /// directly, so it raises no change and does not rebuild Sections; callers do that when
        /// needed.
        /// </summary>
        private void CreateNewTemplate()
        {
            _reportTemplateInfo = new ReportTemplateInfo { ShowSeparator = true, ShowSectionTitleBackground = true };

            _reportTemplateInfo.Sections.Add(new ReportTitleSection { Index = 0, Name = "Title" });
            _reportTemplateInfo.Sections.Add(new PatientInfoSection { Index = 1, Name = "PatientInformation", DisplayColumns = 2 });
            _reportTemplateInfo.Sections.Add(new ReportSection { DisplayType = DisplayType.Image, Index = 2, SectionType = ReportSectionType.Image, Name = "Images" });
            _reportTemplateInfo.Sections.Add(new ReportSection { DisplayType = DisplayType.Image, Index = 3, SectionType = ReportSectionType.OBGraph, Name = "OBGraph" });
            _reportTemplateInfo.Sections.Add(new ReportSection { DisplayType = DisplayType.Image, Index = 4, SectionType = ReportSectionType.Worksheet, Name = "Measurementworksheet" });
            _reportTemplateInfo.Sections.Add(new ReportSection { DisplayType = DisplayType.Text, Index = 5, SectionType = ReportSectionType.Description, Name = "Description" });
            _reportTemplateInfo.Sections.Add(new ReportSection { DisplayType = DisplayType.Text, Index = 6, SectionType = ReportSectionType.Summary, Name = "Summaries" });
        }

        /// <summary>
        /// Unhooks and disposes every section view model when the page closes.
        /// </summary>
        protected override void OnClosedRequest()
        {
            base.OnClosedRequest();

            foreach (SectionViewModelBase sectionViewModel in Sections)
            {
                sectionViewModel.ReportTemplateInfoUpdated -= OnReportTemplateInfoUpdated;
                sectionViewModel.Dispose();
            }
        }

        /// <summary>
        /// Only custom templates can be overwritten; built-in ones get a hint instead. The list
        /// item takes the edited object itself, so later edits change that item's info until
        /// another selection clones it again.
        /// </summary>
        private void Commit(object obj)
        {
            if (_selectedTemplate == null)
            {
                return;
            }

            if (SelectedTemplate.IsCustom)
            {
                SelectedTemplate.ReportTemplateInfo = _reportTemplateInfo;
                _reportTemplateManager.SaveReportTemplate(_reportTemplateInfo);

                _uiManager.ShowHintMessage("SaveSuccess");
            }
            else
            {
                _uiManager.ShowHintMessage("CannotUpdateDeafultReportTemplate");
            }
        }

        /// <summary>
        /// The modal page saves the template itself. On Submit the same edited object is wrapped
        /// and added to Templates, and the selection is left unchanged.
        /// </summary>
        private async void SaveAs(object obj)
        {
            ReportTemplateSaveAsPageViewModel viewModel = new ReportTemplateSaveAsPageViewModel(_reportTemplateInfo);

            await _uiManager.ShowPageAsync<IReportTemplateSaveAsPageViewModel>(viewModel, false, true);

            if (viewModel.Result == ModalPageResult.Submit)
            {
                _uiManager.ShowHintMessage("SaveSuccess");
                Templates.Add(new ReportTemplateViewModel(_reportTemplateInfo));
            }
        }

        /// <summary>
        /// Clears the selection through the field so the SelectedTemplate setter does not clone and
        /// rebuild. The new default template is then loaded into Sections directly.
        /// </summary>
        private void CreateNewTemplate(object obj)
        {
            _selectedTemplate = null;
            OnPropertyChanged(() => SelectedTemplate);

            CreateNewTemplate();
            UpdateSections();

            OnPropertyChanged(() => ReportTemplateInfo);
        }

        private void AddNewSection(object obj)
        {
            // Sections always holds the fixed view models, so Last cannot fail on an empty list.
            bool shouldInsertBeforeSignatureSection = Sections.Last() is DigitalSignatureSectionViewModel;

            // The new section's index is the current count, so it lands at the end: for example 8
            // when only the eight fixed sections exist.
            TextSectionViewModel newSectionViewModel = new TextSectionViewModel(_reportTemplateInfo, "SectionNameTBD", Sections.Count, "SectionNotes.Empty", ReportSectionType.UserDefined);
            newSectionViewModel.ReportTemplateInfoUpdated += OnReportTemplateInfoUpdated;

            Sections.Add(newSectionViewModel);

            // When the signature is last, the new section's move-up command runs once to place it
            // ahead; only the other branch raises the ReportTemplateInfo change here.
            if (shouldInsertBeforeSignatureSection)
            {
                newSectionViewModel.MoveUpCommand.Execute(this);
            }
            else
            {
                OnPropertyChanged(() => ReportTemplateInfo);
            }
        }

        /// <summary>
        /// Marks the selected template as default by name; without a selection nothing happens.
        /// </summary>
        private void SetDefaultTemplate(object o)
        {
            if (_selectedTemplate != null)
            {
                _reportTemplateManager.SetDefaultReportTemplate(_selectedTemplate.Name);
            }
        }
    }
}
