/*
 * Tab view model listing follow-up visit records. It copies the manager's FollowUpVisitRecords
 * each time the manager raises OnFollowUpRecordsChangedHandler. The Open button appears only once
 * a record is selected; it is hidden at start, after each refresh and when an empty list is
 * assigned. Open shows an AddFollowUpRecordViewModel page for the selected record.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class FollowUpRecordsViewModel : TabItemViewModel
    {
        private IRemoteDiagnosisManager _remoteDiagnosisManager;

        private List<FollowUpVisitClientMessage> _followUpVisitRecords;

        private FollowUpVisitClientMessage _selectedFollowUpRecord;

        public List<FollowUpVisitClientMessage> FollowUpVisitRecords
        {
            get => _followUpVisitRecords;
            set
            {
                // The comparison is by reference, so assigning the same list instance again raises
                // no notification.
                if (_followUpVisitRecords != value)
                {
                    _followUpVisitRecords = value;
                    OnPropertyChanged(() => FollowUpVisitRecords);
                    if (value != null)
                    {
                        // Only an empty list hides the button here; a non-empty list leaves
                        // visibility to the selection.
                        if (_followUpVisitRecords?.Count <= 0)
                        {
                            if (OpenFollowUpRecordCommond != null)
                            {
                                OpenFollowUpRecordCommond.IsVisible = false;
                            }
                        }
                    }
                }
            }
        }

        public FollowUpVisitClientMessage SelectedFollowUpRecord
        {
            get => _selectedFollowUpRecord;
            set
            {
                _selectedFollowUpRecord = value;
                // Selecting null does not hide the button, and this setter raises no change
                // notification.
                if (value != null)
                {
                    OpenFollowUpRecordCommond.IsVisible = true;
                }

            }
        }

        public ButtonCommand OpenFollowUpRecordCommond { get; }

        public FollowUpRecordsViewModel():base("FollowUpVisit")
        {
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            // The command is created before FollowUpVisitRecords is first assigned on the next
            // line, so the setter finds it non-null.
            OpenFollowUpRecordCommond = new ButtonCommand(OpenFollowUpRecord, "Open") { IsVisible = false };
            FollowUpVisitRecords = new List<FollowUpVisitClientMessage>();
            _remoteDiagnosisManager.OnFollowUpRecordsChangedHandler += _remoteDiagnosisManager_OnFollowUpRecordsChangedHandler;
        }

        private async void OpenFollowUpRecord(object obj)
        {
            try
            {
                IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                // Failures while showing the page are only logged.
                await uiManager.ShowPageAsync<IAddFollowUpRecordViewModel>(new AddFollowUpRecordViewModel(SelectedFollowUpRecord));
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Open AddFollowUpRecordWindow failed, ex :{exception}");
            }
        }

        private void _remoteDiagnosisManager_OnFollowUpRecordsChangedHandler(object sender, EventArgs e)
        {
            FollowUpVisitRecords = _remoteDiagnosisManager.FollowUpVisitRecords;
            // Hidden after every refresh, because the previous selection may belong to the old
            // list.
            OpenFollowUpRecordCommond.IsVisible = false;
        }
    }
}
