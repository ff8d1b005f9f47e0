/*
 * Backs a follow-up visit form in two modes chosen by the constructor. Given a consultation
 * record, it prefills the patient's name and contact and shows a submit command. That command
 * sends every field, with the record's Id, to the remote diagnosis manager. Given a visit message,
 * it chains to the first constructor with no record, so submitting stays hidden and only the
 * visit's time is filled in. The page closes only when the manager reports success.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    /// <summary>
    /// Follow-up visit form. Opened for a consultation record it adds a visit
    /// through IRemoteDiagnosisManager.AddFollowUpVisitInfo; opened for an existing visit it shows that visit's time.
    /// </summary>
    public class AddFollowUpRecordViewModel : BasePageViewModel, IAddFollowUpRecordViewModel
    {
        private readonly ConsultationRecord _consultationRecord;

        public string PatientName { get; set; }
        public string PatientPhone { get; set; }
        public string GeneralCase { get; set; }
        public string ClinicalSituation { get; set; }
        public string Doctor { get; set; }
        /// <summary>
        /// Defaults to the moment the form is built; the visit-message constructor overwrites it
        /// when a message is given.
        /// </summary>
        public DateTime OccurredTime { get; set; } = DateTime.Now;

        /// <summary>Saves the visit; shown only for a new visit of a consultation record.</summary>
        public ButtonCommand SubmitCommand { get; }

        public AddFollowUpRecordViewModel(ConsultationRecord consultationRecord)
        {
            _consultationRecord = consultationRecord;
            PatientName = consultationRecord?.PatientName;
            PatientPhone = consultationRecord?.PatientContactInfo;
            // OnSubmit reads the record's Id, so it needs a record; the command is hidden whenever
            // there is none.
            SubmitCommand = new ButtonCommand(OnSubmit, "Submit") { IsVisible = consultationRecord != null };
        }

        public AddFollowUpRecordViewModel(FollowUpVisitClientMessage followUpRecord) : this((ConsultationRecord)null)
        {
            if (followUpRecord != null)
            {
                OccurredTime = followUpRecord.OccurredTime;
            }
        }

        private async void OnSubmit(object o)
        {
            try
            {
                IsBusy = true;
                var manager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
                if (await manager.AddFollowUpVisitInfo(_consultationRecord.Id, PatientName, PatientPhone, GeneralCase, ClinicalSituation, Doctor, OccurredTime))
                {
                    OnClosedRequest();
                }
                else
                {
                    // A false result keeps the page open so the user can try again; an exception
                    // is only logged, with no message shown, and IsBusy is cleared either way.
                    AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("SaveFailed");
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Add follow-up visit failed: {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
