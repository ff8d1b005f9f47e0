/*
 * Runs a modal editor for one exam's report, built around a single ReportInfo object that the
 * block view models, image tabs and term results all read and write. The constructor gets its
 * managers from AppManager and has the report manager build the report data, then takes the
 * ReportInfo from it. On PC it builds header, body and footer block view models from a template;
 * on other login sources it creates description and summary text models instead. InitializeReport
 * then fetches server data on a worker thread while IsBusy is set. IsBusy, together with the
 * remote image tab's busy state, makes Commit, Save and image selection refuse to act. Closing
 * stores the report cache unless Save ran, disposes the image tabs, unsubscribes from the term
 * manager and resets the report data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.DiagnosisTerm.Args;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;
using Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    /// <summary>
    /// Commit and Save both end by calling OnClosedRequest directly, so every closing path goes
    /// through the same cleanup.
    /// </summary>
    public class NewReportEditorPageViewModel : ModalPageViewModel, INewReportEditorPageViewModel
    {
        #region Private Fields

        private readonly INewReportManager _reportManager;
        private readonly IDiagnosisTermManager _termManager;
        private readonly IPlatformManager _platformManager;
        private readonly IAccountManager _accountManager;
        private readonly ISystemManager _systemManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// The ReportInfo taken from the report manager's ReportData; the ReportInfo property
        /// exposes this same object.
        /// </summary>
        private readonly ReportInfo _reportInfo;
        private readonly ExamRecord _examRecord;
        private IElementViewModel _currentElement;
        private IReportTemplateDocument _selectedReportTemplate;
        /// <summary>
        /// Width of the first image list built, kept at least 1; zero means no image list has been
        /// built yet, and it is written only in InitBlocks.
        /// </summary>
        private double _imageListWidth;
        private double _width;
        /// <summary>
        /// Set only in the PC branch of the constructor, so it stays false elsewhere; every image
        /// list view model built afterwards receives it.
        /// </summary>
        private bool _isImageListIndexVisible;
        /// <summary>
        /// True only while InitializeReport runs, so a remote-image busy change cannot clear IsBusy
        /// before the server fetch ends.
        /// </summary>
        private bool _isReportInitializing;
        private IEnumerable<IReportTemplateDocument> _reportTemplate;

        #endregion

        #region Public Events

        public event EventHandler CurrentElementChanged;

        public event EventHandler RemoteImagesCompleted;

        #endregion

        #region Public Properties
        
        /// <summary>
        /// Read from whichever template the report currently holds, so it follows
        /// SelectedReportTemplate, which writes the template back into _reportInfo.
        /// </summary>
        public double Height => _reportInfo.Template.PageSize.Height;

        /// <summary>
        /// Starts as the report template's page width and is reset whenever a different template is
        /// selected.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged(() => Width);
                } 
            }
        }

        public RTThickness Padding => _reportInfo.Template.PagePadding;

        public ICommand PreviewCommand { get; private set; }


        public ButtonCommand CommitCommand { get; private set; }

        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// The old element is deselected before the new one is selected, so at most one element
        /// carries IsSelected through this setter. The image tabs are then told the new element's
        /// value so they can mark its images, and only after that are listeners notified.
        /// </summary>
        public IElementViewModel CurrentElement
        {
            get
            {
                return _currentElement;
            }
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

                    UpdateImagesSelectedState();
                    CurrentElementChanged?.Invoke(this, EventArgs.Empty);

                    OnPropertyChanged(() => CurrentElement);
                }
            }
        }

        /// <summary>
        /// Defaults to true. Save clears it before closing so OnClosedRequest skips the cache
        /// write, and Commit passes its negation to the uploader.
        /// </summary>
        public bool IsSaveReportCache { get; set; } = true;

        public ReportInfo ReportInfo { get; }

        public ExamRecord Record => _examRecord;

        public IEnumerable<IReportTemplateDocument> ReportTemplates => _reportTemplate;

        /// <summary>
        /// Set true at the end of the constructor and false in OnClosedRequest.
        /// </summary>
        public bool IsOpened { get; set; }

        public ObservableCollection<IBlockViewModel> Blocks { get; private set; } =
            new ObservableCollection<IBlockViewModel>();

        public ObservableCollection<IBlockViewModel> Headers { get; private set; } =
            new ObservableCollection<IBlockViewModel>();

        public ObservableCollection<IBlockViewModel> Footers { get; private set; } =
            new ObservableCollection<IBlockViewModel>();

        /// <summary>
        /// A rebuild happens only when a different template is chosen. The template is written into
        /// _reportInfo and the header, body and footer collections are rebuilt from it.
        /// </summary>
        public IReportTemplateDocument SelectedReportTemplate
        {
            get
            {
                return _selectedReportTemplate;
            }
            set
            {
                if (_selectedReportTemplate != value)
                {
                    if (_selectedReportTemplate != null)
                    {
                        // True when exactly one of the old and new names contains the translated
                        // "Pet" word. For example, switching between two templates that both
                        // contain it keeps the gender, while switching from one that contains it
                        // to one that does not clears it.
                        if ((_selectedReportTemplate.Name.Contains(IUS.Common.Utilities.TranslateHelper.Translate("Pet")) &&
                            !value.Name.Contains(IUS.Common.Utilities.TranslateHelper.Translate("Pet"))) ||
                            (!_selectedReportTemplate.Name.Contains(IUS.Common.Utilities.TranslateHelper.Translate("Pet")) &&
                            value.Name.Contains(IUS.Common.Utilities.TranslateHelper.Translate("Pet"))))
                        {
                            ResetGender();
                        }
                    }

                    _selectedReportTemplate = value;
                    Width = _selectedReportTemplate.PageSize.Width;
                    _reportInfo.Template = _selectedReportTemplate;
                    InitializeBlocks(_selectedReportTemplate);

                    OnPropertyChanged(() => SelectedReportTemplate);
                }
            }
        }

        /// <summary>
        /// Only a text value is cleared; a missing gender entry or a value of another type is left
        /// unchanged.
        /// </summary>
        private void ResetGender()
        {
            if (ReportInfo.ElementValues.TryGetValue(ElementTag.PatientGender, out var elementValue))
            {
                if (elementValue is TextElementValue textElementValue)
                {
                    textElementValue.Value = string.Empty;
                }
            }
        }

        public ICommand SelectImagesCommand { get; private set; }

        public ICommand SelectTermsCommand { get; private set; }

        /// <summary>
        /// Clears any earlier term selection and sets IsDescription when the parameter's text is
        /// "Description". The chosen terms come back through SelectTermCompleted, which
        /// OnSelectTermCompleted handles.
        /// </summary>
        private async void OnShowSelectTerm(object o)
        {
            var termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            termManager.ClearSelectTermItems();
            termManager.IsDescription = o.ToString().Equals("Description");
            await _uiManager.ShowPageAsync<ITermCarouselPageViewModel>(TermDiagnose, false);
        }

        /// <summary>
        /// While the page is busy, the image picker is not opened and a hint is shown instead.
        /// </summary>
        private async void OnShowSelectImage()
        {
            if (IsBusy)
            {
                _uiManager.ShowHintMessage(IUS.Common.Utilities.TranslateHelper.Translate("ImagesNotLoaded"));
                return;
            }

            await _uiManager.ShowPageAsync<ISelectReportImagesPageViewModel>(ImagesSection, false);
        }

        public ReportTextViewModel ReportDescription { get; private set; }

        public ReportTextViewModel ReportSummary { get; private set; }

        public ReportImageTabControlViewModel ImagesSection { get; private set; }

        public TermsViewModel TermDiagnose { get; private set; }

        #endregion

        #region Constructors

        /// <summary>Whether the edited report came from the server rather than this device.</summary>
        public bool IsRemote { get; }

        /// <summary>
        /// Runs the main constructor first, so IsRemote is set only after the whole setup,
        /// including the start of InitializeReport, has run.
        /// </summary>
        public NewReportEditorPageViewModel(ExamRecord examRecord, ReportInfo reportInfo, bool isRemote)
            : this(examRecord, reportInfo)
        {
            IsRemote = isRemote;
        }

        public NewReportEditorPageViewModel(ExamRecord examRecord, ReportInfo reportInfo = null)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _reportManager = AppManager.Instance.GetManager<INewReportManager>();
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();

            // Read once here and used only for the PC AI check below.
            var boolParameter = _systemManager.GetParameter<IUS.Common.Setting.ConfigModel.Parameters.BoolParameter>("AIDiagnosis");

            // These handlers are removed again in OnClosedRequest.
            _termManager.SelectedTemplateChanged += OnSelectedTemplateChanged;
            _termManager.SelectTermCompleted += OnSelectTermCompleted;
            _examRecord = examRecord;
            // The report manager builds ReportData from the record and the optional reportInfo;
            // the editor then works on that data's NewReportInfo rather than on the argument
            // itself.
            _reportManager.InitializeReportData(examRecord, reportInfo);
            ReportData reportVm = _reportManager.ReportData;

            _reportInfo = reportVm.NewReportInfo;

            _width = _reportInfo.Template.PageSize.Width;
            ReportInfo = _reportInfo;

            PreviewCommand = new ButtonCommand(Preview, "Preview");
            SaveCommand = new ButtonCommand(Save, "Save");
            CommitCommand = new ButtonCommand(Commit, "Commit");

            // The AI index is shown when the report already holds an AI flag or when the exam
            // needs AI diagnosis. For example, an account with AI diagnosis, the parameter set to
            // true and a status of 1 adds a TextElementValue "AI" under AIIndexFlag and makes the
            // index visible. An existing flag alone makes the index visible without adding
            // anything.
            if (_platformManager.OSType == OSType.PC)
            {
                var isAIValueExist = _reportInfo.ElementValues != null && _reportInfo.ElementValues.ContainsKey(ElementTag.AIIndexFlag);
                // With a null record, the lifted comparison "?.AIDiagnosisStatus > 0" yields
                // false.
                var isNeedAIDiagnosis = _accountManager.HasAIDiagnosis && boolParameter != null && boolParameter.Value && examRecord?.AIDiagnosisStatus > 0;
                _isImageListIndexVisible = isAIValueExist || isNeedAIDiagnosis;
                if (isNeedAIDiagnosis)
                {
                    if (!_reportInfo.ElementValues.ContainsKey(ElementTag.AIIndexFlag))
                    {
                        _reportInfo.ElementValues.Add(ElementTag.AIIndexFlag, new TextElementValue("AI"));
                    }
                }
            }

            SelectImagesCommand = new RelayCommand(OnShowSelectImage);
            SelectTermsCommand = new ButtonCommand(OnShowSelectTerm, "");

            // When the DiagnosisTerm plugin's view model is a TermsViewViewModel, it is reused;
            // otherwise a new one is created. Initialize is called in both cases.
            var plugin = ClientPluginContainer.AvailablePlugins.FirstOrDefault(x => x.Type == PluginType.DiagnosisTerm);
            var pi = plugin?.ViewModel as TermsViewViewModel;
            if (pi != null)
            {
                pi.Initialize();
                this.TermDiagnose = pi;
            }
            else
            {
                this.TermDiagnose = new TermsViewViewModel();
                this.TermDiagnose.Initialize();
            }

            // Built from the same ReportData, so the image tabs edit the images of the same
            // report. The PropertyChanged subscription is dropped in OnClosedRequest.
            ImagesSection = new ReportImageTabControlViewModel(reportVm);
            ImagesSection.RemoteImages.PropertyChanged += RemoteImages_PropertyChanged;

            var pm = AppManager.Instance.GetManager<IPlatformManager>();
            // On PC the template list and the block layout are built. On other sources the report's
            // own template is the selected one (Save writes the selection back to the report), and
            // only the description and summary text models are created, which assumes both tags
            // exist in ElementValues. On PC both stay null, and OnSelectTermCompleted, which fills
            // them, then leaves the report as it is.
            if (pm.LoginSource == Protocol.Infrastructures.LoginSource.PersonalComputer)
            {
                var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
                reportTemplateManager.Refresh();
                _reportTemplate = reportTemplateManager.ReportTemplates.ToList();
                // The template is matched by name against the report's own template, which stays
                // the selection if no name matches; the backing field is used so the setter's gender
                // reset and block rebuild are skipped.
                _selectedReportTemplate = _reportTemplate.FirstOrDefault(f => f.Name == _reportInfo?.Template?.Name) ?? _reportInfo?.Template;

                // Uses the report's own template rather than _selectedReportTemplate;
                // InitializeBlocks does nothing when that template is null.
                InitializeBlocks(_reportInfo.Template);
            }

            else
            {
                _selectedReportTemplate = _reportInfo.Template;
                ReportDescription = new ReportTextViewModel(_reportInfo.ElementValues[ElementTag.ReportDescription] as TextElementValue);
                ReportSummary = new ReportTextViewModel(_reportInfo.ElementValues[ElementTag.ReportSummary] as TextElementValue);
            }

            // InitializeReport is async void, so the constructor returns, and IsOpened becomes
            // true, before the server fetch finishes.
            InitializeReport();

            IsOpened = true;
        }

        #endregion

        /// <summary>
        /// The cache is written before anything is disposed, and the report data is reset only at
        /// the end, after the cache and local images have been handled.
        /// </summary>
        protected override void OnClosedRequest()
        {
            base.OnClosedRequest();

            if (IsSaveReportCache)
            {
                // The cache is written first, then any AI images referenced by the report are
                // stored locally.
                _reportManager.SaveReportCache(_reportInfo);
                CheckLocalImages();
            }
            if (ImagesSection != null)
            {
                var items = ImagesSection.TabItems;
                if (items != null)
                {
                    // Each tab item is disposed before the section itself is disposed and dropped
                    // further down.
                    foreach (var item in items)
                    {
                        item.Dispose();
                    }
                }
            }
            IsOpened = false;

            if (_termManager != null)
            {
                _termManager.SelectedTemplateChanged -= OnSelectedTemplateChanged;
                _termManager.SelectTermCompleted -= OnSelectTermCompleted;
            }

            // 移除事件
            if (ImagesSection != null && ImagesSection.RemoteImages != null)
            {
                ImagesSection.RemoteImages.PropertyChanged -= RemoteImages_PropertyChanged;
                ImagesSection.Dispose();
                ImagesSection = null;
            }

            // Runs last, after every step above has finished using _reportInfo and the images.
            _reportManager.RestReportData();
        }

        #region Report Commit or Send or Preview

        /// <summary>
        /// Looks at each image in the report's ReportImages list whose value contains a '-'. For
        /// example, a value "x-y.jpg" is checked at AccountIdFolder/ExamRecords/&lt;exam
        /// id&gt;/AIDiagnosisImages/x-y.jpg and stored from its image buffer only if that file is
        /// absent. Values without a dash, and empty values, are skipped.
        /// </summary>
        private void CheckLocalImages()
        {
            if (_reportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
            {
                var ieValue = _reportInfo.ElementValues[ElementTag.ReportImages];
                if (ieValue is ImageListElementValue listValue)
                {
                    foreach (var value in listValue.Value)
                    {
                        if (!string.IsNullOrEmpty(value.Value) && value.Value.Contains("-"))
                        {
                            var path = Path.Combine(_platformManager.AccountIdFolder, "ExamRecords", _examRecord.Id, "AIDiagnosisImages", value.Value);
                            if (!File.Exists(path))
                            {
                                var img = new AIDiagnosisImage(value.Value, value.ImageBuffer.GetBytes(), _examRecord.Id);
                                _localDataManager.Store(img);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the term template's categories from the manager's selected template and selects
        /// the first one, or null if there are none. When the selected template is null, the
        /// current categories are kept.
        /// </summary>
        private void OnSelectedTemplateChanged(object sender, EventArgs e)
        {
            var mng = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            if (mng.SelectedTemplate != null)
            {
                TermDiagnose.TermTemplate.Categories.Clear();
                foreach (var item in mng.SelectedTemplate.Categories)
                {
                    TermDiagnose.TermTemplate.Categories.Add(
                        new TermCategoryViewModel(item, TermDiagnose.TermTemplate));
                }
                TermDiagnose.TermTemplate.SelectedCategory = TermDiagnose.TermTemplate.Categories.FirstOrDefault();
            }
        }

        // 描述与结论合并
        private void OnSelectTermCompleted(object sender, TermSelectedArgs e)
        {
            if (ReportDescription == null)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();

            foreach (var item in e.Descriptions)
            {
                sb.Append(item).Append("\r\n");
            }

            foreach (var item in e.Summarys)
            {
                sb1.Append(item).Append("\r\n");
            }

            var currentDescription = sb.ToString().TrimEnd();
            var originDescription = ReportDescription.Value;
            ReportDescription.Value = String.IsNullOrWhiteSpace(originDescription) ? currentDescription : originDescription + "\r\n" + currentDescription;

            var currentSummarys = sb1.ToString().TrimEnd();
            var originSummarys = ReportSummary.Value;
            ReportSummary.Value = String.IsNullOrWhiteSpace(originSummarys) ? currentSummarys : originSummarys + "\r\n" + currentSummarys;
        }

        /// <summary>Raised once the report data from the server is in (the report page then marks its images).</summary>
        public event EventHandler ReportInitFinished;

        /// <summary>
        /// get the latest erm info and images from server
        /// </summary>
        private async void InitializeReport()
        {
            // _isReportInitializing is set before IsBusy so that a remote-image busy change raised
            // during the fetch keeps the page busy.
            try
            {
                _isReportInitializing = true;
                IsBusy = true;
                if (_examRecord != null)
                {
                    // The server fetch runs on a worker thread so the UI is not blocked. IsBusy is
                    // cleared in finally even when it throws, unless the remote images still load.
                    await Task.Run(() => { _reportManager.InitializeReportDataFromServer(_examRecord); });
                }

                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                if (platformManager.LoginSource != Protocol.Infrastructures.LoginSource.PersonalComputer)
                {
                    // Outside PC, the image tabs are marked with the report's image list right
                    // after the fetch; on PC, marking follows CurrentElement instead.
                    UpdateImagesSelectedState(_reportInfo.ElementValues[ElementTag.ReportImages]);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("InitializeReport exception: {0}", e));
            }
            finally
            {
                _isReportInitializing = false;
                // Stays busy while the remote images are still loading;
                // RemoteImages_PropertyChanged clears it once they finish.
                IsBusy = ImagesSection?.RemoteImages.IsBusy == true;
                ReportInitFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        private void RemoteImages_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the remote tab's busy state is forwarded, and the page stays busy while the
            // report data still loads. This is what makes Commit, Save and image selection refuse
            // while remote images load.
            if (e.PropertyName == nameof(IsBusy))
            {
                this.IsBusy = _isReportInitializing || ImagesSection.RemoteImages.IsBusy;
            }
        }


        /// <summary>
        /// Passes this editor's ReportInfo and null to the report manager and completes when the
        /// manager's update does.
        /// </summary>
        public async Task UpdateRemoteImages()
        {
            await _reportManager.UpdateRemoteImagesAsync(ReportInfo, null);
        }

        /// <summary>
        /// Refuses while busy. The button is disabled for the whole attempt and re-enabled in
        /// finally, whether the commit was declined, finished or threw.
        /// </summary>
        private async void Commit(object obj)
        {
            try
            {
                if (IsBusy)
                {
                    _uiManager.ShowHintMessage(IUS.Common.Utilities.TranslateHelper.Translate("ResourceNotLoaded"));
                    return;
                }

                CommitCommand.IsEnabled = false;

                // A confirmation is asked only when a ReportImages entry exists and holds no
                // images. For example, a null value or an ImageListElementValue with zero items
                // prompts, while a missing key never does. Answering No returns before anything is
                // uploaded.
                if (_reportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
                {
                    var imagesEv = _reportInfo.ElementValues[ElementTag.ReportImages];
                    bool isExist = imagesEv != null;
                    if (imagesEv is ImageListElementValue imageList)
                    {
                        isExist = imageList.Value.Any();
                    }

                    if (!isExist)
                    {
                        if (!await ConfirmWithMessageBox(IUS.Common.Utilities.TranslateHelper.Translate("ContinueWithoutImageConfirmation")))
                        {
                            return;
                        }
                    }
                }

                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();

                // IsSaveReportCache is still true here unless it was changed from outside, so the
                // uploader normally receives false.
                _reportManager.ReportUploader.Upload(_reportManager.ReportData, !IsSaveReportCache);

                if (platformManager.LoginSource == Protocol.Infrastructures.LoginSource.MobileDevice)
                {
                    // Only a mobile login marks the modal result as Submit; other sources close
                    // without a result.
                    Result = ModalPageResult.Submit;
                }
                // Called with IsSaveReportCache unchanged, so the cache is normally written during
                // the close.
                OnClosedRequest();
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("OnUploadExecute exception: {0}", e));
            }
            finally
            {
                CommitCommand.IsEnabled = true;
            }

        }

        /// <summary>
        /// Needs only a template; the preview page is given the same ReportInfo object that is
        /// being edited.
        /// </summary>
        private async void Preview(object obj)
        {
            if (_reportInfo.Template == null)
            {
                _uiManager.ShowHintMessage("PleaseSelectReportTemplate");
                return;
            }
            var previewPageVm = new NewPreviewReportPageViewModel(_reportInfo);

            await _uiManager.ShowPageAsync<INewPreviewReportPageViewModel>(previewPageVm, false, false);
        }

        /// <summary>
        /// Refuses while busy. On inspection versions, disk space is checked first, but its warning
        /// does not stop the save.
        /// </summary>
        private void Save(object obj)
        {
            if (IsBusy)
            {
                _uiManager.ShowHintMessage(IUS.Common.Utilities.TranslateHelper.Translate("ResourceNotLoaded"));
                return;
            }

            var config = AppManager.Instance.GetManager<IClientConfigurationManager>();
            if (config.IsInspectionVersion)
            {
                //计算软件磁盘剩余可用空间
                CheckHardDiskLeftSpace();
            }

            // update selected templates property
            _reportInfo.Template = _selectedReportTemplate;

            _reportManager.SaveReport(_reportInfo);
            _uiManager.ShowHintMessage("SaveSuccess");
            // Cleared before closing so OnClosedRequest skips SaveReportCache and CheckLocalImages
            // after a save.
            IsSaveReportCache = false;
            OnClosedRequest();
        }

        //计算软件磁盘剩余可用空间
        private void CheckHardDiskLeftSpace()
        {
            // The count is in MiB. For example, 150 warns and 201 does not. A drive that is not
            // found yields 0, which also warns.
            long count = GetHardDiskFreeSpace("c");
            if (count <= 200L)
            {
                _uiManager.ShowMessageBoxAsync("HardDiskNotEnough", "HardDiskForSaveIsNotEnough",
                            IUS.Common.Client.Enums.MessageBoxButtonEnum.Ok);
            }
        }

        /// <summary>
        /// Appends ":\" to the letter and compares it with each drive name in upper case, so "c"
        /// matches "C:\". TotalFreeSpace in bytes is divided by 1024 twice, so 5,368,709,120 bytes
        /// gives 5120. With no match, 0 is returned.
        /// </summary>
        private long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            long freeSpace = 0;
            str_HardDiskName = str_HardDiskName + @":\";
            global::System.IO.DriveInfo[] drives = global::System.IO.DriveInfo.GetDrives();
            foreach (global::System.IO.DriveInfo drive in drives)
            {
                if (drive.Name.ToUpper() == str_HardDiskName.ToUpper())
                {
                    //剩余空间
                    freeSpace = drive.TotalFreeSpace / 1024 / 1024;
                }
            }
            return freeSpace;

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// A null template returns before anything is cleared, so the current header, body and
        /// footer stay as they are. Otherwise each collection is cleared and then refilled in
        /// order.
        /// </summary>
        private void InitializeBlocks(IReportTemplateDocument reportTemplateDocument)
        {
            if (reportTemplateDocument == null)
            {
                return;
            }

            Headers.Clear();
            InitBlocks(reportTemplateDocument.Header, Headers);

            Blocks.Clear();
            InitBlocks(reportTemplateDocument.Blocks, Blocks);

            Footers.Clear();
            InitBlocks(reportTemplateDocument.Footer, Footers);

        }

        /// <summary>
        /// Paragraphs, tables, image lists and atlas elements each get their own view model; any
        /// other element type adds nothing. Every view model gets _reportInfo (or its value), so
        /// edits go straight into the report's element values.
        /// </summary>
        private void InitBlocks(IReadOnlyList<IBlockElement> blockElements, ObservableCollection<IBlockViewModel> blocks)
        {
            foreach (var el in blockElements)
            {
                if (el is Paragraph paragraph)
                {
                    ParagraphViewModel vm = new ParagraphViewModel(paragraph, _reportInfo);
                    blocks.Add(vm);
                }
                else if (el is RTTable rtTable)
                {
                    var vm = new RETableViewModel(rtTable, _reportInfo);
                    blocks.Add(vm);
                }
                else if (el is InputImageList inputImageList)
                {
                    // Gets, creates or replaces the value under the list's tag; the cast yields
                    // null when that value is not an ImageListElementValue.
                    var le = GetImageListElementValue(_reportInfo, inputImageList) as ImageListElementValue;

                    var vm = new REInputImageListViewModel(inputImageList, le, _isImageListIndexVisible);

                    // Only the first image list built sets the width; later lists leave it
                    // unchanged.
                    if (_imageListWidth == 0)
                    {
                        // use default width
                        _imageListWidth = Math.Max(vm.ImageWidth, 1);
                    }

                    blocks.Add(vm);
                }
                else if (el is AtlasElement atlasElement)
                {
                    var le = GetAtlasElementValue(_reportInfo, atlasElement) as ImageListElementValue;
                    var vm = new AtlasViewModel(atlasElement, le);
                    blocks.Add(vm);
                }
            }
        }

        /// <summary>
        /// Returns null when the report or the tag is null. A missing entry gets the element's
        /// default added. An existing null, or a value whose ValueType differs from the default's,
        /// is overwritten with the default, so a value of another type under the list's tag is
        /// replaced rather than reused.
        /// </summary>
        private IElementValue GetImageListElementValue(ReportInfo reportInfo, InputImageList inputImageList)
        {
            IElementValue elementValue = null;

            var tag = inputImageList.Tag;

            if (reportInfo != null && tag != null)
            {
                // get  or add it, double check for null value.
                if (reportInfo.ElementValues.ContainsKey(tag))
                {
                    elementValue = reportInfo.ElementValues[tag];
                    var defaultElementValue = inputImageList.GetDefaultValue();
                    // replace unaccepted value by user.
                    // because of the element or datasource changed after report element values had received.
                    if (elementValue == null || elementValue.ValueType != defaultElementValue.ValueType)
                    {
                        elementValue = defaultElementValue;
                        reportInfo.ElementValues[tag] = defaultElementValue;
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

        /// <summary>
        /// Follows the same get, add or replace rule as GetImageListElementValue, applied to an
        /// atlas element's tag and default value.
        /// </summary>
        private IElementValue GetAtlasElementValue(ReportInfo reportInfo, AtlasElement inputImageList)
        {
            IElementValue elementValue = null;

            var tag = inputImageList.Tag;

            if (reportInfo != null && tag != null)
            {
                // get  or add it, double check for null value.
                if (reportInfo.ElementValues.ContainsKey(tag))
                {
                    elementValue = reportInfo.ElementValues[tag];
                    var defaultElementValue = inputImageList.GetDefaultValue();
                    // replace unaccepted value by user.
                    // because of the element or datasource changed after report element values had received.
                    if (elementValue == null || elementValue.ValueType != defaultElementValue.ValueType)
                    {
                        elementValue = defaultElementValue;
                        reportInfo.ElementValues[tag] = defaultElementValue;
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

        /// <summary>
        /// Shows a Yes/No box with the translated "Warning" title and returns true only for Yes.
        /// </summary>
        private async Task<bool> ConfirmWithMessageBox(string message)
        {
            var title = IUS.Common.Utilities.TranslateHelper.Translate("Warning");
            var result =
                await _uiManager.ShowMessageBoxAsync(title, message, IUS.Common.Client.Enums.MessageBoxButtonEnum.YesNo);

            return result == IUS.Common.Client.Enums.MessageBoxResult.Yes;
        }

        #endregion

        #region Images

        /// <summary>
        /// Passes null when there is no current element or it is not an input element.
        /// </summary>
        private void UpdateImagesSelectedState()
        {
            IElementValue elementValue = null;
            if (CurrentElement is IInputElementViewModel inputElementViewModel)
            {
                elementValue = inputElementViewModel.GetElementValue();
            }

            UpdateImagesSelectedState(elementValue);
        }

        /// <summary>
        /// The same value is pushed to the remote, local, OB graph and worksheet tabs, so all four
        /// mark their images against it.
        /// </summary>
        private void UpdateImagesSelectedState(IElementValue elementValue)
        {
            ImagesSection.RemoteImages.SetReportElementValue(elementValue);
            ImagesSection.LocalImages.SetReportElementValue(elementValue);
            ImagesSection.OBGraphes.SetReportElementValue(elementValue);
            ImagesSection.Worksheets.SetReportElementValue(elementValue);
        }

        #endregion
    }
}
