/*
 * Shows the consultation records that share the start record's appointment day, primary hospital,
 * expert, doctor and terminal, and tracks which of them is selected. The constructor gets its
 * managers and fills ConsultationRecords from the remote diagnosis manager's records, selecting
 * the start record and marking it Unchecked. Changing SelectedConsultationRecord asks the server
 * to move the previous record to InDiagnosis and the new one to Unchecked. It then points the
 * manager's current record id at the new record and refreshes ListShowText. Changes to the
 * collection go through the main dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    /// <summary>
    /// 会诊申请列表ViewModel
    /// </summary>
    public class ConsultationListViewModel : ViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Filled only by InitRecords and set to null in DoDispose, so code running after disposal
        /// must use ?. as the change handler does.
        /// </summary>
        public ObservableCollection<AppointmentExamRecodViewModel> ConsultationRecords { get; set; }

        public event EventHandler<AppointmentExamRecodViewModel> SelectedConsultationRecordChanged;

        private AppointmentExamRecodViewModel _selectedConsultationRecord;
        public AppointmentExamRecodViewModel SelectedConsultationRecord
        {
            get { return _selectedConsultationRecord; }
            set
            {
                if (_selectedConsultationRecord != value)
                {
                    // The old id is read before the field is overwritten so the handler can move
                    // that record back to InDiagnosis.
                    string oldConsultationRecordId = _selectedConsultationRecord?.ConsultationRecordId;
                    _selectedConsultationRecord = value;
                    this.OnPropertyChanged(() => this.SelectedConsultationRecord);
                    // The handler is async void, so the setter returns before the server calls
                    // finish, and ListShowText may change afterwards.
                    this.OnSelectedConsultationtRecordChanged(oldConsultationRecordId, _selectedConsultationRecord?.ConsultationRecordId);
                    if (_selectedConsultationRecord != null)
                    {
                        // Listeners hear only about a non-null selection; clearing the selection
                        // raises PropertyChanged but not this event.
                        SelectedConsultationRecordChanged?.Invoke(this, value);
                    }
                }
            }
        }

        private string _listShowText;
        public string ListShowText
        {
            get
            {
                return _listShowText;
            }
            set
            {
                if (_listShowText != value)
                {
                    _listShowText = value;
                    this.OnPropertyChanged(() => this.ListShowText);
                }
            }
        }


        public ConsultationListViewModel(string startId)
        {
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ConsultationRecords = new ObservableCollection<AppointmentExamRecodViewModel>();
            this.InitRecords(startId);
        }

        private void InitRecords(string startId)
        {
            // Without a start id the list stays empty and nothing is selected.
            if (string.IsNullOrEmpty(startId))
            {
                return;
            }
            var records = _remoteDiagnosisManager.ConsultationRecords;
            var startRecord = records.FirstOrDefault(a => a.Id == startId);
            if (startRecord != null)
            {
                // Set here because the first selection below has no previous id, and in that case
                // the change handler returns before it updates the new record or the current id.
                _remoteDiagnosisManager.CurrentConsultationRecordId = startRecord.Id;
                // Keeps records on the start record's calendar day with the same hospital, expert,
                // doctor and terminal, and with State strictly between Modified and Canceled in
                // enum order, sorted by appointment time. The start record is listed and selected
                // only if its own state passes this filter.
                foreach (ConsultationRecord consult in records.Where(a => a.AppointmentTime.Date == startRecord.AppointmentTime.Date && a.PrimaryHosptial.Id == startRecord.PrimaryHosptial.Id && a.ExpertInfo.Id == startRecord.ExpertInfo.Id && a.DoctorInfo.Id == startRecord.DoctorInfo.Id && a.TerminalInfo.Id == startRecord.TerminalInfo.Id && a.State < ConsultationState.Canceled && a.State > ConsultationState.Modified).OrderBy(a => a.AppointmentTime))
                {
                    var viewModel = new AppointmentExamRecodViewModel(consult);
                    if (consult.Id == startId)
                    {
                        // Marked Unchecked only locally, because the first selection below makes
                        // no server call.
                        viewModel.State = ConsultationState.Unchecked;
                        // Selected before the item is added to the collection; the handler does
                        // nothing for a first selection, so the missing item does not matter here.
                        this.SelectedConsultationRecord = viewModel;
                        this.ListShowText = viewModel.PatientName + " " + viewModel.StateDescriptionForLiving;
                    }
                    this._platformManager.MainDispatcher.Invoke(() => this.ConsultationRecords.Add(viewModel));

                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Items are disposed first; the collection is then cleared and replaced with null on
            // the main dispatcher.
            foreach (var item in ConsultationRecords) { item.Dispose(); }
            this._platformManager.MainDispatcher.Invoke(() =>
            {
                this.ConsultationRecords?.Clear();
                this.ConsultationRecords = null;
            });
        }

        private async void OnSelectedConsultationtRecordChanged(string consultationRecordId, string newConsultationRecordId)
        {
            try
            {
                // With no previous selection, nothing is sent to the server, not even for the new
                // record.
                if (string.IsNullOrEmpty(consultationRecordId)) { return; }
                // The local item becomes InDiagnosis only when the server call reports success and
                // the item is still in the list.
                if (await _remoteDiagnosisManager.UpdateConsultationStateAsync(consultationRecordId, ConsultationState.InDiagnosis))
                {
                    var record = this.ConsultationRecords?.FirstOrDefault(a => a.ConsultationRecordId == consultationRecordId);
                    if (record != null) { record.State = ConsultationState.InDiagnosis; }
                }
                if (!string.IsNullOrEmpty(newConsultationRecordId))
                {
                    // The lookup runs before the await. If it returns null, only the server state
                    // and CurrentConsultationRecordId change.
                    var record = this.ConsultationRecords?.FirstOrDefault(a => a.ConsultationRecordId == newConsultationRecordId);
                    if (await _remoteDiagnosisManager.UpdateConsultationStateAsync(newConsultationRecordId, ConsultationState.Unchecked)
                        && record != null)
                    {
                        record.State = ConsultationState.Unchecked;
                    }
                    // The manager's current id moves to the new record even when the server update
                    // returns false.
                    _remoteDiagnosisManager.CurrentConsultationRecordId = newConsultationRecordId;
                }
                if (this.SelectedConsultationRecord != null)
                {
                    ListShowText = this.SelectedConsultationRecord.PatientName + " " + this.SelectedConsultationRecord.StateDescriptionForLiving;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged here because an async void method cannot pass them to the
                // caller.
                Logger.WriteLineError("OnSelectedConsultationtRecordChanged fail:" + ex.ToString());
            }
        }
    }
}
