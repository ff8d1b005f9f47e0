/*
 * Backs a modal page that shows a consultation application and lets the current account act on it
 * according to its consultation role. The constructor hides submit and creates a withdraw command,
 * also hidden. It reads the signed-in account's details and decides from the role, the hospitals
 * and the record state whether the page may be edited or the request withdrawn. Experts load in
 * the background, and when the account is itself one of the hospital's experts the choice is
 * narrowed to one entry. Submit, arrange and withdraw all go through the remote diagnosis manager
 * and report the outcome as a hint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationApplymentPageViewModel : ModalPageViewModel, IConsultationApplymentPageViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Read once in the constructor; InitEditMode and InitExperts both compare against it.
        /// </summary>
        private AccountDetail _accountDetail;

        public ConsultationRecord Record { get; set; }

        public DateTime SelectStartDate { get; set; }

        public DateTime ConsultationDate { get; set; }

        private int _selectedHour;
        public int SelectedHour
        {
            get { return _selectedHour; }
            set
            {
                if (value != _selectedHour)
                {
                    _selectedHour = value;
                    OnPropertyChanged(() => SelectedHour);
                }
            }
        }

        private int _selectedMinute;
        public int SelectedMinute
        {
            get { return _selectedMinute; }
            set
            {
                if (_selectedMinute != value)
                {
                    _selectedMinute = value;
                    OnPropertyChanged(() => SelectedMinute);
                }
            }
        }

        public List<int> AvailableHours { get; }

        public List<int> AvailableMinutes { get; }


        public ObservableCollection<ExpertInfoViewModel> Experts { get; set; }

        private ExpertInfoViewModel _selectedExpert;

        public ExpertInfoViewModel SelectedExpert
        {
            get { return _selectedExpert; }
            set
            {
                if (_selectedExpert != value)
                {
                    _selectedExpert = value;
                    OnPropertyChanged(() => SelectedExpert);
                }
            }
        }

        /// <summary>
        /// Starts hidden, and only InitEditMode makes it visible.
        /// </summary>
        public ButtonCommand WithDrawCommand { get; }

        public ButtonCommand LookOverCommand { get; }

        /// <summary>
        /// The order matters: submit is hidden before InitEditMode may show it through Editable.
        /// _accountDetail and WithDrawCommand must exist before InitEditMode reads the first and
        /// may show the second. The record must not be null.
        /// </summary>
        public ConsultationApplymentPageViewModel(ConsultationRecord record)
        {
            SubmitCommand.IsVisible = false;
            LookOverCommand = new ButtonCommand(OnLookOver, "");
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            Experts = new ObservableCollection<ExpertInfoViewModel>();
            Record = record;
            IAccountManager AccountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountDetail = AccountManager.CurrentAccountDetail;
            WithDrawCommand = new ButtonCommand(OnWithDrawConsultation, "WithDraw") {IsVisible = false};
            InitEditMode();

            InitExperts(record.CentralHospital?.Id, record.ExpertInfo?.Id);
            ConsultationDate = record.AppointmentTime.Date;
            SelectStartDate = DateTime.Now.Date;
            SelectedHour = record.AppointmentTime.Hour == 0 ? 8 : record.AppointmentTime.Hour;
            SelectedMinute = record.AppointmentTime.Minute;
            SubmitCommand.Description = "Confirm";
            AvailableHours = new List<int>();
            for (int i = 8; i < 24; i++)
            {
                AvailableHours.Add(i);
            }
            for (int i = 0; i < 8; i++)
            {
                AvailableHours.Add(i);
            }

            AvailableMinutes = new List<int>();
            for (int i = 0; i < 60; i += 5)
            {
                AvailableMinutes.Add(i);
            }
        }

        /// <summary>
        /// Fetches the record's pre-files and splits them by IsPdf, so non-PDF items form the first
        /// list and PDFs the second. It then shows the patient data page with this page's interface
        /// type as the last argument.
        /// </summary>
        private async void OnLookOver(object obj)
        {
            var listInfo = await _remoteDiagnosisManager.GetPreFileItems(Record.Id);
            PatientDataManagementViewModel model = new PatientDataManagementViewModel(listInfo.Where(f => !f.IsPdf).ToList(), listInfo.Where(f => f.IsPdf).ToList());
            await _uiManager.ShowPageAsync<IPatientDataManagementViewModel>(model, false, false,
               typeof(IConsultationApplymentPageViewModel));
        }

        /// <summary>
        /// Acts only when the message box returns Yes. After the manager answers, a Success or Fail
        /// hint is shown and the page closes in either case. Any exception, including one from the
        /// manager, is logged with the record id instead of being rethrown.
        /// </summary>
        private async void OnWithDrawConsultation(object obj)
        {
            try
            {
                if (_uiManager.ShowMessageBox("Warning", "WithDrawConsultationHitMessage", MessageBoxButtonEnum.OK_CANCEL) == MessageBoxResult.Yes)
                {
                    if (await _remoteDiagnosisManager.WithDrawConsultationAsync(Record.Id))
                    {
                        _uiManager.ShowHintMessage("Success");
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("Fail");
                    }
                    OnClosedRequest();
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"WithDrawConsultation width id {Record.Id} error: {ex}");
            }
            
        }

        private bool _editable;
        /// <summary>
        /// Setting true also makes submit visible; setting false leaves submit as it is.
        /// </summary>
        public bool Editable
        {
            get { return _editable; }
            set
            {
                if (_editable != value)
                {
                    _editable = value;
                    if (_editable)
                    {
                        this.SubmitCommand.IsVisible = true;
                    }
                    OnPropertyChanged(() => Editable);
                }
            }
        }

        /// <summary>
        /// A Primary role may edit a record in Sent state, or a Confirmed one whose appointment
        /// date is today or later. A Central role may edit a Sent record when its hospital is the
        /// record's central hospital or it has a feature named SuperUser. A Central role whose
        /// hospital is the record's primary hospital may withdraw a Sent record. Other role values
        /// change nothing, so the page stays read-only.
        /// </summary>
        private void InitEditMode()
        {
            switch (_accountDetail.ConsultationRoleType)
            {
                case ConsultationRoleType.Primary:
                    if (Record.State == ConsultationState.Sent ||
                        (Record.State == ConsultationState.Confirmed && Record.AppointmentTime.Date >= DateTime.Today))
                    {
                        Editable = true;
                    }
                    break;
                case ConsultationRoleType.Central:
                    if (_accountDetail.HospitalInfo.Id == Record.CentralHospital.Id ||
                        _accountDetail.Features.FirstOrDefault(x => x.Name == "SuperUser") != null)
                    {
                        if (Record.State == ConsultationState.Sent)
                        {
                            Editable = true;
                        }
                    }
                    if (_accountDetail.HospitalInfo.Id == Record.PrimaryHosptial.Id && 
                        Record.State == ConsultationState.Sent)
                    {
                        WithDrawCommand.IsVisible = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// When the current account is not among the returned experts, every expert is listed with
        /// no "Unspecified" entry. The record's expert is selected when its id matches, otherwise
        /// the selection is null and submit will ask for an expert. When the account is one of
        /// them, only one entry is added: the record's expert if found, otherwise the account
        /// itself. That entry is selected.
        /// </summary>
        private async void InitExperts(string hospitalId, string expertId)
        {
            var experts = await _remoteDiagnosisManager.GetExpertsAsync(hospitalId);
            Experts.Clear();
            var account = experts.FirstOrDefault(c => c.Id == _accountDetail.Id);
            if (account == null)
            {
                foreach (var expert in experts)
                {
                    Experts.Add(new ExpertInfoViewModel(expert.Id, expert.UserName));
                }
                OnPropertyChanged(() => Experts);
                if (!string.IsNullOrEmpty(expertId))
                {
                    var curExpert =
                        Experts.FirstOrDefault(
                            a => a.ExpertId == expertId);
                    SelectedExpert = curExpert ?? null;
                    return;
                }
                SelectedExpert = null;
            }
            else
            {
                var expertinfo = experts.FirstOrDefault(c => c.Id == expertId);
                if (expertinfo != null)
                {
                    var model = new ExpertInfoViewModel(expertinfo.Id, expertinfo.UserName);
                    Experts.Add(model);
                    SelectedExpert = model;
                }
                else
                {
                    var model = new ExpertInfoViewModel(account.Id, account.UserName);
                    Experts.Add(model);
                    SelectedExpert = model;
                }
            }
        }

        /// <summary>
        /// Same checks as the arrange page: no record, no expert or an empty expert id, or a time
        /// before now each stop with a hint before the base submit runs.
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            if (Record == null)
            {
                return;
            }

            //  增加了对会诊专家未选择的提示，提醒医生选择会诊专家
            if (SelectedExpert == null || string.IsNullOrEmpty(SelectedExpert.ExpertId))
            {
                _uiManager.ShowHintMessage("ExpertNotspecified");
                return;
            }

            var arrangeDT = new DateTime(ConsultationDate.Year, ConsultationDate.Month, ConsultationDate.Day, SelectedHour, SelectedMinute, 0);
            if (arrangeDT < DateTime.Now)
            {
                _uiManager.ShowHintMessage("AppointmentTimeEarly");
                return;
            }
            // Runs without being awaited, so the base submit follows immediately.
            ArrangeConsultation(arrangeDT);

            base.OnExecuteSubmitCommand(o);
        }

        private async void ArrangeConsultation(DateTime arrangeDt)
        {
            if (await _remoteDiagnosisManager.ArrangeConsultationAsync(Record.Id, arrangeDt, SelectedExpert?.ExpertId, SelectedExpert?.ExpertName))
            {
                _uiManager.ShowHintMessage("Success");
            }
            else
            {
                _uiManager.ShowHintMessage("ArrangeFailHint");
            }
        }
    }
}
