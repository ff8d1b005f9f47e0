/*
 * Presents a searchable, filterable list of consultation records that mirrors the records held by
 * the remote diagnosis manager. The manager's ConsultationRecordsChanged and
 * ConsultationRecordUpdated events add, remove and reorder the list, and every change to the list
 * runs on the platform's main dispatcher. The commands only ask the manager to refresh or load
 * more, or they open pages, so new data always comes back through those events. The chosen record
 * is copied into the manager's SelectedConsultationRecord. Opening the page from the menu sets
 * role-based visibility first, then shows the page, then starts a refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class RemoteDiagnosisPageViewModel : MainMenuItemViewModel, IRemoteDiagnosisPageViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly IAccountManager _accountManager;
        private readonly IRtcChatLiveManager _rtcChatLiveManager;
        /// <summary>
        /// Keeps ExamRecords ordered: a record goes just before the first entry for which
        /// Compare(existing, record) returns -1, or at the end when there is no such entry.
        /// </summary>
        private readonly ConsultationRecordCompare _consultationRecordCompare;

        public ButtonCommand AppointmentCommand { get; }
        public ButtonCommand ExportCommand { get; }
        public ObservableCollection<AppointmentExamRecodViewModel> ExamRecords { get; set; }
        public ButtonCommand SearchCommand { get; }
        public ButtonCommand SearchMoreCommand { get; }
        public ICommand ShowFilterDetailCommand { get; }
        public PrimarySearchBarViewModel SearchViewModel { get; }
        public ICommand FuzzySearchCommand { get; }

        public ConsultationFilterViewModel Filter { get; set; }

        private string _searchText;
        private AppointmentExamRecodViewModel _selectedExamRecord;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IPlatformManager _platformManager;

        public AppointmentExamRecodViewModel SelectedExamRecord
        {
            get => _selectedExamRecord;
            set
            {
                // The early return stops a repeated assignment, such as restoring the same
                // selection after a move, from raising a notification again or re-setting the
                // manager's selection.
                if (_selectedExamRecord == value)
                    return;

                _selectedExamRecord = value;
                OnPropertyChanged(() => SelectedExamRecord);
                OnConsultationChanged();
            }
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (_searchText != value)
                {
                    _searchText = value;
                    OnPropertyChanged(()=> SearchText);
                }
            }
        }
        public DiagnosisDetailViewModel ExamRecordDetail { get; set; }
        public Role UserRole { get; private set; }
        
        

        /// <summary>
        /// The two manager event handlers attached here are detached in DoDispose, so this instance
        /// keeps receiving updates until it is disposed.
        /// </summary>
        public RemoteDiagnosisPageViewModel()
        {
            _consultationRecordCompare = new ConsultationRecordCompare();
            PluginType = PluginType.RemoteDiagnosis;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _rtcChatLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _remoteDiagnosisManager.ConsultationRecordUpdated += OnConsultationRecordUpdated;
            _remoteDiagnosisManager.ConsultationRecordsChanged += OnConsultationRecordsChanged;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            AppointmentCommand = new ButtonCommand(OnAddAppointment, "Appointment");
            ExportCommand = new ButtonCommand(OnExportConsultations, "Export") {IsVisible = false};
            ExamRecords = new ObservableCollection<AppointmentExamRecodViewModel>();
            SearchViewModel = new PrimarySearchBarViewModel(OnFuzzySearch);
            SearchCommand = new ButtonCommand(OnRefresh, "Search");
            FuzzySearchCommand = new RelayCommand(OnFuzzySearch);
            SearchMoreCommand = new ButtonCommand(OnExecuteSearchMore, "SearchMore");
            // The lambda reads Filter only when it runs, so it is fine that Filter is assigned a
            // few lines later.
            ShowFilterDetailCommand = new RelayCommand(() =>
            {
                Filter.IsVisible = !Filter.IsVisible;
            });
            
            // The filter wraps the manager's AppointmentFilter, so filter edits and the keyword
            // set in OnRefresh both end up in the object the manager queries.
            Filter = new ConsultationFilterViewModel(_remoteDiagnosisManager.AppointmentFilter){IsVisible = false};
            Filter.CheckedChanged+=OnCheckedChanged;
            ExamRecordDetail = new DiagnosisDetailViewModel(true);
            // Caching the page and attaching this instance as its view model is done on the main
            // dispatcher.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                _uiManager.CachePage<IRemoteDiagnosisPageViewModel>();
                _uiManager.GetCachedPage(typeof(IRemoteDiagnosisPageViewModel)).ViewModel = this;
            });
        }

        /// <summary>
        /// Any change to a filter check clears the selection, and through the setter it also clears
        /// the manager's selected record.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            SelectedExamRecord = null;
        }

        /// <summary>
        /// Sets command and tab visibility and UserRole from the current account's consultation
        /// role, and changes nothing when there is no account. A doctor whose hospital has superior
        /// hospitals gets the Doctor role and loses the image and video tabs, while one without
        /// them gets the Expert role. The default case leaves UserRole as it was.
        /// </summary>
        private void InitButtonVisible()
        {
            AccountDetail currentAccount = _accountManager.CurrentAccountDetail;
            if (currentAccount != null)
            {
                switch (currentAccount.ConsultationRoleType)
                {
                    case ConsultationRoleType.HospitalAdmin:
                        ExamRecordDetail.IsVisible = false;
                        AppointmentCommand.IsVisible = false;
                        ExportCommand.IsVisible = true;
                        UserRole = Role.Admin;
                        break;
                    case ConsultationRoleType.Doctor:
                        ExportCommand.IsVisible = false;
                        if (currentAccount.HospitalInfo.SuperiorHospitals != null &&
                            currentAccount.HospitalInfo.SuperiorHospitals.Any())
                        {
                            AppointmentCommand.IsVisible = true;
                            UserRole = Role.Doctor;
                            ExamRecordDetail.RemoveImageTab();
                            ExamRecordDetail.RemoveVideoTab();
                        }
                        else
                        {
                            AppointmentCommand.IsVisible = false;
                            UserRole = Role.Expert;
                        }

                        break;
                    case ConsultationRoleType.ReportEditor:
                        AppointmentCommand.IsVisible = false;
                        ExportCommand.IsVisible = false;
                        UserRole = Role.ReportEditor;
                        var now = DateTime.Now;
                        // A report editor's filter starts and ends at midnight today, so for
                        // example on any day both bounds are that day at 00:00:00.
                        Filter.StartTime = new DateTime(now.Year,now.Month,now.Day,0,0,0);
                        Filter.EndTime = new DateTime(now.Year,now.Month,now.Day,0,0,0);
                        ExamRecordDetail.RemoveVideoTab();
                        break;
                    default:
                        AppointmentCommand.IsVisible = false;
                        break;
                }
            }
        }
        /// <summary>
        /// The current row count is passed in so the manager loads the records after the ones
        /// already shown. Those records arrive through ConsultationRecordsChanged, and a failure is
        /// only logged.
        /// </summary>
        private async void OnExecuteSearchMore(object obj)
        {
            try
            {
                IsBusy = true;
                await _remoteDiagnosisManager.LoadMoreAppointmentsAsync(ExamRecords.Count);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadMore AppointmentExamRecod ex :{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnFuzzySearch()
        {
            OnRefresh(null);
        }

        /// <summary>
        /// On an inspection build, search text longer than 30 characters shows a hint and stops the
        /// refresh: 31 characters is rejected and 30 is accepted.
        /// </summary>
        private async void OnRefresh(object obj)
        {
            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion)
            {
                if (this.SearchText?.Length > 30)
                {
                    _uiManager.ShowHintMessage("SearchTextExceedMaxLength");
                    return;
                }
            }
            // PC builds take the keyword from the SearchText binding, and other systems take it
            // from the search bar view model.
            if (_platformManager.OSType == OSType.PC)
            {
                _remoteDiagnosisManager.AppointmentFilter.Keyword = SearchText;
            }
            else
            {
                _remoteDiagnosisManager.AppointmentFilter.Keyword = SearchViewModel?.SearchBarText;
            }
            try
            {
                IsBusy = true;

                // The refreshed records reach the list through the manager's events, not through
                // this call, and IsBusy is reset even when the call fails.
                await _remoteDiagnosisManager.RefreshAppointmentsAsync();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Refresh AppointmentExamRecod ex :{ex}");

            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Removed records are matched by Id, disposed and then removed. Each added record is
        /// wrapped and placed using the comparer: for example, with [A, B, C] where B is the first
        /// entry comparing -1 against the new record, the list becomes [A, new, B, C].
        /// </summary>
        private void OnConsultationRecordsChanged(object sender, CollectionChangedArgs<ConsultationRecord> e)
        {
            if (e.RemovedItems?.Count() > 0)
            {
                foreach (var item in e.RemovedItems)
                {
                    var existItem = ExamRecords.FirstOrDefault(c => c.ConsultationRecord.Id == item.Id);
                    if (existItem != null)
                    {
                        existItem.Dispose();
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                            ExamRecords.Remove(existItem);
                    });
                    }
                }
            }
            if (e.AddedItems?.Count() > 0)
            {
                foreach (var add in e.AddedItems)
                {
                    // The search runs over a copy of the list as it is at this point, so records
                    // added earlier in this loop are taken into account.
                    var examRecorInfos = ExamRecords.ToList();
                    var newExamRecord = new AppointmentExamRecodViewModel(add);
                    var existOlderAppointmentExamRecordViewModel = examRecorInfos.FirstOrDefault(i =>
                        _consultationRecordCompare.Compare(i.ConsultationRecord, newExamRecord.ConsultationRecord) == -1);

                    //第一筆資料或最舊的一筆資料 //first data or last data
                    if (existOlderAppointmentExamRecordViewModel == null)
                    {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                            ExamRecords.Add(newExamRecord);
                    });
                    }
                    else
                    {
                        // The insert position is the older record's current index in the live
                        // collection.
                        var index = ExamRecords.IndexOf(existOlderAppointmentExamRecordViewModel);
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                            ExamRecords.Insert(index, newExamRecord);
                    });
                    }
                }
            }
        }

        private void OnConsultationChanged()
        {
            if (_selectedExamRecord != null)
            {
                _remoteDiagnosisManager.SelectedConsultationRecord = _selectedExamRecord.ConsultationRecord;
            }
            else
            {
                _remoteDiagnosisManager.SelectedConsultationRecord = null;
            }
        }

        /// <summary>
        /// Opens the add-appointment page with a new view model built from a null argument.
        /// </summary>
        private async void OnAddAppointment(object obj)
        {
            AddAppointmentPageViewModel addAppointmentPageViewModel = new AddAppointmentPageViewModel(null);
            await _uiManager.ShowPageAsync<IAddAppointmentPageViewModel>(addAppointmentPageViewModel);
        }

        private async void OnExportConsultations(object obj)
        {
            var viewModel = new ExportConsultationsViewModel();
            await _uiManager.ShowPageAsync<IExportConsultationsViewModel>(viewModel);
        }

        /// <summary>
        /// Refreshes an existing row in place and then moves it to its sorted position. Records
        /// that are not in the list are ignored, and errors are only logged.
        /// </summary>
        private  void OnConsultationRecordUpdated(object sender, ConsultationRecord record)
        {
            try
            {
                var existedConsultationRecord = ExamRecords.FirstOrDefault(a => a.ConsultationRecord.Id == record.Id);
                if (existedConsultationRecord != null)
                {
                    // With no later-sorting record, the row moves to the last position.
                    var newIndex = ExamRecords.Count() - 1;
                    var oldIndex = ExamRecords.IndexOf(existedConsultationRecord);

                    existedConsultationRecord.Update(record);

                    var examRecorInfos = ExamRecords.Where(c => c != existedConsultationRecord).ToList();
                    var existOlderConsultationRecordViewModel = examRecorInfos.FirstOrDefault(i =>
                        _consultationRecordCompare.Compare(i.ConsultationRecord, record) == -1);

                    if (existOlderConsultationRecordViewModel != null)
                    {
                        newIndex = ExamRecords.IndexOf(existOlderConsultationRecordViewModel);
                        // Move takes the item out of oldIndex first, which shifts the later rows
                        // left by one. For example, with 5 rows, the updated row at index 1 and
                        // the older row at index 4, newIndex becomes 3, so the row lands just
                        // before that older row.
                        if (oldIndex < newIndex)
                        {
                            newIndex--;
                        }
                    }
                _platformManager.MainDispatcher.Invoke(() =>
                    {

                        // The selection is saved and assigned again after the move, so that if a
                        // binding clears it during the move, both the row and the manager's record
                        // are restored.
                        var temp = SelectedExamRecord;
                        ExamRecords.Move(oldIndex, newIndex);
                        SelectedExamRecord = temp;

                    });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnConsultationRecordUpdated error: {e}");
            }
        }

        /// <summary>
        /// The order matters: visibility and the role's filter dates are set before the page is
        /// shown and the refresh starts. The refresh is not awaited.
        /// </summary>
        protected override async void OnClickMenuItem(object o)
        {
            try
            {
                InitButtonVisible();
                await _uiManager.ShowPageAsync<IRemoteDiagnosisPageViewModel>(this, true, true);
                OnRefresh(null);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show RemoteDiagnosis page ex :{ex}");
            }
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor, so the manager and the filter stop
        /// calling into this instance.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            _remoteDiagnosisManager.ConsultationRecordUpdated -= OnConsultationRecordUpdated;
            _remoteDiagnosisManager.ConsultationRecordsChanged -= OnConsultationRecordsChanged;
            Filter.CheckedChanged -= OnCheckedChanged;
        }

        /// <summary>
        /// Leaving is allowed freely unless the manager is consulting and there is a chat video
        /// that is not an RtmpTerminalVideo. In that case a Yes/No box on the main dispatcher
        /// decides: Yes ends the consultation and allows leaving, while any other answer keeps the
        /// user on the page.
        /// </summary>
        public override bool CanLeave()
        {
            if (_rtcChatLiveManager.ChatVideos.Any(c => !(c is RtmpTerminalVideo))&&
                _remoteDiagnosisManager.IsConsultating)
            {
                MessageBoxResult boxAction = MessageBoxResult.No;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                     boxAction = _uiManager.ShowMessageBox("Warning",
                            "LeavingCurrentPageEndconsultation", MessageBoxButtonEnum.YesNo);
                });
                
                if (boxAction == MessageBoxResult.Yes)
                {
                    _remoteDiagnosisManager.RaiseConsultationFinished();
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
    }
}
