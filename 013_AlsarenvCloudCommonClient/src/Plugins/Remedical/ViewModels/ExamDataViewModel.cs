/*
 * Wraps one ExamData record as a bindable item for an exam image list. It exposes the record's
 * values, translated location text, AI-diagnosis state and masked patient details. It forwards the
 * record's change events as property notifications on the platform's main dispatcher. Selection
 * works both ways with a report element: SetImageElementValue attaches an IElementValue and
 * derives IsSelected from it, and later element changes keep IsSelected in step. A change made
 * through the IsSelected setter writes this exam's preview image into that element or removes it.
 * The methods that only mirror the element write the backing field directly, so they never loop
 * back into it.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Carotid3D;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Setting;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{

    /// <summary>
    /// Item view model for one exam image. All managers are taken from the AppManager singleton in
    /// the constructor. The ExamData events are hooked there as well, so the wrapped record must
    /// not be null.
    /// </summary>
    public class ExamDataViewModel : ViewModel
    {
        private readonly ExamData _examData;
        private readonly IPlatformManager _platformManager;
        private readonly IExamRecordManager _examRecordManager;
        private readonly IAccountManager _accountManager;
        private readonly ISystemManager _systemManager;
        /// <summary>
        /// Fetched in the constructor but not read by any method here.
        /// </summary>
        private IExamDataManager examDataManager;
        /// <summary>
        /// Backing field for IsSelected. SetSelected, SetSelectedState, SetImageElementValue and
        /// the element handlers write it directly so that OnIsSelectedChanged does not run.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// When true, download, preview and AI notifications are raised only if this exam belongs
        /// to the currently selected exam record.
        /// </summary>
        private readonly bool _hostIsRemedical;
        /// <summary>
        /// Report element that selection is mirrored into. It is either a single FileImageValue or
        /// an ImageListElementValue, and it stays null until SetImageElementValue is called.
        /// </summary>
        private IElementValue _elementValue;
        /// <summary>
        /// The "AIDiagnosis" system parameter. It may be null, and GetAIDiagnosisStatus then
        /// reports Default.
        /// </summary>
        private readonly BoolParameter _aiDiagnosis;
        private bool _isShowAILabel;
        private bool _ifShowQCLogo;

        private readonly IvCloudClientManager _vCloudClientManager;
        public string Id
        {
            get
            {
                return _examData.Id;
            }
        }
        public Carotid3DIconViewModel Carotid3DIcon { get; }
        /// <summary>
        /// Translated on every read, so it follows the current UI language.
        /// </summary>
        public string Application
        {
            get
            {
                string s = _examData.Application;
                return s.Translate();
            }
        }
        /// <summary>
        /// Null when the record has no CarotidInfo. Otherwise it is the enum name of the scan type,
        /// untranslated.
        /// </summary>
        public string CarotidType
        {
            get
            {
                CarotidInfo carotidInfo = _examData.CarotidInfo;

                return carotidInfo?.CarotidScanType.ToString();
            }
        }
        public byte[] PreviewImageBytes
        {
            get
            {
                return _examData.PreviewImageBytes;
            }
        }
        public DownloadState DownloadState
        {
            get
            {
                return _examData.DownloadState;
            }
        }
        public bool IsCine
        {
            get
            {
                return _examData.IsMovie;
            }
        }

        public ExamData Model
        {
            get
            {
                return _examData;
            }
        }
        /// <summary>
        /// Only a real change of value raises the notification and runs OnIsSelectedChanged.
        /// Setting it to its current value leaves the bound element untouched.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    this.OnPropertyChanged(() => this.IsSelected);

                    this.OnIsSelectedChanged();
                }
            }
        }
        /// <summary>
        /// DedicatedIndex overrides the record's own index unless it is zero. For example,
        /// DedicatedIndex 0 with record index 5 gives 5, and DedicatedIndex 2 gives 2.
        /// </summary>
        public int Index
        {
            get
            {
                return DedicatedIndex == 0 ? _examData.Index : DedicatedIndex;
            }
        }
        public int DedicatedIndex { get; set; }
        public EnumAiDiagnosisStatus AIDiagnosisStatus
        {
            get
            {
                return GetAIDiagnosisStatus();
            }
        }
        public bool IsShowAILabel
        {
            get
            {
                return _isShowAILabel;
            }
            set
            {
                if (value != _isShowAILabel)
                {
                    _isShowAILabel = value;
                    this.OnPropertyChanged(() => this.IsShowAILabel);
                }
            }
        }
        /// <summary>
        /// The list is rebuilt on each read. Masking therefore reflects the account permission at
        /// the moment of binding.
        /// </summary>
        public IEnumerable<PatienInfoProperty> PatienInfoProperties
        {
            get
            {
                return LoadPatientDetailes(_examData.PatientInfo);
            }
        }
        public ICommand OpenCommand { get; }
        public string ImageLocation { get; }
        public string ThyroidLocation { get;  }

        public bool IfShowQCLogo
        {
            get { return _ifShowQCLogo; }
            set
            {
                if (value != _ifShowQCLogo)
                {
                    _ifShowQCLogo = value;
                    this.OnPropertyChanged(() => this.IfShowQCLogo);
                }
            }
        }

        /// <summary>
        /// Copied from the record once in the constructor. It is not refreshed when the record
        /// changes.
        /// </summary>
        public double CurrentQCScore { set; get; } 
        /// <summary>
        /// Order matters here. Carotid3DIcon is built from the parameter before _examData is
        /// assigned, and the initial AI label state depends on its Open3DCommand being hidden.
        /// </summary>
        public ExamDataViewModel(ExamData examData, bool hostIsRemedical)
        {
            examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _hostIsRemedical = hostIsRemedical;

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _aiDiagnosis = _systemManager.GetParameter<BoolParameter>("AIDiagnosis");
            OpenCommand = new RelayCommand(OnExecuteOpen);

            Carotid3DIcon = new Carotid3DIconViewModel(examData);
            // Goes through the IfShowQCLogo setter, so a true value also raises a property
            // notification.
            if (examData.IfShowQCLogo)
            {
                IfShowQCLogo = true;
            }
            else
            {
                IfShowQCLogo = false;
            }
            if (Carotid3DIcon.Open3DCommand!=null)
            {
                // Assigned to the field rather than the property, so no notification fires during
                // construction. The label shows only when no 3D open button is visible and the
                // record has an AI status other than Null.
                _isShowAILabel = !Carotid3DIcon.Open3DCommand.IsVisible&&examData.AIDiagnosisStatus!=EnumAiDiagnosisStatus.Null;
            }

            _examData = examData;
            CurrentQCScore = _examData.CurrentQCScore;
            this.OnPropertyChanged(() => this.CurrentQCScore);
            _examData.PreviewImageChanged += this.OnPreviewImageChanged;
            _examData.AIDiagnosisStatusChanged += this.OnAIDiagnosisStatusChanged;
            _examData.DownloadStateChanged += this.OnDownloadStateChanged;
            _examData.IfShowQCLogoHandler += _examData_IfShowQCLogoHandler;
            // The location types are tested independently. The breast format fills in translated
            // position and quadrant, the liver case uses only the translated position, and the
            // thyroid case keeps the raw position string in ThyroidLocation when the group is
            // exactly "Thyroid".
            if (_examData.ImageLocation is BreastImageLocationInfo breastInfo)
            {
                ImageLocation = string.Format(TranslateHelper.Translate("BreastLocationFormat"), breastInfo.Position.ToString().Translate(), breastInfo.Quadrant.ToString().Translate());
            }
            if (_examData.ImageLocation is LiverImageLocationInfo liverInfo)
            {
                ImageLocation = string.Format(liverInfo.Position.ToString().Translate());
            }
            if (_examData.ImageLocation is PositionImageLocationInfo thyroidInfo && thyroidInfo.Group=="Thyroid")
            {
                ThyroidLocation = thyroidInfo.Position;
            }
        }

        /// <summary>
        /// Marks the item selected without running OnIsSelectedChanged, so the bound report element
        /// is not modified.
        /// </summary>
        public void SetSelected()
        {
            _isSelected = true;
            this.OnPropertyChanged(() => this.IsSelected);
        }

        /// <summary>
        /// The QC logo follows the record only while this exam is the image currently selected in
        /// the Remedical client. For other exams the event is ignored.
        /// </summary>
        private void _examData_IfShowQCLogoHandler(object sender, EventArgs e)
        {
            if (_examData.Id == _vCloudClientManager.Remedical.SelectedImgId)
            {
                IfShowQCLogo = _examData.IfShowQCLogo;
            }
        }


        /// <summary>
        /// Like SetSelected, this updates only the visual state and bypasses the element-sync logic
        /// in the IsSelected setter.
        /// </summary>
        public void SetSelectedState(bool isSelected)
        {
            _isSelected = isSelected;
            this.OnPropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Binds the report element and derives the initial selection from it. For a single image,
        /// the item is selected when the element's image name equals Id. For a list, it is selected
        /// when any FileImageValue in the list matches. For any other element type, it is
        /// unselected. It subscribes to the matching change event, which DoDispose later removes.
        /// </summary>
        public void SetImageElementValue(IElementValue imageElementValue)
        {
            _elementValue = imageElementValue;

            if(_elementValue is FileImageValue fileImageValue)
            {
                string imageName = GetImageName(fileImageValue);
                _isSelected = this.Id == imageName;
                this.OnPropertyChanged(() => IsSelected);
                _elementValue.ValueChanged += this.OnElementValueChanged;
            }
            else
            {
                if(_elementValue is ImageListElementValue imageListElementValue)
                {
                    var fileImages = imageListElementValue.Value.OfType<FileImageValue>();

                    _isSelected = fileImages.Any(i => GetImageName(i) == this.Id);
                    this.OnPropertyChanged(() => this.IsSelected);
                    imageListElementValue.ListValueChanged += OnImageListElementValueCollectionChanged;
                }
                else
                {
                    _isSelected = false;
                    this.OnPropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// Recomputes selection whenever the image list changes. This covers images added or
        /// removed by other items sharing the same list.
        /// </summary>
        private void OnImageListElementValueCollectionChanged(object sender, CollectionChangedArgs<IImageElementValue> e)
        {
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                var fileImages = imageListElementValue.Value.OfType<FileImageValue>();

                _isSelected = fileImages.Any(i => GetImageName(i) == this.Id);
                this.OnPropertyChanged(() => this.IsSelected);
            }
        }

        public ExamData GetExamData()
        {
            return _examData;
        }
        /// <summary>
        /// Fire-and-forget handler behind OpenCommand. Any exception from the page, record check or
        /// channel request is caught and logged instead of propagating. Data types other than the
        /// four listed do nothing beyond the log line.
        /// </summary>
        private async void OnExecuteOpen()
        {
            try
            {
                Logger.WriteLineInfo("OnExecuteOpen AlsarenDisplayPage");
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (_examData.DataType == VidType.Video
                    || _examData.DataType == VidType.Calc
                    || _examData.DataType == VidType.Image
                    || _examData.DataType == VidType.Cine)
                {
                    var displayViewModel = new MeasureDisplayPageViewModel(this);
                    // ConfigureAwait(false) means the remaining steps may continue off the UI
                    // thread. The page is shown first, then its record view model is told whether
                    // the exam record is finished, and only then is a display channel requested
                    // for this exam.
                    await uiManager.ShowPageAsync<IAlsarenDisplayPageViewModel>(displayViewModel, false).ConfigureAwait(false);
                    var isExpire = await AppManager.Instance.GetManager<IvCloudClientManager>().Remedical.CheckRecordFinishedOrNotAsync(_examData.ExamRecordId);
                    displayViewModel.RecordViewModel.IsFinished = isExpire;
                    await AppManager.Instance.GetManager<IDisplayChannelManager>().RequestCreateDisplayChannelAsync(_examData);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ShowDisplayPage Exception: {e}");
            }
        }

        /// <summary>
        /// Raised by the record, possibly off the UI thread, so the notification is marshalled with
        /// MainDispatcher.Invoke. Under a Remedical host, items of exam records other than the
        /// selected one stay silent.
        /// </summary>
        private void OnDownloadStateChanged(object sender, EventArgs eventArgs)
        {
            ExamRecord examRecord = _examRecordManager.SelectedExamRecord;
            if (!_hostIsRemedical || (_hostIsRemedical && examRecord != null && _examData.ExamRecordId == examRecord.Id))
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    this.OnPropertyChanged(() => this.DownloadState);
                });
            }
        }

        /// <summary>
        /// The selected-record filter applies only on PC. On other platforms every preview change
        /// is forwarded.
        /// </summary>
        private void OnPreviewImageChanged(object sender, EventArgs eventArgs)
        {
            if (_platformManager.OSType == OSType.PC)
            {
                ExamRecord examRecord = _examRecordManager.SelectedExamRecord;
                if (!_hostIsRemedical || (_hostIsRemedical && examRecord != null && _examData.ExamRecordId == examRecord.Id))
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        this.OnPropertyChanged(() => this.PreviewImageBytes);
                    });
                }
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    this.OnPropertyChanged(() => this.PreviewImageBytes);
                });
            }
        }

        /// <summary>
        /// Besides notifying AIDiagnosisStatus, this recomputes IsShowAILabel. The label shows when
        /// the 3D open button is hidden and the effective status is not Default.
        /// </summary>
        private void OnAIDiagnosisStatusChanged(object sender, EventArgs eventArgs)
        {
            if (_platformManager.OSType == OSType.PC)
            {
                ExamRecord examRecord = _examRecordManager.SelectedExamRecord;
                if (!_hostIsRemedical || (_hostIsRemedical && examRecord != null && _examData.ExamRecordId == examRecord.Id))
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        this.OnPropertyChanged(() => AIDiagnosisStatus);
                        IsShowAILabel = !Carotid3DIcon.Open3DCommand.IsVisible && AIDiagnosisStatus != EnumAiDiagnosisStatus.Default;
                    });
                }
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    this.OnPropertyChanged(() => AIDiagnosisStatus);
                    IsShowAILabel = !Carotid3DIcon.Open3DCommand.IsVisible && AIDiagnosisStatus != EnumAiDiagnosisStatus.Default;
                });
            }
        }
        /// <summary>
        /// Detaches the handlers attached in the constructor and in SetImageElementValue, so the
        /// record and element stop calling back into this item.
        /// </summary>
        protected override void DoDispose()
        {
            _examData.PreviewImageChanged -= this.OnPreviewImageChanged;
            _examData.DownloadStateChanged -= this.OnDownloadStateChanged;
            _examData.AIDiagnosisStatusChanged -= this.OnAIDiagnosisStatusChanged;

            if(_elementValue is FileImageValue)
            {
                _elementValue.ValueChanged -= this.OnElementValueChanged;
            }

            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                imageListElementValue.ListValueChanged -= OnImageListElementValueCollectionChanged;
            }
        }
        /// <summary>
        /// Single-image counterpart of the list handler. The item is selected exactly when the
        /// element's image name matches Id.
        /// </summary>
        private void OnElementValueChanged(object sender, EventArgs e)
        {
            if (sender is FileImageValue fileImageValue)
            {
                string imageName = GetImageName(fileImageValue);
                _isSelected = this.Id == imageName;
                this.OnPropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// Builds the ordered label/value pairs for the patient panel. PatientID is always added,
        /// masked through GetPatientInfoByUserPermission, and shows the translated "NoValue" when
        /// blank. The name is masked too. Every other entry is added only when its value is
        /// present. Dates are converted to local time, and counts are formatted with
        /// InvariantCulture.
        /// </summary>
        static IEnumerable<PatienInfoProperty> LoadPatientDetailes(PatientInfo patientInfo)
        {
            var properties = new List<PatienInfoProperty>();

            properties.Add(new PatienInfoProperty("PatientID", GetPatientInfoByUserPermission(patientInfo.PatientId)));
            if (!string.IsNullOrEmpty(patientInfo.PatientName))
            {
                properties.Add(new PatienInfoProperty("Name", GetPatientInfoByUserPermission(patientInfo.PatientName)));
            }

            if (patientInfo.IsMale != null)
            {
                properties.Add(new PatienInfoProperty("Gender", (patientInfo.IsMale.Value ? "Male" : "Female").Translate()));
            }

            if (patientInfo.Birthday != null)
            {
                properties.Add(new PatienInfoProperty("Birthday", patientInfo.Birthday.Value.ToLocalTime().ToString("yyyy/MM/dd")));
                // Age counts completed years, so it is one lower until the birthday in the current
                // year is reached; e.g. born 2000-12 shows 24 until December 2025.
                var age = NewReportManager.GetAge(patientInfo.Birthday.Value.ToLocalTime().Date);
                properties.Add(new PatienInfoProperty("Age", age.ToString(CultureInfo.InvariantCulture)));
            }

            if (patientInfo.Weight != null)
            {
                properties.Add(new PatienInfoProperty("Weight", patientInfo.Weight.ToString()));
            }

            if (patientInfo.Height != null)
            {
                properties.Add(new PatienInfoProperty("Height", patientInfo.Height.ToString()));
            }
            var obInfo = patientInfo.PatientObInfo;
            if (obInfo != null)
            {
                if (obInfo.LMP != null)
                {
                    // LMP, BBT and EDD use ToShortDateString, which follows the current culture,
                    // unlike the fixed yyyy/MM/dd format used for the birthday.
                    properties.Add(new PatienInfoProperty("LMP", obInfo.LMP.Value.ToLocalTime().ToShortDateString()));
                }
                if (obInfo.BBT != null)
                {
                    properties.Add(new PatienInfoProperty("BBT", obInfo.BBT.Value.ToLocalTime().ToShortDateString()));
                }
                if (obInfo.EstimateDueDate != null)
                { 
                    properties.Add(new PatienInfoProperty("EDD", obInfo.EstimateDueDate.Value.ToLocalTime().ToShortDateString()));
                }
                if (obInfo.FetusNumber != null)
                {
                    properties.Add(new PatienInfoProperty("Fetus", obInfo.FetusNumber.Value.ToString(CultureInfo.InvariantCulture)));
                }
                if (obInfo.GestationalAge != null)
                {
                    string gestationalAgeString = string.Empty;
                    // GestationalAge is a day count split into weeks and days. For example, 17
                    // gives 2 weeks 3 days, shown as "2" plus translated Week plus "3" plus
                    // translated Day. Exactly 14 shows only "2" and Week, and 0 leaves an empty
                    // string that is still added.
                    var days = obInfo.GestationalAge.Value;
                    int week = days / 7;
                    int day = days % 7;
                    if (week == 0 && day != 0)
                    {
                        gestationalAgeString = string.Format("{0}{1}", day, ("Day").Translate());
                    }
                    else if (week != 0 && day == 0)
                    {
                        gestationalAgeString = string.Format("{0}{1}", week, ("Week").Translate());
                    }
                    else if (week != 0 && day != 0)
                    {
                        gestationalAgeString = string.Format("{0}{1}{2}{3}", week, ("Week").Translate(), day, ("Day").Translate());
                    }
                    properties.Add(new PatienInfoProperty("GA", gestationalAgeString));
                }
                if (obInfo.Gravida != null)
                {
                    properties.Add(new PatienInfoProperty("Gravida", obInfo.Gravida.Value.ToString(CultureInfo.InvariantCulture)));
                }
                if (obInfo.Para != null)
                {
                    properties.Add(new PatienInfoProperty("Para", obInfo.Para.Value.ToString(CultureInfo.InvariantCulture)));
                }
                if (obInfo.AB != null)
                {
                    properties.Add(new PatienInfoProperty("AB", obInfo.AB.Value.ToString(CultureInfo.InvariantCulture)));
                }
                if (!string.IsNullOrEmpty(obInfo.Ectopic))
                {
                    properties.Add(new PatienInfoProperty("Ectopic", obInfo.Ectopic));
                }
            }

            var urInfo = patientInfo.PatientUrInfo;
            if (urInfo != null)
            {
                if (urInfo.PSA != null)
                {
                    properties.Add(new PatienInfoProperty("PSA", urInfo.PSA.Value.ToString(CultureInfo.InvariantCulture)));
                }
                if (urInfo.PPSACoefficient != null)
                {
                    properties.Add(new PatienInfoProperty("PPSACoefficient", urInfo.PPSACoefficient.Value.ToString(CultureInfo.InvariantCulture)));
                }
            }

            

            return properties;
        }

        /// <summary>
        /// 脱敏处理 根据用户权限
        /// </summary>
        /// <param name="patientValue">需要脱敏的播放/姓名等信息</param>
        /// <param name="setonlydisplayInfoLength">脱敏的字符长度，需要表示的长度，否则默认三分之一</param>
        /// <returns></returns>
        public static string GetPatientInfoByUserPermission(string patientValue, int setonlydisplayInfoLength = -1)
        {
            if (string.IsNullOrWhiteSpace(patientValue))
            {
                return "NoValue".Translate();
            }
            var accountDetail = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail;
            if (accountDetail != null && accountDetail.UserPermission == UserPermissions.View)
            {
                return patientValue;
            }
            else
            {
                patientValue = patientValue.Trim();
                var strLength = patientValue.Length;
                // A single character is fully hidden.
                if (strLength == 1)
                {
                    return "*";
                }
                // By default the kept prefix is a third of the length, with at least one character
                // kept. For example, "abcdefg" (7) keeps 2 and gives "ab*****", and a 2-character
                // value gives "a*". Any non-negative argument keeps 3 characters, or 1 when the
                // length is under 3.
                var length = setonlydisplayInfoLength < 0 ? (strLength / 3 == 0 ? 1 : strLength / 3) : (strLength / 3 == 0 ? 1 : 3);
                var displayStr = new string('*', strLength - length);
                return patientValue.Substring(0, length) + displayStr;
            }
        }

        /// <summary>
        /// Runs only from the IsSelected setter, so it reflects a real user change. It first asks
        /// the record manager about the QC score for this Id, then pushes the new state into
        /// whichever element type is bound. With no element bound, only that first call happens.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            
            // In PC, when select image in exam panel, will set exam data to related imageValue.
            _examRecordManager.IfShowQCScoreCommond(this.Id);
            string previewFileTokenString = _examData.PreviewFileTokenString;
            if (_elementValue is ImageListElementValue imageListElementValue)
            {
                if (this.IsSelected)
                {
                    // Adds.
                    var newImageValue = new FileImageValue(previewFileTokenString);
                    // Missing preview bytes are logged, and an empty buffer is stored so the list
                    // entry still exists.
                    if (this.PreviewImageBytes != null)
                    {
                        newImageValue.ImageBuffer = new ByteBuffer(this.PreviewImageBytes);
                    }
                    else
                    {
                        Logger.WriteLineError("Exam id is:" + this.Id + "<-->No preview image data while trying to get preview image data in exam data model");
                        newImageValue.ImageBuffer = new ByteBuffer(new byte[0]);
                    }

                    newImageValue.ExamDataId = this.Id;
                    imageListElementValue.AddValue(newImageValue);
                }
                else
                {
                    // Removes.
                    var updateImageValue = imageListElementValue.Value.OfType<FileImageValue>().FirstOrDefault(v=>v.Value== previewFileTokenString|| GetImageName(v) == this.Id);
                    if (updateImageValue != null)
                    {
                        imageListElementValue.RemoveValue(updateImageValue);
                    }
                }
            }

            // For a single image slot, selecting overwrites the slot with this exam's preview, id
            // and token. Deselecting clears all three, leaving the slot empty.
            if(_elementValue is FileImageValue fileImageValue)
            {
                if (this.IsSelected)
                {
                    fileImageValue.ImageBuffer = new ByteBuffer(this.PreviewImageBytes);
                    fileImageValue.ExamDataId = this.Id;
                    fileImageValue.Value = previewFileTokenString;
                }
                else
                {
                    fileImageValue.ImageBuffer = null;
                    fileImageValue.ExamDataId = string.Empty;
                    fileImageValue.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Resolves the exam id an image refers to. It uses the explicit ExamDataId first, then the
        /// mapping table for the stored token, and finally the token itself. The result is compared
        /// with Id everywhere selection is derived.
        /// </summary>
        private string GetImageName(FileImageValue fileImageValue)
        {
            string imageName = fileImageValue.ExamDataId;
            if (string.IsNullOrEmpty(imageName))
            {
                imageName = ImageMappingManager.GetImageName(fileImageValue.Value);
            }

            if (string.IsNullOrEmpty(imageName))
            {
                // This branch lets images saved in use cloud report can be re-attached.
                imageName = fileImageValue.Value;
            }

            return imageName;
        }

        /// <summary>
        /// Returns Default unless the account has AI diagnosis and the "AIDiagnosis" parameter
        /// exists and is true. Only then is the record's own status returned.
        /// </summary>
        private EnumAiDiagnosisStatus GetAIDiagnosisStatus()
        {
            if (!_accountManager.HasAIDiagnosis || _aiDiagnosis == null || !_aiDiagnosis.Value)
            {
                return EnumAiDiagnosisStatus.Default;
            }
            return _examData.AIDiagnosisStatus;
        }

        /// <summary>
        /// Holds one UpdatePropertyEnum value, fixed at construction.
        /// </summary>
        private class UpdateProperty
        {
            internal UpdatePropertyEnum Type { get; }

            public UpdateProperty(UpdatePropertyEnum type)
            {
                Type = type;
            }
        }

        private enum UpdatePropertyEnum
        {
            ThumbnailImage,
            DownloadState,
        }
    }
}
