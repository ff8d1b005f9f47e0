/*
 * Modal dialog that exports one day's consultations for a chosen doctor. The constructor sets the
 * day to tomorrow and starts loading the doctor list without waiting for it. Pressing Export
 * queries the remote diagnosis manager for that day. If any records come back, it passes them to
 * ExportRequest subscribers and closes the dialog. Otherwise a hint explains why nothing was
 * exported.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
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
            // The time of day is kept here but dropped when the query range is built.
            ConsultationDate = DateTime.Now.AddDays(1);
            ExportCommand = new ButtonCommand(OnExport, "Export");
            Doctors = new ObservableCollection<DoctorInfo>();

            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // InitData is async void, so the constructor returns before the doctors arrive, and
            // the list fills in later.
            InitData();
        }

        public async void InitData()
        {
            var doctors = await _remoteDiagnosisManager.FindDoctors();
            if (doctors != null)
            {
                doctors = doctors.OrderBy(x => x.DisplayName).ToList();
                foreach (var doctor in doctors)
                {
                    Doctors.Add(doctor);
                }
                // SelectedDoctor is an auto-property, so the change is announced by hand. With an
                // empty result it stays null.
                SelectedDoctor = doctors.FirstOrDefault();
                OnPropertyChanged(() => SelectedDoctor);
            }
        }

        public async void OnExport(object obj)
        {
            IsBusy = true;
            try
            {
                if (SelectedDoctor != null)
                {
                    // The range runs from midnight of the chosen day to midnight of the next day,
                    // so a date set at 15:30 covers that whole calendar day.
                    var consultationRecords = await _remoteDiagnosisManager.FindExportedConsultations(SelectedDoctor.Id,
                        new DateTime(ConsultationDate.Year, ConsultationDate.Month, ConsultationDate.Day),
                        new DateTime(ConsultationDate.Year, ConsultationDate.Month, ConsultationDate.Day).AddDays(1));
                    if (consultationRecords == null || consultationRecords.Count == 0)
                    {
                        _uiManager.ShowHintMessage("NoRemoteDiagnosis");
                    }
                    else
                    {
                        // Subscribers run inside the try, so an exception thrown by one of them
                        // shows the ExportFileOccupied hint and leaves the dialog open.
                        ExportRequest?.Invoke(this, consultationRecords);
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
                _uiManager.ShowHintMessage(TranslateHelper.Translate("ExportFileOccupied"));
                Logger.WriteLineError($"Export Consultations Failed:{ex}");
            }
            // Placed after the catch so the busy state is cleared on success and on a caught
            // failure alike.
            IsBusy = false;
        }
    }
}
