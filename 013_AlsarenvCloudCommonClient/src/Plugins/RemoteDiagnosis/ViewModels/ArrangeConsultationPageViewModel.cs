/*
 * Backs a modal page that sets an appointment time and an expert for a consultation record. The
 * constructor reads the current time and expert from the record and fills fixed hour and minute
 * choice lists. It also starts loading the central hospital's experts in the background. On
 * submit, the chosen date, hour and minute are joined into one time and checked: an expert must be
 * chosen and the time must not be past. The time is then sent to the remote diagnosis manager, and
 * its answer is shown as a hint.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ArrangeConsultationPageViewModel : ModalPageViewModel, IArrangeConsultationPageViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;

        public ConsultationRecord Record { get; set; }

        public DateTime SelectStartDate { get; set; }

        /// <summary>
        /// Only the date part is kept here; submit adds SelectedHour and SelectedMinute to it.
        /// </summary>
        public DateTime ConsultationDate { get; set; }

        private int _selectedHour;
        public int SelectedHour
        {
            get
            {
                return _selectedHour;
            }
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

        /// <summary>
        /// Holds 24 hours beginning at 8: 8 through 23, then 0 through 7.
        /// </summary>
        public List<int> AvailableHours { get; }

        public List<int> AvailableMinutes { get; }

        public ObservableCollection<ExpertInfoViewModel> Experts { get; set; }

        private ExpertInfoViewModel _selectedExpert;
        public ExpertInfoViewModel SelectedExpert
        {
            get
            {
                return _selectedExpert;
            }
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
        /// The record must not be null, because its members are read directly. Experts is created
        /// before InitExperts runs, because that method clears and fills it. InitExperts is async
        /// void, so the constructor returns before the list arrives, and SelectedExpert stays null
        /// until then.
        /// </summary>
        public ArrangeConsultationPageViewModel(ConsultationRecord record)
        {
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            Experts = new ObservableCollection<ExpertInfoViewModel>();
            Record = record;
            InitExperts(record.CentralHospital?.Id, record.ExpertInfo?.Id);
            ConsultationDate = record.AppointmentTime.Date;
            SelectStartDate = DateTime.Now.Date;
            // An hour of 0 is shown as 8, the first entry of AvailableHours, so 00:30 becomes
            // 08:30 while 14:20 stays as it is.
            SelectedHour = record.AppointmentTime.Hour == 0 ? 8 : record.AppointmentTime.Hour;
            SelectedMinute = record.AppointmentTime.Minute;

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
        /// Rebuilds Experts with an "Unspecified" entry first, whose id is empty, followed by the
        /// experts returned for the hospital. A matching expertId selects that expert. A null or
        /// empty id, or an id not in the list, falls back to Unspecified, which submit refuses.
        /// </summary>
        private async void InitExperts(string hospitalId, string expertId)
        {
            var experts = await _remoteDiagnosisManager.GetExpertsAsync(hospitalId);
            Experts.Clear();
            var expertInfo = new ExpertInfoViewModel(string.Empty, TranslateHelper.Translate("Unspecified"));
            Experts.Add(expertInfo);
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
                SelectedExpert = curExpert ?? expertInfo;
                return;
            }

            SelectedExpert = expertInfo;
        }

        /// <summary>
        /// The checks each stop before the base submit: no record does nothing, and no expert or
        /// the empty-id entry shows ExpertNotspecified. A time before now shows
        /// AppointmentTimeEarly. For example, at 14:10 today a choice of 14:05 today is refused.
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
            // ArrangeConsultation is not awaited, so the base submit runs as soon as the request
            // starts and the result hint appears later.
            ArrangeConsultation(arrangeDT);

            base.OnExecuteSubmitCommand(o);
        }

        /// <summary>
        /// The manager's true or false answer picks the Success or ArrangeFailHint hint.
        /// </summary>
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
