/*
 * Holds one quality-control record of a report for display, with edit and delete commands that
 * only the record's own author can see. The constructor resolves the shared managers from
 * AppManager. Delete calls the Remedical client and, on success, marks the report unqualified and
 * hides its QC logo. Edit only sets a shared flag, which the score window reads when it submits.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels
{
    public class QCRecordOfReport
    {
        private IAccountManager _accountManager;
        private ILocalDataManager localDataManager;
        private IvCloudClientManager _vCloudClientManager;
        private IExamDataManager examDataManager;
        private INewReportManager _newReportManager;

        public string Id { get; set; }
        public string QCOpinions { get; set; }
        public double QCScore { get; set; }
        public string QCPersonnel { get; set; }
        public string QCTime { get; set; }

        public string ReportId { get; set; }

        public double EssentialInformation { get; set; }

        public double ReportDescriptionAndMeasurement { get; set; }
        public double UltrasonicPrompt { get; set; }
        public double TheReportImageIsClear { get; set; }
        public double Other { get; set; }
        public double ComprehensiveScore { get; set; }

        public ButtonCommand EditCommond { get; set; }
        public ButtonCommand DeleteMyQCCommand { get; set; }

        public bool IsVisible { get; set; }

        private IUIManager _uiManager;
        public IUIManager uIManager
        {
            get { return _uiManager; }
        }

        /// <summary>
        /// accountId is the id of the person who made the QC record, not necessarily the current
        /// user; it is kept as Id and compared with the local account to decide command visibility.
        /// </summary>
        public QCRecordOfReport(string accountId,string reportId)
        {
            ReportId = reportId;

            Id = accountId;

            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            examDataManager = AppManager.Instance.GetManager<IExamDataManager>();

            localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();

            // Both commands are shown only when the record's author equals the logged-in account;
            // the check runs once here, so a later change of the local account is not reflected.
            EditCommond = new ButtonCommand(OnClickEditQC, "") { IsVisible = this.Id == localDataManager.AccountId };
            DeleteMyQCCommand = new ButtonCommand(OnClickDeleteQC, "")
            { IsVisible = this.Id == localDataManager.AccountId };
        }

        private async void OnClickDeleteQC(object obj)
        {
            // The server delete is keyed by the report and by the record author's id, not by the
            // current user's id.
            if (await _vCloudClientManager.Remedical.DeleteReportQC(ReportId, Id) == true)
            {            
                var status = await _newReportManager.SetReportQualtityState(ReportId, QualifiedState.Unqualified , QualityType.CloseQC);
                uIManager.ShowHintMessage("DeleteSuccess");
                // Set on the shared Remedical client only after a successful delete, so other
                // holders of that client can tell a QC record was removed.
                _vCloudClientManager.Remedical.IfDeleteReportQC = true;
                _newReportManager.SetIfShowQCLogoOnReport(ReportId, false);
            }
            else
            {
                uIManager.ShowHintMessage("DeleteQCFailed");
            }
            // Runs after both success and failure, so after any delete attempt the score window's
            // next submit adds a new record instead of editing.
            _vCloudClientManager.Remedical.LoadOpinionIntoReportTextbox = false;
        }

        private void OnClickEditQC(object obj)
        {
            // Turning this flag on switches the score window's submit from adding a QC record to
            // editing the existing one.
            _vCloudClientManager.Remedical.LoadOpinionIntoReportTextbox = true;
        }
    }
}
