/*
 * Backs the page where a report for one exam record is edited, saved, committed, previewed and
 * closed. The constructor gets the managers, subscribes to diagnosis-term events and wires the
 * commands, and by default starts InitializeAsync. InitializeAsync loads a ReportEditor and builds
 * every section view model over its one shared ReportData. Save, Commit and closing all go through
 * GetReportInfo, which first calls PrepareReport so the report view model matches the selected
 * template, then gathers the section values into a ReportInfo. A report that was never saved is
 * cached as a draft on close, and Dispose removes the term-manager subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.ConfigModel.Parameters;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Info;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate.Sections;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm.Args;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section;
using Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.ViewModels;
using Alsaren.vCloud.Infrastructure.Client.Common.Constants;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.ComponentModel;
using Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels
{
    /// <summary>
    /// Sections are null until InitializeAsync finishes, so commands and handlers that read them
    /// assume initialization has completed.
    /// </summary>
    public class ReportEditorPageViewModel : ReportPageViewModelBase, IReportEditorPageViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly IReportManager _reportManager;
        private readonly ISystemManager _systemManager;
        /// <summary>
        /// Null when a new report is being written; in that case GetReportInfo generates a fresh Id
        /// and uses the current time as CreateTime.
        /// </summary>
        private readonly ReportInfo _reportInfo;
        private readonly ExamRecord _examRecord;
        /// <summary>
        /// Assigned only in InitializeAsync; Save, SaveAs, GetPatientInfo and OnClosedRequest all
        /// depend on it being set.
        /// </summary>
        private ReportEditor _reportEditor;
        private readonly IDiagnosisTermManager _termManager;
        /// <summary>
        /// Queues calls from ProcessSelectedRemoteImages so each one runs after the previous one
        /// finishes instead of overlapping.
        /// </summary>
        private readonly SequenceExecutor<object> _sequenceExecutor = new SequenceExecutor<object>(nameof(ProcessSelectedRemoteImagesQueue));

        private string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // Raises the change notification only when the value actually changes.
                if (_title == value)
                    return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// True until the report is saved by Save or SaveAs; while true, closing the page stores
        /// the current content with SaveReportCache.
        /// </summary>
        private bool _isNew;

        public ExamRecord Record
        {
            get { return _examRecord; }
        }

        public ReportTitleSectionViewModel ReportTitleSection { get; private set;}

        public PatientInfoSectionViewModel PatientInfoSection { get; private set;}

        public ReportPatientInfoViewModel PatientInfoViewModel { get; private set; }

        public ReportTemplateSectionViewModel ReportTemplateSection {get; private set;}

        public DescriptionSectionViewModel DescriptionSection { get; private set; }

        public SummarySectionViewModel SummarySection { get; private set; }

        public ReportImageTabControlViewModel ImagesSection { get; private set; }

        public ICommand PreviewCommand { get; private set; }

        public ICommand SelectImagesCommand {get; private set;}

        public ICommand SelectTermsCommand {get; private set;}

        public TermsViewModel TermDiagnose { get; private set;}

        public ICommand CommitCommand { get; private set;}

        public ICommand SaveCommand { get; private set; }

        public bool OpenInDisplayWindow { get; set; }

        public ReportEditorPageViewModel(ExamRecord examRecord, ReportInfo reportInfo = null, bool needInitialize = true)
        {
            // A missing reportInfo marks the report as new; a passed one overrides the report info
            // loaded by the editor in InitializeAsync.
            this._isNew = reportInfo == null;
            this._reportInfo = reportInfo;
            this.Title = examRecord?.PatientName;
            this._examRecord = examRecord;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _reportManager = AppManager.Instance.GetManager<IReportManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            // These subscriptions are removed in Dispose; without that, the term manager keeps
            // this page alive and keeps raising its handlers.
            _termManager.SelectedTemplateChanged += OnSelectedTemplateChanged;
            _termManager.SelectTermCompleted += OnSelectTermCompleted;

            PreviewCommand = new ButtonCommand(Preview, "Preview");
            SelectImagesCommand = new RelayCommand(OnShowSelectImage);
            SelectTermsCommand = new ButtonCommand(OnShowSelectTerm, string.Empty);
            CommitCommand = new ButtonCommand(Commit, "Commit");
            SaveCommand = new ButtonCommand(Save, "Save");
            // With needInitialize false the caller must await InitializeAsync itself before using
            // the sections or commands.
            if(needInitialize)
                Initialize();
        }


        /// <summary>
        /// Runs as async void from the constructor, so a failure can only be logged; IsBusy is
        /// cleared in every case.
        /// </summary>
        private async void Initialize()
        {
            try
            {
                IsBusy = true;
                await this.InitializeAsync();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Initialize report editor ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task InitializeAsync()
        {
            var reportManager = AppManager.Instance.GetManager<IReportManager>();
            // The editor supplies the ReportData that every section below shares, so edits in one
            // section are seen by the others.
            _reportEditor = await reportManager.InitializeReportEditor(_examRecord.Id);

            if (_reportInfo != null)
            {
                _reportEditor.ReportData.ReportInfo = _reportInfo;
            }
            this.ReportTemplateSection = new ReportTemplateSectionViewModel(_reportEditor.ReportData);
            this.ReportTitleSection = new ReportTitleSectionViewModel(_reportEditor.ReportData);
            // ReportTemplateSection must be built first, because the patient section takes its
            // gestational-age flag from it.
            this.PatientInfoSection = new PatientInfoSectionViewModel(_reportEditor.ReportData, ReportTemplateSection.HasUserDefinedGestationalAge);
            this.DescriptionSection = new DescriptionSectionViewModel(_reportEditor.ReportData);
            this.SummarySection = new SummarySectionViewModel(_reportEditor.ReportData);
            this.ImagesSection = new ReportImageTabControlViewModel(_reportEditor.ReportData);
            this.TermDiagnose = new TermsViewViewModel();
            this.PatientInfoViewModel = new ReportPatientInfoViewModel(_reportInfo);
            //select the latest report template
            UpdateReportTemplateInfo();

            // The sections are replaced after the view may already be bound, so each one is
            // announced again for the bindings to refresh.
            OnPropertyChanged(() => ReportTitleSection);
            OnPropertyChanged(() => ReportTemplateSection);
            OnPropertyChanged(() => PatientInfoSection);
            OnPropertyChanged(() => DescriptionSection);
            OnPropertyChanged(() => SummarySection);
            OnPropertyChanged(() => ImagesSection);
            OnPropertyChanged(() => TermDiagnose);
            // Handlers are attached last, once every section they read is in place.
            ImagesSection.RemoteImages.PropertyChanged += RemoteImages_PropertyChanged;
            ReportTemplateSection.PropertyChanged += ReportTemplateSection_PropertyChanged;
        }

        void RemoteImages_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mirrors the remote-image busy state onto this page while remote images load.
            if (e.PropertyName == nameof(IsBusy))
                IsBusy = ImagesSection.RemoteImages.IsBusy;
        }

        private void Save(object args)
        {
            var reportInfo = GetReportInfo();
            // GetReportInfo may return null after an error, and then nothing is saved and the
            // page stays open.
            if (reportInfo == null)
                return;
            _reportEditor.Save(reportInfo);
            _uiManager.ShowHintMessage("SaveSuccess");
            // Clearing the new flag keeps OnClosedRequest from writing this saved report into the
            // draft cache.
            this._isNew = false;
            OnClosedRequest();
        }

        /// <summary>
        /// after see remote report and save as local report the report data is use memory cache need
        /// </summary>
        public void  SaveAs(string recordId)
        {
            // Marks the report as saved and drops the cached data kept for the given record.
            _uiManager.ShowHintMessage("ReportSaved");
            this._isNew = false;
            _reportEditor.CleanReportCache(recordId);
        }

        public void ProcessSelectedRemoteImages()
        {
            // The queued action returns true and only forwards to the report view model; the
            // executor sets the order of calls.
            _sequenceExecutor.Add(o =>
            {
                this.ReportViewModel.ProcessSelectedRemoteImages();
                return true;
            });
        }

        private void OnSelectTermCompleted(object sender, TermSelectedArgs e)
        {
            // Each selected description and summary is followed by CRLF, and the trailing break is
            // trimmed. For example, descriptions "A" and "B" give "A\r\nB"; if the description box
            // already holds "X" the result is "X\r\nA\r\nB", otherwise it becomes "A\r\nB".
            var condition = new StringBuilder();
            var summary = new StringBuilder();
            foreach (var description in e.Descriptions)
            {
                condition.Append(description).Append("\r\n");
            }

            foreach (var sum in e.Summarys)
            {
                summary.Append(sum).Append("\r\n");
            }
            var conditions = condition.ToString().TrimEnd();
            var currDescription = DescriptionSection.Text;
            DescriptionSection.Text = string.IsNullOrWhiteSpace(currDescription)
                                    ? conditions
                                    : $"{currDescription}\r\n{conditions}";
            var summarys = summary.ToString().TrimEnd();
            var currSummary = SummarySection.Text;
            SummarySection.Text = string.IsNullOrWhiteSpace(currSummary)
                                ? summarys
                                : $"{currSummary}\r\n{summarys}";
        }

        private ReportInfo GetReportInfo()
        {
            try
            {
                // Reinitializes the report view model so the image, OB graph and worksheet data
                // read below match the current template.
                PrepareReport();
                //Find the age
                var age = PatientInfoSection.PatientInfos.FirstOrDefault(i => i.PatientInfoType == PatientInfoType.Age);
                // Missing age row yields 0; a value that Convert.ToInt32 cannot convert throws and
                // ends in the catch below.
                var age_value = age == null ? 0 : Convert.ToInt32(age.GetValue());

                // ExamDate must exist and hold a DateTime; otherwise the cast in the initializer
                // throws and the method returns null.
                var examDate = PatientInfoSection.PatientInfos.FirstOrDefault(i => i.PatientInfoType == PatientInfoType.ExamDate);

                var info = new ReportInfo
                {
                    Id = _reportInfo == null ? IdHelper.Generate<string>() : _reportInfo.Id,
                    Title = ReportTitleSection.SelectedTitle,
                    RecordId = _examRecord.Id,
                    TerminalName = _examRecord.TerminalDescription,
                    ExamId = _examRecord.ExamId,
                    AccessionNumber = _examRecord.AccessionNumber,
                    Age = age_value,
                    PatientInfo = GetPatientInfo(),
                    OperatorPhysician = GetPatientInfoValue(PatientInfoType.Operator),
                    PerformingPhysician = GetPatientInfoValue(PatientInfoType.PerfPhysician),
                    ReferringPhysician = GetPatientInfoValue(PatientInfoType.RefPhysician),
                    ExamDate = (DateTime)examDate.GetValue(),
                    UpdateTime = DateTime.Now,
                    CreateTime = _reportInfo?.CreateTime ?? DateTime.Now,
                    Descriptions = DescriptionSection.Text,
                    Summaries = SummarySection.Text,
                    Images = ReportViewModel.ImageSectionData.ToList(),
                    CreateUserId = _reportEditor.ReportData.ReportInfo.CreateUserId
                };
                var platform = AppManager.Instance.GetManager<IPlatformManager>();
                // The template name is stored only when the user logged in from a personal
                // computer.
                if (platform.LoginSource == LoginSource.PersonalComputer)
                {
                    info.Template = ReportTemplateSection.SelectedTemplate.Name;
                }
                // Images holds the image section first, then the OB graph data, then the worksheet
                // data, in that order.
                info.Images.AddRange(ReportViewModel.OBGraphSectionData);
                info.Images.AddRange(ReportViewModel.WorksheetSectionData);
                info.DigitalSignature = ReportViewModel.DigitalSignatueSource;

                return info;
            }
            catch(Exception e)
            {
                Logger.WriteLineError($"Get report info error: {e}");
                return null;
            }
        }

        private string GetPatientInfoValue(PatientInfoType patientInfoType)
        {
            // Returns an empty string both when the field is absent and when its value is null.
            var patient = PatientInfoSection.PatientInfos.FirstOrDefault(i => i.PatientInfoType == patientInfoType);
            if (patient == null)
                return string.Empty;
            return patient.GetValue() == null ? string.Empty : patient.GetValue().ToString();
        }

        public PatientInfo GetPatientInfo()
        {
            // Changes the PatientInfo object held by the editor's ReportData in place rather than
            // a copy of it.
            PatientInfo patientInfo = _reportEditor.ReportData.ReportInfo.PatientInfo;
            var     name = GetPatientInfoValue(PatientInfoType.Name);
            if (!string.IsNullOrEmpty(name))
            {
                var nameFormat = _systemManager.GetParameter<EnumStringParameter>("NameFormat");
                string firstName = null, lastName = null;
                // The name is split on spaces with empty parts dropped. With "Family First" the
                // first part is the last name; otherwise it is the first name. The second part is
                // used only when there are exactly two parts, so "A B" gives two names, while "A B
                // C" sets only the first part and leaves the other name null.
                var nameArray = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (nameFormat != null && nameFormat.Value == "Family First")
                {
                    if (nameArray.Length >= 1)
                    {
                        lastName = nameArray[0];

                        if (nameArray.Length == 2)
                        {
                            firstName = nameArray[1];
                        }
                    }
                }
                else
                {
                    if (nameArray.Length >= 1)
                    {
                        firstName = nameArray[0];


                        if (nameArray.Length == 2)
                        {
                            lastName = nameArray[1];
                        }
                    }
                }
                patientInfo.LastName = lastName;
                patientInfo.FirstName = firstName;
            }
            // A Default gender is stored as null, otherwise IsMale is true only for Male.
            if (PatientInfoSection.PatientInfos.FirstOrDefault(i => i.PatientInfoType == PatientInfoType.Gender) is GenderPatientInfoViewModel genderPatientInfo)
                    patientInfo.IsMale = genderPatientInfo.Value == GenderType.Default ? default(bool?) : (bool?)(genderPatientInfo.Value == GenderType.Male);
            
            // Gestational age is stored in days and is updated only when OB info exists and the
            // template lets the user enter it.
            if (patientInfo.PatientObInfo != null && ReportTemplateSection.HasUserDefinedGestationalAge)
            {
                if (!PatientInfoSection.GestationalAgeWeek.Value.HasValue)
                {
                    patientInfo.PatientObInfo.GestationalAge = 0;
                }
                else
                {
                    // Weeks times seven plus days: 12 weeks and 3 days gives 12 * 7 + 3 = 87. With
                    // no week value the total starts at 0 and only the days are added.
                    patientInfo.PatientObInfo.GestationalAge = PatientInfoSection.GestationalAgeWeek.Value * 7;
                }

                if (PatientInfoSection.GestationalAgeDay.Value.HasValue)
                    patientInfo.PatientObInfo.GestationalAge = patientInfo.PatientObInfo.GestationalAge + PatientInfoSection.GestationalAgeDay.Value;
            }
            return patientInfo;
        }

        private void ReportTemplateSection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new template changes both the report layout and whether the gestational-age fields
            // apply, so both are refreshed.
            if (e.PropertyName == nameof(ReportTemplateSection.SelectedTemplate))
            {
                UpdateReportTemplateInfo();
                PatientInfoSection.UpdateGestationalAge(ReportTemplateSection.HasUserDefinedGestationalAge);
            }
        }

        private async void Commit(object o)
        {
            try
            {
                // Called before the image check so ImageSectionData reflects the currently
                // selected template.
                PrepareReport();

                //check images
                if (!ReportViewModel.ImageSectionData.Any())
                {
                    // With no images the user must confirm before going on; answering anything but
                    // Yes cancels the commit.
                    if (!(await ConfirmWithMessageBox(TranslateHelper.Translate("ContinueWithoutImageConfirmation"))))
                    {
                        return;
                    }
                }
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                if (platformManager.OSType == OSType.PC)
                {
                    // On PC the auto-finish settings page is shown before upload unless the
                    // NoLongerShownSettingPage setting is true.
                    var noLongerShownSettingPage = _systemManager.GetValue<bool>("NoLongerShownSettingPage", false);
                    if (!noLongerShownSettingPage)
                    {
                        await _uiManager.ShowPageAsync<IAutoFinishRecordSettingViewModel>(
                            new AutoFinishRecordSettingViewModel(), needPopupInContainer: true);
                    }
                }
                // The IDs of the selected exam data are sent together with the report info in the
                // same upload call.
                var terminalDataIds = ReportViewModel.SelectedExamDatas.Select(d => d.Id).ToList();  
                var reportInfo = GetReportInfo();
                if (reportInfo == null)
                    return;
                _reportManager.ReportUploader.Upload(terminalDataIds, reportInfo);
                
                // The page closes only after an upload is started; a null report info or an
                // exception leaves it open.
                OnClosedRequest();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnUploadExecute exception: {ex}");
            }
        }

        private async Task<bool> ConfirmWithMessageBox(string message)
        {
            var title = TranslateHelper.Translate("Warning");
            var result = await _uiManager.ShowMessageBoxAsync(title, message,
                MessageBoxButtonEnum.YesNo);
            // Only a Yes answer counts as confirmation; No or any other result returns false.
            return result == Common.Enums.MessageBoxResult.Yes;
        }

        public async void Preview(object o)
        {
            // A null argument means the preview does not reinitialize the editor.
            var needInitializeEditor = (bool?)o ?? false;
            var previewReportPageViewModel = new PreviewReportPageViewModel(this, needInitializeEditor);
            await _uiManager.ShowPageAsync<IPreviewReportPageViewModel>(previewReportPageViewModel, needPopupInContainer: true);
        }

        private async void OnShowSelectImage()
        {
            // The images section itself serves as the selection page's view model, so selections
            // apply to it directly.
            await _uiManager.ShowPageAsync<ISelectReportImagesPageViewModel>(ImagesSection, needPopupInContainer: true);
        }

        private async void OnShowSelectTerm(object o)
        {
            var termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            // Earlier selections are cleared first; the Description argument marks this selection
            // as a description, any other value marks it as not one.
            termManager.ClearSelectTermItems();
            termManager.IsDescription = o.ToString().Equals("Description");
            await _uiManager.ShowPageAsync<Plugins.DiagnosisTerm.Interfaces.ITermCarouselPageViewModel>(
                TermDiagnose, needPopupInContainer: true);
        }

        public void PrepareReport(bool downloadRemoteImages = false)
        {
            // Rebuilds the report view model from the current template and this page; remote
            // images are downloaded only when requested.
            ReportViewModel.Initialize(ReportTemplateInfo, this, downloadRemoteImages);
        }

        private void UpdateReportTemplateInfo()
        {
            // Does nothing until the template section exists and has a selection.
            if (ReportTemplateSection?.SelectedTemplate != null)
            {
                ReportTemplateInfo = ReportTemplateSection.SelectedTemplate;
                OnPropertyChanged(() => ReportTemplateInfo);

                // First requires the template to contain a ReportTitle section and throws if none
                // is present.
                if (ReportTemplateInfo.Sections.First(s => s.SectionType == ReportSectionType.ReportTitle)
                    is ReportTitleSection titleSection)
                {
                    var titleInfo = titleSection.ReportTitels.FirstOrDefault(t => t.ReportTitleType == ReportTitleType.Title);
                    // An empty title line is filled with the exam record's organization
                    // description.
                    if (titleInfo != null && string.IsNullOrEmpty(titleInfo.Value))
                        titleInfo.Value = _examRecord.OrgnizationDescription;
                }
            }
        }

        private void OnSelectedTemplateChanged(object sender, EventArgs e)
        {
            var termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            if (termManager.SelectedTemplate != null)
            {
                // Rebuilds the term categories from the newly selected template and selects the
                // first one, or null when the template has none.
                TermDiagnose.TermTemplate.Categories.Clear();
                foreach (var category in termManager.SelectedTemplate.Categories)
                {
                    TermDiagnose.TermTemplate.Categories.Add(new Plugins.DiagnosisTerm.ViewModels.TermCategoryViewModel(category, TermDiagnose.TermTemplate));
                }
                TermDiagnose.TermTemplate.SelectedCategory = TermDiagnose.TermTemplate.Categories.FirstOrDefault();
            }
        }

        protected override void OnClosedRequest()
        {
            // Stops listening to template changes before the sections are torn down.
            ReportTemplateSection.PropertyChanged -= ReportTemplateSection_PropertyChanged;
            PatientInfoSection.Dispose();
            base.OnClosedRequest();

            // A report never saved through Save or SaveAs is cached as a draft when the page
            // closes, if its info can still be collected.
            if (_isNew)
            {
                var reportInfo = GetReportInfo();
                if(reportInfo != null)
                    _reportEditor.SaveReportCache(reportInfo);
            }

            // Disposed last because GetReportInfo above still reads the report view model's data.
            ReportViewModel?.Dispose();
        }

        public override void Dispose()
        {
            // Removes the subscriptions added in the constructor before the base class cleans up.
            _termManager.SelectedTemplateChanged -= OnSelectedTemplateChanged;
            _termManager.SelectTermCompleted -= OnSelectTermCompleted;
            base.Dispose();
        }
    }
}
