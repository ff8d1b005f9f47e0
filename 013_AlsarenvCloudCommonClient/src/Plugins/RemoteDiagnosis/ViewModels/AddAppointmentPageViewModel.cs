/*
 * Backs a modal page for creating a new remote-consultation appointment, or editing one when an
 * existing ConsultationRecord is passed in. The constructor loads managers from AppManager, fills
 * the gender and inspection-item lists, and builds the editable Record, then starts loading the
 * hospitals and, in edit mode, the patient's existing files. Choosing a hospital in Record reloads
 * that hospital's experts. Changing the appointment date re-marks which experts are on shift that
 * weekday. Audio dialogs fill the history and diagnosis text. The upload page replaces the file
 * lists. Submitting validates Record, then sends either an update or a create request and uploads
 * the image and PDF lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.AudioInput;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Utilities;
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class AddAppointmentPageViewModel : ModalPageViewModel, IAddAppointmentPageViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;

        private readonly IUIManager _uiManager;

        /// <summary>
        /// Called with this view model after a create succeeds; update does not call it.
        /// </summary>
        private readonly Action<object> _callback;

        private readonly IAccountManager _accountManager;

        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// The record being edited; null means the page creates a new appointment. Several methods
        /// use this to choose between edit and create behaviour.
        /// </summary>
        private ConsultationRecord _consultationRecord;

        private List<TerminalInfoViewModel> _terminals;

        public ObservableCollection<HospitalInfoViewModel> Hospitals { get; set; }

        public ObservableCollection<ExpertInfoViewModel> Experts { get; set; }

        public AppointmentDataViewModel Record { get; set; }

        public ObservableCollection<string> InspectionItemSource { get; set; }

        public ObservableCollection<string> GenderSource { get; set; }

        /// <summary>
        /// Non-PDF files attached to the consultation. These are sent with the PDF list after a
        /// successful save.
        /// </summary>
        public ObservableCollection<ConsultationFileMaterial> ConsultationImagingMaterials { get; set; }

        public ObservableCollection<ConsultationFileMaterial> ConsultationPDFDatas { get; set; }

        public ButtonCommand HistoryAudioInputCommand { get; }

        public ButtonCommand PrimaryDiagnosisAudioInputCommand { get; }

        public ButtonCommand UploadDocumentCommand { get; }

        /// <summary>
        /// Raises PropertyChanged only when a different list instance is assigned, so changes
        /// inside the same list are not announced.
        /// </summary>
        public List<TerminalInfoViewModel> Terminals
        {
            get => _terminals;
            set
            {
                if (_terminals != value)
                {
                    _terminals = value;
                    OnPropertyChanged(nameof(Terminals));
                }
            }
        }

        /// <summary>
        /// Set to today in the constructor, with the time part dropped.
        /// </summary>
        public DateTime SelectStartDate { get; set; }

        /// <summary>
        /// Both arguments are optional: with no data the page is in create mode, and onRefresh, if
        /// given, is stored and run after a successful create.
        /// </summary>
        public AddAppointmentPageViewModel(ConsultationRecord data = null, Action<object> onRefresh = null)
        {
            this._remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            this._callback = onRefresh;
            this._accountManager = AppManager.Instance.GetManager<IAccountManager>();
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this.HistoryAudioInputCommand = new ButtonCommand(OnHistoryAudioInputCommad);
            this.PrimaryDiagnosisAudioInputCommand = new ButtonCommand(OnPrimaryAudioInputCommand);
            this.UploadDocumentCommand = new ButtonCommand(OnUploadDocument);
            this.Hospitals = new ObservableCollection<HospitalInfoViewModel>();
            this.Experts = new ObservableCollection<ExpertInfoViewModel>();
            this.ConsultationImagingMaterials = new ObservableCollection<ConsultationFileMaterial>();
            this.ConsultationPDFDatas = new ObservableCollection<ConsultationFileMaterial>();
            this.InspectionItemSource = new ObservableCollection<string>();
            this.GenderSource = new ObservableCollection<string>();
            this.SelectStartDate = DateTime.Now.Date;
            this.InitGender();
            // A new appointment defaults to tomorrow at midnight and to the hospital of the
            // signed-in account.
            if (data == null)
            {
                this.Record = new AppointmentDataViewModel()
                {
                    AppointDate = DateTime.Now.Date.AddDays(1),
                    PrimaryHosptialName = this._accountManager.CurrentAccountDetail.Hospital
                };
            }
            else
            {
                this._consultationRecord = data;
                this.Record = new AppointmentDataViewModel(data);
                // Not awaited, so the constructor returns before the existing files arrive; they
                // are added to the collections later.
                this.InitPatientInformation(data.Id);
            }
            // These handlers are attached before InitHospital runs, so selecting the edited
            // record's hospital there already triggers the expert load.
            this.Record.HospitalChanged += this.OnHospitalChanged;
            this.Record.AppointDateChanged += this.OnAppointDateChanged;
            this.InitInspectionItems();
            this.InitHospital();
            // Virtual devices are excluded from the terminal list; no terminal list gives an empty one.
            var terminalInfos = _accountManager.Terminals?.Where(x => !x.IsVirtualDevice).ToList() ?? new List<TerminalInfo>();
            this.InitTerminals(terminalInfos);
        }
        /// <summary>
        /// Fetches the consultation's existing files and splits them on IsPdf: false goes to the
        /// imaging list and true to the PDF list. Items are appended, so the lists are expected to
        /// be empty beforehand.
        /// </summary>
        private async Task InitPatientInformation(string consultationId)
        {
            var data = await this._remoteDiagnosisManager.GetPreFileItems(consultationId);
            var images = data.Where(f => f.IsPdf == false).ToList();
            var pdfs = data.Where(f => f.IsPdf == true).ToList();
            foreach (var image in images)
            {
                this.ConsultationImagingMaterials.Add(image);
            }
            foreach (var pdf in pdfs)
            {
                this.ConsultationPDFDatas.Add(pdf);
            }
        }
        /// <summary>
        /// Opens the patient data page seeded with copies of both file lists and upload enabled,
        /// and listens for its UploadCompleted event to take the results back.
        /// </summary>
        private async void OnUploadDocument(object obj)
        {
            this.PatientDataManagementViewModel = new PatientDataManagementViewModel(ConsultationImagingMaterials.ToList(), ConsultationPDFDatas.ToList())
            {
                IsShowUpload = true
            };
            this.PatientDataManagementViewModel.UploadCompleted += OnUploadCompleted;
            await this._uiManager.ShowPageAsync<IPatientDataManagementViewModel>(this.PatientDataManagementViewModel,
                    false, false, typeof(IAddAppointmentPageViewModel));
        }

        /// <summary>
        /// Holds the open upload page between OnUploadDocument and OnUploadCompleted; it is cleared
        /// again when the upload ends.
        /// </summary>
        private PatientDataManagementViewModel PatientDataManagementViewModel;
        /// <summary>
        /// A true result replaces both local lists with the upload page's lists. Any result
        /// unsubscribes this handler and releases the page, so each opening is handled only once.
        /// </summary>
        private void OnUploadCompleted(object sender, bool e)
        {
            if (e == true)
            {
                this.ConsultationImagingMaterials.Clear();
                foreach (var item in this.PatientDataManagementViewModel?.ConsultationImagingMaterials.ToList())
                {
                    this.ConsultationImagingMaterials.Add(item);
                }
                this.ConsultationPDFDatas.Clear();
                foreach (var item in this.PatientDataManagementViewModel?.ConsultationPDFDatas.ToList())
                {
                    this.ConsultationPDFDatas.Add(item);
                }
            }
            this.PatientDataManagementViewModel.UploadCompleted -= OnUploadCompleted;
            this.PatientDataManagementViewModel = null;
        }
        /// <summary>
        /// Recomputes, for every expert, whether they are off shift on the new appointment weekday.
        /// It then replaces the selected expert if that expert is now unavailable.
        /// </summary>
        private void OnAppointDateChanged(object sender, EventArgs e)
        {
            if (this.Experts != null && this.Experts.Count > 0)
            {
                foreach (var item in this.Experts)
                {
                    item.IsNotCanSelect = false;
                    // Experts without weekday info are treated as always selectable.
                    if (item.WeekdayInfos != null && item.WeekdayInfos.Count > 0)
                    {
                        // DayOfWeek's hash code is its numeric value, Sunday 0 to Saturday 6. For
                        // example, a Wednesday appointment looks up the WeekdayInfo with
                        // WeekNumber 3, and the expert is blocked when that entry's IsSelect is
                        // false.
                        item.IsNotCanSelect = !item.WeekdayInfos.FirstOrDefault(f => f.WeekNumber == this.Record.AppointDate.DayOfWeek.GetHashCode()).IsSelect;
                    }
                }

                if (this.Record.SelectedExpert?.WeekdayInfos != null && this.Record.SelectedExpert.WeekdayInfos.Count > 0)
                {
                    if (!this.Record.SelectedExpert.WeekdayInfos.FirstOrDefault(f => f.WeekNumber == this.Record.AppointDate.DayOfWeek.GetHashCode()).IsSelect)
                    {
                        // In edit mode the record's original expert is preferred if available that
                        // day. Otherwise, and in create mode, the first available expert is
                        // chosen, or null if none is.
                        if (this._consultationRecord != null)
                        {
                            var expert = this.Experts.FirstOrDefault(a => a.ExpertId == this._consultationRecord.ExpertInfo.Id && a.IsNotCanSelect == false);
                            if (expert != null)
                            {
                                this.Record.SelectedExpert = expert;
                            }
                            else
                            {
                                this.Record.SelectedExpert = this.Experts.FirstOrDefault(a => a.IsNotCanSelect == false);
                            }
                        }
                        else
                        {
                            this.Record.SelectedExpert = this.Experts.FirstOrDefault(a => a.IsNotCanSelect == false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a dictation dialog seeded with the current primary diagnosis. The text it returns
        /// is written through the main dispatcher so the bound property changes on the UI thread.
        /// </summary>
        private async void OnPrimaryAudioInputCommand(object obj)
        {
            var audioInputDialogViewModel = new AudioInputDialogViewModel("PrimaryDiagnosis", Record.PrimaryDiagnosis ?? string.Empty, AudioToTextMode.Raw, s =>
              {
                  this._platformManager.MainDispatcher.Invoke(new Action(() =>
                  {
                      Record.PrimaryDiagnosis = s;
                  }));
              }, false);
            await _uiManager.ShowPageAsync<IAudioInputDialogViewModel>(
                           audioInputDialogViewModel,
                           false, false, typeof(IAddAppointmentPageViewModel));
        }

        /// <summary>
        /// Same flow as the diagnosis dictation, but for past history. This dialog is shown without
        /// naming this page's view model type as the last argument.
        /// </summary>
        private async void OnHistoryAudioInputCommad(object obj)
        {
            var audioInputDialogViewModel = new AudioInputDialogViewModel("PastHistory", Record.History ?? string.Empty, AudioToTextMode.Raw, s =>
              {
                  this._platformManager.MainDispatcher.Invoke(new Action(() => { Record.History = s; }));
              }, false);
            await _uiManager.ShowPageAsync<IAudioInputDialogViewModel>(
                           audioInputDialogViewModel,
                           false, false);
        }

        /// <summary>
        /// The gender labels are compared as plain strings when saving: only "Male" maps to
        /// GenderType.Male.
        /// </summary>
        private void InitGender()
        {
            this.GenderSource.Add("Male");
            this.GenderSource.Add("Female");
        }

        /// <summary>
        /// One translated entry per InspectionItemType name. On save the selected text is passed
        /// through TranslateHelper again.
        /// </summary>
        private void InitInspectionItems()
        {
            foreach (string inspectionItem in Enum.GetNames(typeof(InspectionItemType)))
            {
                InspectionItemSource.Add(TranslateHelper.Translate(inspectionItem));
            }
        }

        /// <summary>
        /// Builds terminal view models with the newest terminal first, by CreateTime. In edit mode
        /// it preselects the terminal whose Id matches the record's terminal, and leaves the
        /// selection untouched if none matches.
        /// </summary>
        private void InitTerminals(List<TerminalInfo> terminalInfos)
        {
            var terminals = new List<TerminalInfoViewModel>();
            foreach (var item in terminalInfos.OrderByDescending(x => x.CreateTime))
            {
                var terminal = new TerminalInfoViewModel(item.Id, item.Description, item.Model);
                terminals.Add(terminal);
            }
            this.Terminals = terminals;
            if (this._consultationRecord != null)
            {
                var terminal = this.Terminals.FirstOrDefault(a => a.Id == this._consultationRecord.TerminalInfo?.Id);
                if (terminal != null)
                {
                    this.Record.SelectedTerminal = terminal;
                }
            }
        }

        /// <summary>
        /// Loads all hospitals asynchronously; any failure is logged and leaves the list as filled
        /// so far. In edit mode the record's hospital is found by organization name, not by Id.
        /// </summary>
        private async void InitHospital()
        {
            try
            {
                var hospitals = await this._remoteDiagnosisManager.GetHospitalsAsync();
                foreach (var hospital in hospitals)
                {
                    this.Hospitals.Add(new HospitalInfoViewModel(hospital.Id, hospital.OrganizationName));
                }
                if (this._consultationRecord != null)
                {
                    var hospital = this.Hospitals.FirstOrDefault(a => a.HopspitalName == this._consultationRecord.CentralHospital.OrganizationName);
                    if (hospital != null)
                    {
                        this.Record.SelectedHospital = hospital;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetHospitals failed, ex:{ex}");
            }
        }

        /// <summary>
        /// Treats sender's string form as the hospital id. It then rebuilds Experts for that
        /// hospital with each expert's availability on the current appointment weekday, and picks
        /// an expert by the same rules as the date-change handler. A null sender does nothing, and
        /// errors are only logged.
        /// </summary>
        private async void OnHospitalChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    string hospitalId = sender.ToString();
                    var experts = await this._remoteDiagnosisManager.FindAllExpertsWithShiftsAsync(hospitalId);
                    this.Experts.Clear();
                    var unspecifiedExpert = new ExpertInfoViewModel(string.Empty, TranslateHelper.Translate("Unspecified"));

                    foreach (var expert in experts)
                    {
                        var isNotCanSelect = false;
                        if (expert.WeekdayInfos != null && expert.WeekdayInfos.Count > 0)
                        {
                            var weekNumber = this.Record.AppointDate.DayOfWeek.GetHashCode();
                            isNotCanSelect = !expert.WeekdayInfos.FirstOrDefault(f => f.WeekNumber == this.Record.AppointDate.DayOfWeek.GetHashCode()).IsSelect;
                        }
                        this.Experts.Add(new ExpertInfoViewModel(expert.Id, expert.UserName)
                        {
                            WeekdayInfos = expert.WeekdayInfos,
                            IsNotCanSelect = isNotCanSelect
                        });
                    }
                    // Experts keeps the same collection instance, so this notification asks
                    // bindings to refresh the property as a whole after the rebuild.
                    this.OnPropertyChanged(() => this.Experts);

                    if (this._consultationRecord != null)
                    {
                        var expert = this.Experts.FirstOrDefault(a => a.ExpertId == this._consultationRecord.ExpertInfo.Id && a.IsNotCanSelect == false);
                        if (expert != null)
                        {
                            this.Record.SelectedExpert = expert;
                        }
                        else
                        {
                            this.Record.SelectedExpert = this.Experts.FirstOrDefault(a => a.IsNotCanSelect == false);
                        }
                    }
                    else
                    {
                        this.Record.SelectedExpert = this.Experts.FirstOrDefault(a => a.IsNotCanSelect == false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetExperts failed, ex:{ex}");
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="o"></param>
        protected override void OnExecuteSubmitCommand(object o)
        {
            // Checks run in order: no record, a date before today (with a hint shown), then the
            // record's own validation. Any failure returns without saving and without calling the
            // base submit.
            if (this.Record == null)
            {
                return;
            }
            if (Record.AppointDate.Date < DateTime.Today)
            {
                this._uiManager.ShowHintMessage("AppointmentTimeEarly");
                return;
            }
            if (!this.Record.CheckSubmit())
            {
                return;
            }
            // In edit mode, an empty Record.Id stops the save silently.
            if (this._consultationRecord != null)
            {
                if (string.IsNullOrEmpty(this.Record.Id))
                    return;
                // Update and create are async void and are not awaited, so base submit handling
                // runs as soon as the request has started.
                this.UpdateAppointment();
            }
            else
            {
                this.CreateAppointment();
            }
            base.OnExecuteSubmitCommand(o);
        }

        /// <summary>
        /// Stops any audio recording started by the dictation dialogs before the page closes.
        /// </summary>
        protected override void OnClosedRequest()
        {
            this._platformManager.InteligentAudioManager.StopRecord();
            base.OnClosedRequest();
        }

        protected override void DoDispose()
        {
            // Routed through OnClosedRequest so disposing the page also stops recording.
            this.OnClosedRequest();
            base.DoDispose();
        }

        /// <summary>
        /// Builds a full ConsultationRecord from Record, with the current time as CreateTime and
        /// the birthday reduced to its date. It sends it under Record.Id, and only after a
        /// successful update replaces the consultation's files with the current image and PDF
        /// lists.
        /// </summary>
        private async void UpdateAppointment()
        {
            var consultation = new ConsultationRecord()
            {
                PatientName = this.Record.Name,
                PatientGenderType = this.Record.Gender.Equals("Male") ? GenderType.Male : GenderType.Female,
                PatientAge = this.Record.Age,
                PatientID = this.Record.PatientId,
                PatientContactInfo = this.Record.ContactInfo,
                PatientPastHistory = Record.History,
                PatientDiagnosis = Record.PrimaryDiagnosis,
                CentralHospital = new OrganizationInfo
                {
                    Id = this.Record.SelectedHospital.HospitalId,
                    OrganizationName = this.Record.SelectedHospital.HopspitalName,
                },
                AppointmentTime = this.Record.AppointDate,
                CreateTime = DateTime.Now,
                TerminalInfo = new TerminalInfo
                {
                    Id = this.Record.SelectedTerminal.Id,
                    Model = this.Record.SelectedTerminal.TerminalModel,
                    Name = this.Record.SelectedTerminal.TerminalName
                },
                ScanDoctor = Record.ScanDoctor,
                DeviceModel = Record.DeviceModel,
                CheckPoint = TranslateHelper.Translate(Record.InspectionItem)
            };
            if (this.Record.PatientBirthDay.HasValue)
            {
                consultation.PatientBirthday = this.Record.PatientBirthDay.Value.Date;
            }
            // With no selected expert, ExpertInfo is left unset on the outgoing record.
            if (this.Record.SelectedExpert != null)
            {
                Logger.WriteLineInfo("Creating appointment with expert:-" + this.Record.SelectedExpert.ExpertId + "," + this.Record.SelectedExpert.ExpertName + "  updating");
                consultation.ExpertInfo = new DoctorInfo
                {
                    Id = this.Record.SelectedExpert.ExpertId,
                    Name = this.Record.SelectedExpert.ExpertName
                };
            }

            if (await this._remoteDiagnosisManager.UpdateAppointmentAsync(this.Record.Id, consultation))
            {
                await this._remoteDiagnosisManager.UpdateConsultationFile(this.Record.Id, this.ConsultationImagingMaterials.ToList(), this.ConsultationPDFDatas.ToList());

                this._uiManager.ShowHintMessage("Success");
            }
        }

        /// <summary>
        /// Builds the same ConsultationRecord as the update path. After a successful create it
        /// uploads the file lists against the Id of the first entry in the manager's
        /// ConsultationRecords, then shows a hint and invokes the refresh callback.
        /// </summary>
        private async void CreateAppointment()
        {
            var consultation = new ConsultationRecord()
            {
                PatientName = this.Record.Name,
                PatientGenderType = this.Record.Gender.Equals("Male") ? GenderType.Male : GenderType.Female,
                PatientAge = this.Record.Age,
                PatientID = this.Record.PatientId,

                PatientContactInfo = this.Record.ContactInfo,
                PatientPastHistory = Record.History,
                PatientDiagnosis = Record.PrimaryDiagnosis,
                CentralHospital = new OrganizationInfo
                {
                    Id = this.Record.SelectedHospital.HospitalId,
                    OrganizationName = this.Record.SelectedHospital.HopspitalName,
                },
                AppointmentTime = this.Record.AppointDate,
                CreateTime = DateTime.Now,
                TerminalInfo = new TerminalInfo
                {
                    Id = this.Record.SelectedTerminal.Id,
                    Model = this.Record.SelectedTerminal.TerminalModel,
                    Name = this.Record.SelectedTerminal.TerminalName
                },
                ScanDoctor = Record.ScanDoctor,
                DeviceModel = Record.DeviceModel,
                CheckPoint = TranslateHelper.Translate(Record.InspectionItem)
            };
            if (this.Record.PatientBirthDay.HasValue)
            {
                consultation.PatientBirthday = this.Record.PatientBirthDay.Value.Date;
            }
            if (this.Record.SelectedExpert != null)
            {
                Logger.WriteLineInfo("Creating appointment with expert:-" + this.Record.SelectedExpert.ExpertId + "," + this.Record.SelectedExpert.ExpertName);
                consultation.ExpertInfo = new DoctorInfo
                {
                    Id = this.Record.SelectedExpert.ExpertId,
                    Name = this.Record.SelectedExpert.ExpertName
                };
            }

            if (await this._remoteDiagnosisManager.CreateAppointmentAsync(consultation))
            {
                await this._remoteDiagnosisManager.UpdateConsultationFile(this._remoteDiagnosisManager.ConsultationRecords.FirstOrDefault().Id, this.ConsultationImagingMaterials.ToList(), this.ConsultationPDFDatas.ToList());
                this._uiManager.ShowHintMessage("CreateSuccess");
                this._callback?.Invoke(this);
            }

        }
    }
}
