/*
 * Backs a consultation report editor page. It loads a consultation's report, using the default
 * report when none is passed in, and lists the available report templates. It turns the chosen
 * template's header, body and footer elements into block view models bound to the report's element
 * values. Choosing a template or a different consultation rebuilds all three block collections,
 * and choosing an element marks it and refreshes which images in the image section show as
 * selected. Save writes the report and turns off the cache write on close. Commit checks for
 * report images, uploads the report and then closes the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;
using Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    internal class ConsultationReportEditorPageViewModel : BasePageViewModel, IConsultationReportEditorPageViewModel
    {
        private readonly IConsultationReportManager _consultationReportManager;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;
        private readonly IDiagnosisTermManager _termManager;
        private readonly IReportTemplateManager _reportTemplateManager;
        /// <summary>
        /// Replaced as a whole when the selected consultation changes; building image-list and
        /// atlas blocks also adds or corrects entries in its element values.
        /// </summary>
        private ConsultationReportInfo _reportInfo;
        private IElementViewModel _currentElement;
        private IReportTemplateDocument _selectedReportTemplate;
        /// <summary>
        /// A list copied once, after the manager is refreshed in the constructor. It is not read
        /// again when the consultation changes.
        /// </summary>
        private IEnumerable<IReportTemplateDocument> _reportTemplates;
        private double _height;
        private double _width;
        private RTThickness _padding;
        private ConsultationRecord _consultationRecord;

        public event EventHandler CurrentElementChanged;

        public ConsultationReportInfo ReportInfo => _reportInfo;

        public ConsultationRecord ConsultationRecord => _consultationRecord;

        public TermsViewModel TermDiagnose { get; private set; }

        public ObservableCollection<IBlockViewModel> Blocks { get; private set; }

        public ObservableCollection<IBlockViewModel> Headers { get; private set; }

        public ObservableCollection<IBlockViewModel> Footers { get; private set; }

        /// <summary>
        /// Only one element is marked at a time: the previous element is cleared before the new one
        /// is set. Assigning the same instance again does nothing and raises no events.
        /// </summary>
        public IElementViewModel CurrentElement
        {
            get { return _currentElement; }
            set
            {
                if (_currentElement != value)
                {
                    if (_currentElement != null)
                    {
                        _currentElement.IsSelected = false;
                    }

                    _currentElement = value;

                    if (_currentElement != null)
                    {
                        _currentElement.IsSelected = true;
                    }

                    // Runs after the selection flags are updated, so the image section matches the
                    // new element before CurrentElementChanged listeners run.
                    UpdateImagesSelectedState();

                    CurrentElementChanged?.Invoke(this, EventArgs.Empty);
                    OnPropertyChanged(() => CurrentElement);
                }
            }
        }

        /// <summary>
        /// Only input elements carry a value. A null or non-input selection passes null to the
        /// image section.
        /// </summary>
        private void UpdateImagesSelectedState()
        {
            IElementValue elementValue = null;
            if (CurrentElement is IInputElementViewModel inputElementViewModel)
            {
                elementValue = inputElementViewModel.GetElementValue();
            }

            ImageSection.UpdateSelectedStates(elementValue);
        }

        public double Height
        {
            get { return _height; }
            private set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged(() => Height);
                }
            }
        }

        public double Width
        {
            get { return _width; }
            private set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged(() => Width);
                }
            }
        }

        public RTThickness Padding
        {
            get { return _padding; }
            private set
            {
                if (_padding != value)
                {
                    _padding = value;
                    OnPropertyChanged(() => Padding);
                }
            }
        }

        /// <summary>
        /// Starts true and is set back to true when the consultation changes. Save sets it false.
        /// OnClosedRequest writes a cache only while it is true, and Commit passes its negation to
        /// the uploader.
        /// </summary>
        public bool IsSaveReportCache { get; set; }

        /// <summary>
        /// 报告模板
        /// </summary>
        public IEnumerable<IReportTemplateDocument> ReportTemplates => _reportTemplates;

        public IReportTemplateDocument SelectedReportTemplate
        {
            get { return _selectedReportTemplate; }
            set
            {
                if (_selectedReportTemplate != value)
                {
                    _selectedReportTemplate = value;

                    // A null value would throw here, because the setter dereferences the
                    // template without a check.
                    Width = _selectedReportTemplate.PageSize.Width;
                    Padding = _selectedReportTemplate.PagePadding;

                    // The report follows the selection, so Preview, Save and Commit all use the
                    // template picked here.
                    _reportInfo.Template = _selectedReportTemplate;

                    InitializeBlocks(_selectedReportTemplate);
                    OnPropertyChanged(() => SelectedReportTemplate);
                }
            }
        }

        public ConsultationReportImagesTabControlViewModel ImageSection { get; }

        public ICommand PreviewCommand { get; private set; }

        public ButtonCommand CommitCommand { get; private set; }

        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// A null reportInfo is replaced with the consultation's default report. isReportEditor is
        /// passed only to the image section.
        /// </summary>
        public ConsultationReportEditorPageViewModel(ConsultationRecord consultationRecord, ConsultationReportInfo reportInfo = null, bool isReportEditor = false)
        {
            _consultationRecord = consultationRecord;
            ImageSection = new ConsultationReportImagesTabControlViewModel(isReportEditor);

            Blocks = new ObservableCollection<IBlockViewModel>();
            Headers = new ObservableCollection<IBlockViewModel>();
            Footers = new ObservableCollection<IBlockViewModel>();
            IsSaveReportCache = true;

            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _consultationReportManager = AppManager.Instance.GetManager<IConsultationReportManager>();

            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();

            // Unsubscribed in DoDispose, so the manager stops calling this instance once it is
            // disposed.
            _remoteDiagnosisManager.SelectedConsultationRecordChanged += OnSelectedConsultationChanged;

            PreviewCommand = new ButtonCommand(Preview, @"Preview");
            SaveCommand = new ButtonCommand(Save, @"Save");
            CommitCommand = new ButtonCommand(Commit, @"Commit");

            if (reportInfo == null)
            {
                reportInfo = _consultationReportManager.GetConsultationDefaultReport(consultationRecord);
            }
            // Runs after the null check, so images are always prepared for the report actually
            // used, including a default one.
            _consultationReportManager.InitalizeReortImages(reportInfo);

            // Reuses the diagnosis-term plugin's view model when one is registered and is a
            // TermsViewViewModel. Otherwise a new one is created, and it is initialized in either
            // case.
            var termsPlugin = ClientPluginContainer.AvailablePlugins.FirstOrDefault(x => x.Type == PluginType.DiagnosisTerm);
            if (termsPlugin?.ViewModel is TermsViewViewModel termsViewViewModel)
            {
                termsViewViewModel.Initialize();
                TermDiagnose = termsViewViewModel;
            }
            else
            {
                TermDiagnose = new TermsViewViewModel();
                TermDiagnose.Initialize();
            }

            _reportInfo = reportInfo;

            // Backing fields are assigned directly so no change notifications fire before the page
            // is built.
            _width = _reportInfo.Template.PageSize.Width;
            _height = _reportInfo.Template.PageSize.Height;
            _padding = _reportInfo.Template.PagePadding;

            _reportTemplateManager.Refresh();

            _reportTemplates = _reportTemplateManager.ReportTemplates.ToList();
            // The selection is matched by template name against the refreshed list; a report whose
            // template name is not in the list keeps its own template as the selection. The backing
            // field is set directly, so the setter's side effects do not run during construction.
            _selectedReportTemplate = _reportTemplates.FirstOrDefault(f => f.Name == _reportInfo?.Template?.Name) ?? _reportInfo?.Template;

            // Blocks come from the report's own template. When a name matched, the selection holds
            // the list's entry of that name, which may be a different object.
            InitializeBlocks(_reportInfo.Template);
        }

        /// <summary>
        /// The cache is written before the image tabs are disposed. The same method also runs at
        /// the end of a successful Commit.
        /// </summary>
        protected override void OnClosedRequest()
        {
            base.OnClosedRequest();

            if (IsSaveReportCache)
            {
                _consultationReportManager.SaveReportCache(_reportInfo);
            }

            // Every tab item in the image section is disposed on close.
            var items = ImageSection?.TabItems;
            if(items != null)
            {
                foreach (var item in items)
                {
                    item.Dispose();
                }
            }
        }

        /// <summary>
        /// A report without a template shows a hint and opens nothing. The preview page's
        /// CommitRequest is routed to OnCommit, so committing from the preview runs this page's
        /// Commit.
        /// </summary>
        private async void Preview(object obj)
        {
            if (_reportInfo.Template == null)
            {
                _uiManager.ShowHintMessage(@"PleaseSelectReportTemplate");
                return;
            }

            ConsultationPreviewReportPageViewModel previewReportPageViewModel = new ConsultationPreviewReportPageViewModel(_reportInfo, false);
            previewReportPageViewModel.CommitRequest += OnCommit;
            await _uiManager.ShowPageAsync<IConsultationPreviewReportPageViewModel>(previewReportPageViewModel);
        }

        /// <summary>
        /// While IsBusy is set, nothing is written and only a hint is shown.
        /// </summary>
        private void Save(object obj)
        {
            if (IsBusy)
            {
                _uiManager.ShowHintMessage(TranslateHelper.Translate("ResourceNotLoaded"));
                return; 
            }
            else if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion)
            {
                // Checked only in the inspection version. The warning does not stop the save that
                // follows.
                CheckHardDiskLeftSpace();
            }

            // The report is written with the template picked from the list, or its own template
            // when the initial template name matched nothing.
            _reportInfo.Template = _selectedReportTemplate;
            _consultationReportManager.SaveReport(_reportInfo);
            _uiManager.ShowHintMessage(@"SaveSuccess");
            // After a save, closing the page writes no cache, and a later Commit passes true to
            // the uploader.
            IsSaveReportCache = false;
        }

        /// <summary>
        /// The limit is compared against the value computed by GetHardDiskFreeSpace, so 150 shows
        /// the box and 201 does not. The message box call is not awaited, so control returns at
        /// once.
        /// </summary>
        private void CheckHardDiskLeftSpace()
        {
            var free = GetHardDiskFreeSpace("c");
            if(free <= 200)
            {
                _uiManager.ShowMessageBoxAsync("HardDiskNotEnough", "HardDiskForSaveIsNotEnough", MessageBoxButtonEnum.Ok);
            }

        }

        /// <summary>
        /// Builds the root name by appending a colon and backslash, so "c" becomes "c:\", and
        /// compares it with each drive's Name in upper case. Free bytes are divided by 1024 twice:
        /// 5368709120 bytes gives 5120. Returns 0 when no drive matches, which the caller treats as
        /// low space.
        /// </summary>
        private long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            long freeGB = 0;
            str_HardDiskName = str_HardDiskName + ":\\";
            global::System.IO.DriveInfo[] drives = global::System.IO.DriveInfo.GetDrives();
            foreach (global::System.IO.DriveInfo drive in drives)
            {
                if (drive.Name.ToUpper() == str_HardDiskName.ToUpper())
                {
                    freeGB = drive.TotalFreeSpace / 1024 / 1024;
                }
            }
            return freeGB;
        }


        /// <summary>
        /// The report passed by the preview page is ignored; Commit uploads this page's own
        /// _reportInfo.
        /// </summary>
        private async void OnCommit(object sender, ReportInfo reportInfo)
        {
            Commit(null);
        }

        /// <summary>
        /// Disabled during the whole run and re-enabled in finally, including after an early return
        /// or an exception, which is only logged.
        /// </summary>
        private async void Commit(object obj)
        {
            try
            {
                if (IsBusy)
                {
                    _uiManager.ShowHintMessage(TranslateHelper.Translate("ResourceNotLoaded"));
                    return;
                }
                CommitCommand.IsEnabled = false;

                // The image check runs only when the report has a ReportImages entry. A report
                // without that key is uploaded without asking.
                if (_reportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
                {
                    var elementValue = _reportInfo.ElementValues[ElementTag.ReportImages];
                    // A null value counts as no images. An image-list value counts as present only
                    // if its list has at least one item, so an empty list also leads to the
                    // confirmation.
                    var isExist = elementValue != null;

                    if (elementValue is ImageListElementValue imageListElementValue)
                    {
                        isExist = imageListElementValue.Value.Any();
                    }

                    if (!isExist)
                    {
                        string message = TranslateHelper.Translate("ContinueWithoutImageConfirmation");

                        // Answering anything but Yes abandons the commit without uploading.
                        if (!(await ConfirmWithMessageBox(message)))
                            return;
                    }
                }

                // The second argument is true only after a successful Save on this page.
                _consultationReportManager.ReportUploader.Upload(_reportInfo, !IsSaveReportCache);
                // Closing here also writes the report cache when the report has not been saved.
                OnClosedRequest();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnUploadConsultationReportExecute exception: {e}");
            }
            finally
            {
                CommitCommand.IsEnabled = true;
            }
        }

        /// <summary>
        /// True only for a Yes result; any other result of the Yes/No box gives false.
        /// </summary>
        private async global::System.Threading.Tasks.Task<bool> ConfirmWithMessageBox(string message)
        {
            string title = TranslateHelper.Translate("Warning");
            var result = await _uiManager.ShowMessageBoxAsync(title, message, MessageBoxButtonEnum.YesNo);

            return (result == MessageBoxResult.Yes);
        }

        private void OnSelectedConsultationChanged(object sender, EventArgs e)
        {
            // A cleared selection leaves the current consultation and report in place.
            if (_remoteDiagnosisManager.SelectedConsultationRecord == null)
                return;

            _consultationRecord = _remoteDiagnosisManager.SelectedConsultationRecord;

            // Switching the selected consultation replaces the report with that record's default
            // report. Unsaved edits to the previous report are not written here. The new report is
            // not saved yet, so it is cached on close again.
            _reportInfo = _consultationReportManager.GetConsultationDefaultReport(_remoteDiagnosisManager.SelectedConsultationRecord);
            IsSaveReportCache = true;

            // Assigning through the property rebuilds the blocks when the template changes. The
            // explicit InitializeBlocks below rebuilds them again, so the blocks always reflect
            // the new _reportInfo even when the template is unchanged. A report whose template
            // name is not in the list keeps its own template as the selection.
            SelectedReportTemplate = _reportTemplates.FirstOrDefault(f => f.Name == _reportInfo?.Template?.Name) ?? _reportInfo?.Template;

            InitializeBlocks(_reportInfo.Template);
        }

        /// <summary>
        /// A null template leaves the existing blocks untouched. Otherwise each collection is
        /// cleared before it is refilled, so repeated calls do not add duplicates.
        /// </summary>
        private void InitializeBlocks(IReportTemplateDocument reportTemplateDocument)
        {
            if (reportTemplateDocument == null)
                return;

            Headers.Clear();
            InitBlocks(reportTemplateDocument.Header, Headers);

            Blocks.Clear();
            InitBlocks(reportTemplateDocument.Blocks, Blocks);

            Footers.Clear();
            InitBlocks(reportTemplateDocument.Footer, Footers);
        }

        /// <summary>
        /// Elements keep their template order. An element that is none of the handled types adds no
        /// view model.
        /// </summary>
        private void InitBlocks(IReadOnlyList<IBlockElement> blockElements, ObservableCollection<IBlockViewModel> blocks)
        {
            foreach (var blockElement in blockElements)
            {
                if (blockElement is Paragraph paragraph)
                {
                    // Paragraph and table view models get the whole report, while image-list and
                    // atlas view models get only their own element value.
                    ParagraphViewModel paragraphViewModel = new ParagraphViewModel(paragraph, _reportInfo);

                    blocks.Add(paragraphViewModel);
                }
                else
                {
                    if (blockElement is RTTable table)
                    {
                        RETableViewModel tableViewModel = new RETableViewModel(table, _reportInfo);
                        blocks.Add(tableViewModel);
                    }
                    if (blockElement is InputImageList inputImageList)
                    {
                        // The "as" cast gives null when the stored value is not an
                        // ImageListElementValue.
                        var imageListElementValue = GetImageListElementValue(_reportInfo, inputImageList) as ImageListElementValue;
                        REInputImageListViewModel tableViewModel = new REInputImageListViewModel(inputImageList, imageListElementValue);
                        blocks.Add(tableViewModel);
                    }
                    if (blockElement is AtlasElement atlasElement)
                    {
                        var imageListElementValue = GetAtlasElementValue(_reportInfo, atlasElement) as ImageListElementValue;
                        AtlasViewModel tableViewModel = new AtlasViewModel(atlasElement, imageListElementValue);
                        blocks.Add(tableViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure the report holds a value for the element's tag and returns it. Returns null,
        /// and changes nothing, when the report or the tag is null.
        /// </summary>
        private IElementValue GetImageListElementValue(ReportInfo reportInfo, InputImageList inputImageList)
        {
            IElementValue elementValue = null;
            var tag = inputImageList.Tag;

            if (reportInfo != null && tag != null)
            {
                if (reportInfo.ElementValues.ContainsKey(tag))
                {
                    elementValue = reportInfo.ElementValues[tag];
                    IElementValue defaultValue = inputImageList.GetDefaultValue();

                    // A stored null, or a value whose ValueType differs from the element's
                    // default, is replaced in the report with the default. This keeps the view
                    // model's value and the report entry the same object.
                    if (elementValue == null || elementValue.ValueType != defaultValue.ValueType)
                    {
                        elementValue = defaultValue;
                        reportInfo.ElementValues[tag] = defaultValue;
                    }
                }
                else
                {
                    // A missing tag is added with the element's default value, so the report gains
                    // an entry for every image list that is shown.
                    elementValue = inputImageList.GetDefaultValue();
                    reportInfo.ElementValues.Add(tag, elementValue);
                }
            }

            return elementValue;
        }

        /// <summary>
        /// Same add-or-correct rule as GetImageListElementValue, applied to atlas elements.
        /// </summary>
        private IElementValue GetAtlasElementValue(ReportInfo reportInfo, AtlasElement inputImageList)
        {
            IElementValue elementValue = null;
            var tag = inputImageList.Tag;

            if (reportInfo != null && tag != null)
            {
                if (reportInfo.ElementValues.ContainsKey(tag))
                {
                    elementValue = reportInfo.ElementValues[tag];
                    IElementValue defaultValue = inputImageList.GetDefaultValue();

                    if (elementValue == null || elementValue.ValueType != defaultValue.ValueType)
                    {
                        elementValue = defaultValue;
                        reportInfo.ElementValues[tag] = defaultValue;
                    }
                }
                else
                {
                    elementValue = inputImageList.GetDefaultValue();
                    reportInfo.ElementValues.Add(tag, elementValue);
                }
            }

            return elementValue;
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            // Undoes the constructor's subscription, so a later consultation change no longer
            // rebuilds this page's report or blocks.
            _remoteDiagnosisManager.SelectedConsultationRecordChanged -= OnSelectedConsultationChanged;
        }
    }
}
