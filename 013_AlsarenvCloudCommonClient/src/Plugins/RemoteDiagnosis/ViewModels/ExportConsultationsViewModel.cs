/*
 * Modal dialog where the user picks a doctor and a day, then exports that day's consultations. The
 * constructor starts InitData without awaiting it; InitData fills Doctors sorted by display name
 * and preselects the first one. OnExport queries from midnight of the chosen day to the next
 * midnight and passes a non-empty result to ExportRequest subscribers before closing. If no
 * records are found, no doctor is selected, or the query fails, a hint is shown and the dialog
 * stays open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ExportConsultationsViewModel : ModalPageViewModel, IExportConsultationsViewModel
    {
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;

        private readonly IUIManager _uiManager;

        public event EventHandler<List<ConsultationRecord>> ExportRequest;

        public DateTime ConsultationDate { get; set; }

        public ButtonCommand ExportCommand { get; set; }

        public ObservableCollection<DoctorInfo> Doctors { get; set; }

        public DoctorInfo SelectedDoctor { get; set; }

        public ExportConsultationsViewModel()
        {
            // The default date is tomorrow at the current time of day; OnExport ignores the time
            // part.
            ConsultationDate = DateTime.Now.AddDays(1);
            ExportCommand = new ButtonCommand(OnExport, "Export");
            Doctors = new ObservableCollection<DoctorInfo>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // InitData is async void and is not awaited, so Doctors can still be empty when the
            // constructor returns.
            InitData();
        }


        public async void InitData()
        {

            var doctors = await _remoteDiagnosisManager.FindDoctorsAsync();
            // A null result leaves Doctors empty and SelectedDoctor null, so OnExport later shows
            // "ExpertIsEmpty".
            if (doctors == null) return;
            doctors = doctors.OrderBy(x => x.DisplayName).ToList();
            foreach (var doctorInfo in doctors)
            {
                Doctors.Add(doctorInfo);
            }

            SelectedDoctor = doctors.FirstOrDefault();
            // SelectedDoctor is an auto-property that raises no notification of its own, so the
            // change is announced here.
            OnPropertyChanged(() => SelectedDoctor);
        }

        public async void OnExport(object obj)
        {
            IsBusy = true;
            try
            {
                if (SelectedDoctor != null)
                {
                    var doctorId = SelectedDoctor.Id;
                    var consultationRecords =
              await _remoteDiagnosisManager.FindExportedConsultationsAsync(doctorId,
                  new DateTime(ConsultationDate.Year, ConsultationDate.Month, ConsultationDate.Day),
                  new DateTime(ConsultationDate.Year, ConsultationDate.Month, ConsultationDate.Day).AddDays(1));

                    if (consultationRecords == null || consultationRecords.Count == 0)
                    {
                        _uiManager.ShowHintMessage("NoRemoteDiagnosis");
                    }
                    else
                    {
                        ExportRequest?.Invoke(this, consultationRecords);
                        // The dialog closes only after records were found and handed to
                        // subscribers.
                        OnClosedRequest();

                    }
                }
                else
                {
                    _uiManager.ShowHintMessage("ExpertIsEmpty");
                }
            }
            catch (Exception ex)
            {
                // Every exception, whatever its cause, shows the "ExportFileOccupied" hint; the
                // details go only to the log.
                _uiManager.ShowHintMessage(TranslateHelper.Translate("ExportFileOccupied"));
                Logger.WriteLineError($"Export Consultations Failed:{ex}");
            }

            // Reached on every path, because all exceptions are caught above.
            IsBusy = false;
        }
    }
}
