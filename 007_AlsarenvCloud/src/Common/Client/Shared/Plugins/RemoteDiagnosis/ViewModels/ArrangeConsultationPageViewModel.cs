/*
 * Edits the appointment of one consultation record in a modal page. The expert list for the
 * record's central hospital loads in the background, and the hour and minute pickers start from
 * the record's appointment time. On submit it checks that an expert with an id is chosen and that
 * the combined date and time is not before now. It then sends the arrangement to the remote
 * diagnosis manager and reports the result with a hint message. The request is not awaited, so the
 * base submit handling goes on before the server replies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class ArrangeConsultationPageViewModel : ModalPageViewModel, IArrangeConsultationPageViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IUIManager _uiManager;
        public ConsultationRecord Record { get; set; }
        public DateTime SelectStartDate { get; set; }
        public DateTime ConsultationDate { get; set; }
        private int _selectedHour;
        public int SelectedHour
        {
            get => _selectedHour;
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
            get => _selectedMinute;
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

        public ArrangeConsultationPageViewModel(ConsultationRecord record)
        {
            this._remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();

            Experts = new ObservableCollection<ExpertInfoViewModel>();
            Record = record;
            // InitExperts is async void and not awaited, so the constructor returns before the
            // expert list is filled, and Experts and SelectedExpert change later through property
            // notifications. A missing hospital or expert object passes a null id.
            InitExperts(record.CentralHospital?.Id, record.ExpertInfo?.Id);
            ConsultationDate = record.AppointmentTime.Date;
            SelectStartDate = DateTime.Now.Date;
            // A stored hour of 0 is shown as 8, the first entry of AvailableHours; for example an
            // appointment at 00:30 opens with 8 and 30 selected.
            SelectedHour = record.AppointmentTime.Hour == 0 ? 8 : record.AppointmentTime.Hour;
            SelectedMinute = record.AppointmentTime.Minute;
            // Hours run 8 to 23 and then 0 to 7, 24 entries in all, so the picker starts at 8 and
            // the early morning hours come last.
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
            // Minutes step by 5: 0, 5, … 55, twelve entries.
            for (int i = 0; i < 60; i += 5)
            {
                AvailableMinutes.Add(i);
            }
        }

        private async void InitExperts(string hospitalId, string expertId)
        {
            var experts = await _remoteDiagnosisManager.GetExpertsAsync(hospitalId);
            this.Experts.Clear();
            // The Unspecified entry has an empty id and is always first. It is the selection when
            // no expert id is given or none matches, and submit rejects it.
            var unspecified = new ExpertInfoViewModel(string.Empty, TranslateHelper.Translate("Unspecified"));
            this.Experts.Add(unspecified);
            foreach (var item in experts)
            {
                var viewModel = new ExpertInfoViewModel(item.Id, item.UserName);
                this.Experts.Add(viewModel);
            }

            this.OnPropertyChanged(() => this.Experts);
            if (!string.IsNullOrEmpty(expertId))
            {
                var selectExpert = this.Experts.FirstOrDefault(a => a.ExpertId == expertId);
                this.SelectedExpert = selectExpert ?? unspecified;

            }
            else
            {
                this.SelectedExpert = unspecified;
            }
        }

        /// <summary>
        /// Submit stops silently when there is no record, and shows a hint when no expert with an
        /// id is chosen or when the time is before now.
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            if (this.Record == null) return;

            if (this.SelectedExpert == null || string.IsNullOrEmpty(SelectedExpert.ExpertId))
            {
                _uiManager.ShowHintMessage("ExpertNotspecified");
                return;
            }
                
            // Keeps only the date part of ConsultationDate and adds the picked hour and minute
            // with zero seconds; for example hour 9 and minute 30 give 09:30:00 on that day.
            var arrangeDt = new DateTime(this.ConsultationDate.Year, this.ConsultationDate.Month, this.ConsultationDate.Day, this.SelectedHour, this.SelectedMinute, 0);

            if (arrangeDt < DateTime.Now)
            {
                _uiManager.ShowHintMessage("AppointmentTimeEarly");
                return;
            }
            // ArrangeConsultation is async void and not awaited, so the base submit handling runs
            // before the server answers, and success or failure appears later as a hint.
            ArrangeConsultation(arrangeDt);
            base.OnExecuteSubmitCommand(o);
        }

        private async void ArrangeConsultation(DateTime arrangeDt)
        {
            var success = await _remoteDiagnosisManager.ArrangeConsultationAsync(Record.Id, arrangeDt, SelectedExpert?.ExpertId, SelectedExpert?.ExpertName);
            if (success)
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
