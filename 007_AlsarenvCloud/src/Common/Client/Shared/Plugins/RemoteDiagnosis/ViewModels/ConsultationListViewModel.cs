/*
 * Shows the consultations of one session. Starting from a given record in the remote diagnosis
 * manager's cache, it lists the records that share its appointment day, primary hospital, expert
 * and terminal and whose state is still before WaitForReportUpload, sorted by appointment time.
 * Changing the selection asks the server to move the previous record to WaitForReportUpload and
 * the new one to Started. Successful changes are mirrored on the list items, and the manager's
 * current record id and ListShowText are updated. SelectedConsultationRecordChanged fires right
 * after the change handler starts, before its server calls finish.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationListViewModel : ViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;
        private AppointmentExamRecodViewModel _selectedConsultationRecord;
        public ObservableCollection<AppointmentExamRecodViewModel> ConsultationRecords { get; set; }

        public event EventHandler<AppointmentExamRecodViewModel> SelectedConsultationRecordChanged;
        public AppointmentExamRecodViewModel SelectedConsultationRecord
        {
            get => _selectedConsultationRecord; set
            {
                if (_selectedConsultationRecord != value)
                {
                    // The previous id is captured before the field is replaced, so the handler can
                    // move that record on.
                    var oldConsultationRecordId = _selectedConsultationRecord?.ConsultationRecordId;
                    _selectedConsultationRecord = value;
                    OnPropertyChanged(() => SelectedConsultationRecord);
                    // The handler is async void, so the event below fires while its server updates
                    // may still be pending.
                    OnSelectedConsultationtRecordChanged(oldConsultationRecordId, _selectedConsultationRecord.ConsultationRecordId);
                    SelectedConsultationRecordChanged?.Invoke(this, value);
                }
            }
        }

        string _listShowText;
        public string ListShowText
        {
            get => _listShowText;
            set
            {
                if (_listShowText != value)
                {
                    _listShowText = value;
                    OnPropertyChanged(() => ListShowText);
                }
            }
        }

        public ConsultationListViewModel(string startId)
        {
            this._remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ConsultationRecords = new ObservableCollection<AppointmentExamRecodViewModel>();
            InitRecords(startId);

        }

        private void InitRecords(string startId)
        {
            // With no start id, or one not found in the cache, the list stays empty and nothing is
            // selected.
            if (string.IsNullOrEmpty(startId)) return;
            var records = _remoteDiagnosisManager.ConsultationRecords;
            var startRecord = records.FirstOrDefault(a => a.Id == startId);
            if (startRecord != null)
            {
                this._remoteDiagnosisManager.CurrentConsultationRecordId = startRecord.Id;
                // State is compared by its integer value, so only states declared before
                // WaitForReportUpload are kept. The start record is listed and selected only if it
                // passes this same filter.
                var timeSort = records.Where(a => a.AppointmentTime.Date == startRecord.AppointmentTime.Date && a.PrimaryHosptial.Id == startRecord.PrimaryHosptial.Id && a.ExpertInfo.Id == startRecord.ExpertInfo.Id && a.TerminalInfo.Id == startRecord.TerminalInfo.Id && (int)a.State < (int)ConsultationState.WaitForReportUpload).OrderBy(a => a.AppointmentTime);
                foreach (var item in timeSort)
                {
                    var viewModel = new AppointmentExamRecodViewModel(item);
                    if (item.Id == startId)
                    {
                        // The start record is marked Started only on the local item. Because
                        // nothing was selected before, the change handler gets an empty old id and
                        // returns at once, so this selection sends no state update to the server.
                        viewModel.State = ConsultationState.Started;
                        SelectedConsultationRecord = viewModel;
                        ListShowText = viewModel.PatientName + " " + viewModel.StateDescriptionForLiving;
                    }
                    // Items are added on the main dispatcher thread, and the selection above is
                    // set before its item is in the collection.
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        this.ConsultationRecords.Add(viewModel);
                    });

                }
            }
        }

        private async void OnSelectedConsultationtRecordChanged(string consultationRecordId, string newConsultationRecordId)
        {
            try
            {
                // Without a previous record the whole handler returns, which also skips starting
                // the new record and refreshing ListShowText.
                if (string.IsNullOrEmpty(consultationRecordId)) return;

                //发送已完成通知
                var success = await _remoteDiagnosisManager.UpdateConsultationStateAsync(consultationRecordId,
                    ConsultationState.WaitForReportUpload);
                // The local item state changes only when the server call reports success.
                if (success)
                {
                    var record = this.ConsultationRecords.FirstOrDefault(a => a.ConsultationRecordId == consultationRecordId);
                    if (record != null)
                    {
                        record.State = ConsultationState.WaitForReportUpload;
                    }
                }


                if (!string.IsNullOrEmpty(newConsultationRecordId))
                {
                    // The list item is looked up before the awaited server call.
                    var record = this.ConsultationRecords.FirstOrDefault(a =>
                        a.ConsultationRecordId == newConsultationRecordId);
                    var started = await _remoteDiagnosisManager.UpdateConsultationStateAsync(newConsultationRecordId,
                        ConsultationState.Started);
                    if (started)
                    {
                        if (record != null)
                        {
                            record.State = ConsultationState.Started;
                        }
                    }
                    // The manager's current id moves to the new record even when the server did
                    // not confirm Started.
                    _remoteDiagnosisManager.CurrentConsultationRecordId = newConsultationRecordId;
                }

                ListShowText = this.SelectedConsultationRecord.PatientName + " " + this.SelectedConsultationRecord.StateDescriptionForLiving;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError("OnSelectedConsultationtRecordChanged fail:" + ex);
            }
        }
    }
}
