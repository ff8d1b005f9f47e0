/*
 * Backs a modal form that creates a new remote consultation appointment or, when given an existing
 * ConsultationRecord, edits it. The constructor fills the gender and inspection-item choices and
 * builds Record, either empty or from the record. It then subscribes to Record.HospitalChanged and
 * loads hospitals from the remote diagnosis manager and terminals from the account manager.
 * Picking a hospital, whether by the user or by the edit-mode preselection, triggers
 * OnHospitalChanged, which reloads the expert list. On submit the form is validated, the fields of
 * Record are copied into a new ConsultationRecord, and the manager receives it as an update or a
 * create, depending on whether a record was passed in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    /// <summary>
    /// 预约会诊
    /// </summary>
    public class AddAppointmentPageViewModel : ModalPageViewModel, IAddAppointmentPageViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;
        private readonly IAccountManager _accountManager;
        private List<TerminalInfoViewModel> _terminals;
        /// <summary>
        /// Set only when editing. Its presence makes submit update rather than create, and drives
        /// the preselection of hospital, expert and terminal.
        /// </summary>
        private ConsultationRecord _consultationRecord;
        public ObservableCollection<HospitalInfoViewModel> Hospitals { get; set; }
        public ObservableCollection<ExpertInfoViewModel> Experts { get; set; }
        public AppointmentDataViewModel Record { get; set; }
        public ObservableCollection<string> InspectionItemSource { get; set; }
        public ObservableCollection<string> GenderSource { get; set; }
        /// <summary>
        /// Raises a change notification only when a different list instance is assigned; adding
        /// items to the existing list raises none.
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
        /// Set to today's date in the constructor and not changed anywhere else in this class.
        /// </summary>
        public DateTime SelectStartDate { get; set; }

        public AddAppointmentPageViewModel(ConsultationRecord data = null)
        {
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            Hospitals = new ObservableCollection<HospitalInfoViewModel>();
            Experts = new ObservableCollection<ExpertInfoViewModel>();
            InspectionItemSource = new ObservableCollection<string>();
            GenderSource = new ObservableCollection<string>();
            SelectStartDate = DateTime.Now.Date;
            InitGender();
            // New appointments default to tomorrow's date; editing copies every field from the
            // given record.
            if (data == null)
            {
                Record = new AppointmentDataViewModel
                {
                    AppointDate = DateTime.Now.Date.AddDays(1)
                };
            }
            else
            {
                _consultationRecord = data;
                Record = new AppointmentDataViewModel(data);
            }
            // Subscribed before InitHospital runs, so that the edit-mode hospital preselection
            // there fires the handler and loads that hospital's experts.
            Record.HospitalChanged += OnHospitalChanged;
            InitInspectionItems();
            InitHospital();
            var config = AppManager.Instance.GetManager<IClientConfigurationManager>();
            // The cart build offers and preselects only the terminal whose name equals the VBox
            // terminal name, ignoring case under the current culture. If no name is set or no
            // terminal matches, Terminals stays null and nothing is selected; the edited record's
            // terminal is not consulted in this branch.
            if (config.IsCartSystemVersion)
            {
                var vbox = AppManager.Instance.GetManager<IVBoxControlManager>();
                if (!string.IsNullOrEmpty(vbox.TerminalName))
                {
                    var terminalInfo = _accountManager.Terminals.FirstOrDefault(t =>
                        vbox.TerminalName.Equals(t.Name, StringComparison.CurrentCultureIgnoreCase));
                    if (terminalInfo != null)
                    {
                        var t = new TerminalInfoViewModel(terminalInfo.Id, terminalInfo.Name,
                            terminalInfo.Model);
                        Terminals = new List<TerminalInfoViewModel> { 
                            t 
                        };
                        Record.SelectedTerminal = t;
                    }
                }
            }
            else
            {
                // Terminals may be null here, and then an empty list is offered.
                InitTerminals(_accountManager.Terminals?.ToList() ?? new List<Managers.Interfaces.Data.TerminalInfo>());
            }
        }

        private void InitGender()
        {
            GenderSource.Add("Male");
            GenderSource.Add("Female");
        }

        private void InitInspectionItems()
        {
            var names = Enum.GetNames(typeof(InspectionItemType));
            foreach (var name in names)
            {
                // Each enum member name is passed through Translate, in the order Enum.GetNames
                // returns them; on submit, InspectionItem is passed through Translate again.
                InspectionItemSource.Add(name.Translate());
            }
        }

        private void InitTerminals(List<Managers.Interfaces.Data.TerminalInfo> terminalInfos)
        {
            var terminalInfoViewModels = new List<TerminalInfoViewModel>();
            // Terminals are ordered by CreateTime, newest first.
            foreach (var terminalInfo in terminalInfos.OrderByDescending(x=>x.CreateTime))
            {
                var terminalInfoViewModel = new TerminalInfoViewModel(terminalInfo.Id, terminalInfo.Name,
                    terminalInfo.Model);
                terminalInfoViewModels.Add(terminalInfoViewModel);
            }

            Terminals = terminalInfoViewModels;
            // When editing, the terminal whose Id equals the record's terminal Id is preselected;
            // with no match the selection is left unset.
            if (_consultationRecord != null)
            {
                var selectTerminal = Terminals?.FirstOrDefault(a => a.Id == _consultationRecord.TerminalInfo?.Id);
                if (selectTerminal != null)
                {
                    Record.SelectedTerminal = selectTerminal;
                }
            }
        }

        /// <summary>
        /// Runs as async void from the constructor, so the constructor returns before the hospitals
        /// arrive. Any exception is only logged, and Hospitals keeps whatever was added before it.
        /// </summary>
        private async void InitHospital()
        {
            try
            {
                var hospitals = await _remoteDiagnosisManager.GetHospitalsAsync();
                foreach (var hospital in hospitals)
                {
                    Hospitals.Add(new HospitalInfoViewModel(hospital.Id, hospital.OrganizationName));
                }

                if (_consultationRecord != null)
                {
                    // The edit-mode hospital is matched by organization name, not by Id; setting
                    // SelectedHospital raises HospitalChanged, which loads the experts.
                    var selectHostipal = Hospitals.FirstOrDefault(a => a.HopspitalName == _consultationRecord.CentralHospital.OrganizationName);
                    if (selectHostipal != null)
                    {
                        Record.SelectedHospital = selectHostipal;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetHospitals failed, ex:{ex}");
            }
        }

        private async void OnHospitalChanged(object sender, EventArgs e)
        {
            try
            {
                // A null sender means the hospital selection was cleared; the expert list and
                // expert selection are then left as they were.
                if (sender != null)
                {
                    var hospitalId = sender.ToString();
                    var experts = await _remoteDiagnosisManager.GetExpertsAsync(hospitalId);
                    Experts.Clear();
                    // This entry with an empty Id always heads the list. It is the fallback
                    // selection both for new appointments and when the edited record's expert is
                    // not among those returned.
                    var unspecified = new ExpertInfoViewModel(String.Empty, "Unspecified".Translate());
                    Experts.Add(unspecified);
                    foreach (var expert in experts)
                    {
                        Experts.Add(new ExpertInfoViewModel(expert.Id, expert.UserName));
                    }
                    OnPropertyChanged(() => Experts);
                    if (_consultationRecord != null)
                    {
                        var selectExpert = Experts.FirstOrDefault(a => a.ExpertId == _consultationRecord.ExpertInfo.Id);
                        if (selectExpert != null)
                        {
                            Record.SelectedExpert = selectExpert;
                        }
                        else 
                        {
                            Record.SelectedExpert = unspecified;
                        }
                    }
                    else 
                    {
                        Record.SelectedExpert = unspecified;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetExperts failed, ex:{ex}");
            }
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            if (Record == null)
                return;
            // Compares dates only, so an appointment later today still passes; an earlier day
            // shows a hint and stops before field validation.
            if (Record.AppointDate.Date < DateTime.Today)
            {
                _uiManager.ShowHintMessage("AppointmentTimeEarly");
                return;
            }
            // CheckSubmit puts the first failing rule's message into Record.HintText; on failure
            // nothing is sent and the base submit is not called.
            if (Record.CheckSubmit())
            {
                if (_consultationRecord != null)
                {
                    // An edit whose record has no Id stops without a message and also skips the
                    // base submit.
                    if (string.IsNullOrEmpty(Record.Id))
                        return;
                    UpdateAppointment();
                }
                else
                {
                    CreateAppointment();
                }
                // UpdateAppointment and CreateAppointment are async void, so this runs as soon as
                // their request starts, before the server answers and whatever its result.
                base.OnExecuteSubmitCommand(o);
            }
        }

        /// <summary>
        /// Copies Record into a new ConsultationRecord and sends it under Record.Id. A Gender other
        /// than exactly "Male" is sent as Female, only the date part of the birthday is kept, and
        /// CreateTime is set to now. A success hint is shown only when the manager returns true;
        /// otherwise nothing is shown.
        /// </summary>
        private async void UpdateAppointment()
        {
            var model = new ConsultationRecord()
            {
                PatientName = Record.Name,
                PatientGenderType = Record.Gender.Equals("Male") ? GenderType.Male : GenderType.Female,
                PatientAge = Record.Age,
                PatientID = Record.PatientId,
                PatientContactInfo = Record.ContactInfo,
                PatientPastHistory = Record.History,
                PatientDiagnosis = Record.PrimaryDiagnosis,
                CentralHospital = new Managers.Interfaces.Data.OrganizationInfo
                {
                    Id = Record.SelectedHospital.HospitalId,
                    OrganizationName = Record.SelectedHospital.HopspitalName
                },
                AppointmentTime = Record.AppointDate,
                CreateTime = DateTime.Now,
                TerminalInfo = new Managers.Interfaces.Data.TerminalInfo
                {
                    Id = Record.SelectedTerminal.Id,
                    Model = Record.SelectedTerminal.TerminalModel,
                    Name = Record.SelectedTerminal.TerminalName
                },
                DeviceModel = Record.DeviceModel,
                CheckPoint = Record.InspectionItem.Translate()
            };
            if (Record.PatientBirthDay != null)
            {
                model.PatientBirthday = Record.PatientBirthDay.Value.Date;
            }
            // The Unspecified expert is non-null, so it is sent too, with an empty Id.
            if (Record.SelectedExpert != null)
            {
                model.ExpertInfo = new DoctorInfo
                {
                    Id = Record.SelectedExpert.ExpertId,
                    Name = Record.SelectedExpert.ExpertName
                };
            }
            var success = await _remoteDiagnosisManager.UpdateAppointmentAsync(Record.Id, model);
            if (success)
            {
                _uiManager.ShowHintMessage("Success");
            }
        }

        /// <summary>
        /// Builds the same ConsultationRecord as UpdateAppointment, but calls
        /// CreateAppointmentAsync without an Id and shows a different hint on success.
        /// </summary>
        private async void CreateAppointment()
        {
            var model = new ConsultationRecord()
            {
                PatientName = Record.Name,
                PatientGenderType = Record.Gender.Equals("Male") ? GenderType.Male : GenderType.Female,
                PatientAge = Record.Age,
                PatientID = Record.PatientId,
                PatientContactInfo = Record.ContactInfo,
                PatientPastHistory = Record.History,
                PatientDiagnosis = Record.PrimaryDiagnosis,
                CentralHospital = new Managers.Interfaces.Data.OrganizationInfo
                {
                    Id = Record.SelectedHospital.HospitalId,
                    OrganizationName = Record.SelectedHospital.HopspitalName
                },
                AppointmentTime = Record.AppointDate,
                CreateTime = DateTime.Now,
                TerminalInfo = new Managers.Interfaces.Data.TerminalInfo
                {
                    Id = Record.SelectedTerminal.Id,
                    Model = Record.SelectedTerminal.TerminalModel,
                    Name = Record.SelectedTerminal.TerminalName
                },
                DeviceModel = Record.DeviceModel,
                CheckPoint = Record.InspectionItem.Translate()
            };
            if (Record.PatientBirthDay != null)
            {
                model.PatientBirthday = Record.PatientBirthDay.Value.Date;
            }
            if (Record.SelectedExpert != null)
            {
                model.ExpertInfo = new DoctorInfo
                {
                    Id = Record.SelectedExpert.ExpertId,
                    Name = Record.SelectedExpert.ExpertName
                };
            }
            var success = await _remoteDiagnosisManager.CreateAppointmentAsync(model);
            if (success)
            {
                _uiManager.ShowHintMessage("CreateSuccess");
            }
        }
    }
}
