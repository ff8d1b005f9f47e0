/*
 * Backs the remedical tab: it lists exam records held by the exam record manager, runs keyword and
 * filter searches and paging, and keeps the selected record in step with the manager and an open
 * report editor. The constructor resolves managers from AppManager, seeds the list and wires
 * events and commands. Search triggers (command, fuzzy search, filter handler) go through
 * OnExecuteSearch, which sets the filter keyword and calls SearchLatestExamRecords;
 * OnSearchExamRecordsDone then rebuilds ExamRecords from the manager. Rows added by searches and
 * paging get status-change handlers that remove them when finished, recovered or deleted. These
 * handlers are detached before each rebuild and on dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Interfaces.Messages.Data;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utility;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Hardware;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    class RemedicalTabViewModel : MainMenuItemViewModel, IRemedicalPageViewModel
    {
        #region Private Memnbers

        private readonly IExamRecordManager _examRecordManager;
        private readonly IExamDataManager _examDataManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;

        private bool _isInShareMode;
        private readonly IAccountManager _accountManager;
        #endregion

        #region Public Members
        public FilterViewModel Filter { get; }

        public ObservableCollection<ExamRecordViewModel> ExamRecords { get; set; }

        public ButtonCommand SearchCommand { get; }

        public ButtonCommand SearchMoreCommand { get; }

        public ExamRecordDetailViewModel ExamRecordDetail { get; }

        public PrimarySearchBarViewModel SearchViewModel { get; }

        public ICommand ShowFilterDetailCommand { get; }

        public ICommand ShowFilterCommand { get; }
        /// <summary>
        /// Raises a change notification only when the value differs, so assigning the current value
        /// again notifies nothing.
        /// </summary>
        public bool IsInShareMode
        {
            get => _isInShareMode;
            set
            {
                if (value != _isInShareMode)
                {
                    _isInShareMode = value;
                    OnPropertyChanged(nameof(IsInShareMode));
                }
            }
        }

        /// <summary>
        /// Raised inside SearchLatestExamRecords on the main dispatcher before each fetch, and only
        /// when the login source is PersonalComputer.
        /// </summary>
        public event EventHandler ExamRecordRefresh;

        private void OnExamRecordRefresh()
        {
            ExamRecordRefresh?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unlike IsInShareMode, this and IsFinishMenu notify on every assignment, equal or not.
        /// OnExamRecordStatusChangeEnded resets both to false.
        /// </summary>
        public bool IsTodoMenu
        {
            get => _isTodoMenu;
            set
            {
                _isTodoMenu = value;
                OnPropertyChanged(() => IsTodoMenu);
            }
        }

        public bool IsFinishMenu
        {
            get => _isFinishMenu;
            set
            {
                _isFinishMenu = value;
                OnPropertyChanged(() => IsFinishMenu);
            }
        }

        private bool _isTodoMenu;
        private bool _isLoadingMore;
        #endregion

        public bool IsLoadingMore
        {
            get => _isLoadingMore;
            set
            {
                _isLoadingMore = value;
                OnPropertyChanged(() => IsLoadingMore);
            }
        }

        private ExamRecordViewModel _selectedExamRecord;

        /// <summary>
        /// Assigning the same reference is ignored. On any OS type other than PC, a null assignment
        /// is dropped, so deselecting in the UI keeps the current record; on PC null clears it. A
        /// real change notifies and then starts OnSelectedExamChanged without awaiting it.
        /// </summary>
        public ExamRecordViewModel SelectedExamRecord
        {
            get => _selectedExamRecord;
            set
            {
                if (_selectedExamRecord == value)
                    return;
                if (_platformManager.OSType != OSType.PC && value == null)
                {
                    return;
                }
                _selectedExamRecord = value;
                OnPropertyChanged(()=>SelectedExamRecord);
                OnSelectedExamChanged();
                
            }
        }

        public DownloadStatusViewModel DownloadStatus { get; }
        /// <summary>
        /// Keyword source on PC only; other OS types read SearchViewModel.SearchBarText instead
        /// (see OnExecuteSearch).
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnPropertyChanged(() => SearchText);
            }
        }

        private string _searchText;
        private bool _hasCommunityFeature;
        private bool _isFinishMenu;

        /// <summary>
        /// Subscribes to feature changes before anything else. It then loads report data and clears
        /// the manager cache before the manager's ExamRecords is read, so the initial list reflects
        /// the manager's state after that clear. Rows created here have no status handlers
        /// attached; handlers are attached when a search or paging builds rows.
        /// </summary>
        public RemedicalTabViewModel()
        {
            PluginType = PluginType.Remedical;
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.FeatureCollectionChanged += OnAccountFeatureCollectionChanged;

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            var reportManager = AppManager.Instance.GetManager<INewReportManager>();
            reportManager.LoadDataBeforeShowMainPage();

            _examRecordManager.ClearCache();
            SearchViewModel = new PrimarySearchBarViewModel(OnFuzzySearch);
            ExamRecordDetail = new ExamRecordDetailViewModel();
            ExamRecords = new ObservableCollection<ExamRecordViewModel>(_examRecordManager.ExamRecords.Select(r => new ExamRecordViewModel(r)));
            // The filter starts hidden; ShowFilterDetailCommand flips IsVisible, and
            // ShowFilterCommand opens it as its own page.
            Filter = new FilterViewModel(_examRecordManager.ExamRecordFilter) { IsVisible = false };
            Filter.SearchHandler += OnSearchHandler;
            // When the manager's filter runs internally, OnExamRecordFilterInternalExecuted resets
            // this view's filter and searches again.
            _examRecordManager.ExamRecordFilter.InternalExecuted += OnExamRecordFilterInternalExecuted;
            _examRecordManager.ExamRecordFinished += ExamRecordManager_ExamRecordFinished;            
            DownloadStatus = new DownloadStatusViewModel();
            SearchCommand = new ButtonCommand(OnExecuteSearch, "Search");
            SearchMoreCommand = new ButtonCommand(OnExecuteSearchMore, "SearchMore");
            ShowFilterDetailCommand = new RelayCommand(() => Filter.IsVisible = !Filter.IsVisible);
            ShowFilterCommand = new RelayCommand(OnExecuteShowFilterPage);
            FuzzySearchCommand = new RelayCommand(OnFuzzySearch);
        }

        /// <summary>
        /// A removal wins over an addition in the same change. For example, Community in both
        /// RemovedItems and AddedItems gives false. If neither list names Community, the flag is
        /// recomputed from the current account's features, and is false when there is no account
        /// detail.
        /// </summary>
        private void OnAccountFeatureCollectionChanged(object sender, CollectionChangedArgs<Feature> e)
        {
            if (e.RemovedItems.Any(i => i.Name == PluginType.Community.ToString()))
            {
                _hasCommunityFeature = false;
            }
            else if (e.AddedItems.Any(i => i.Name == PluginType.Community.ToString()))
            {
                _hasCommunityFeature = true;
            }
            else
            {
                _hasCommunityFeature = _accountManager.CurrentAccountDetail != null &&
                                       _accountManager.CurrentAccountDetail.Features.Any(f => f.Name == PluginType.Community.ToString());
            }
        }

        /// <summary>
        /// This is async void, so failures are caught and logged here rather than reaching the
        /// setter. IsBusy is set and cleared under the same PersonalComputer check, so the flag
        /// stays balanced.
        /// </summary>
        private async void OnSelectedExamChanged()
        {
            try
            {
                if (_platformManager.LoginSource == LoginSource.PersonalComputer)
                {
                    IsBusy = true;
                }
                // A null selection passes null to the manager through the ?. operator.
                _examRecordManager.SelectedExamRecord = _selectedExamRecord?.ExamRecord;
                await _examDataManager.GetSelectedExamDatasAsync(false);
                // If the report editor page is open, a new editor for the newly selected record
                // replaces it, so the editor follows the selection.
                var newReportEditorPage =_uiManager.GetPageViewModel<INewReportEditorPageViewModel>();
                if (newReportEditorPage != null &&
                    newReportEditorPage.IsOpened)
                {
                    var newReportEditorPageViewModel = new NewReportEditorPageViewModel(_examRecordManager.SelectedExamRecord, null);
                    await _uiManager.ShowPageAsync<INewReportEditorPageViewModel>(newReportEditorPageViewModel, true, false);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"terminal datas OnRefresh ex {e}");
            }
            finally
            {
                if(_platformManager.LoginSource == LoginSource.PersonalComputer)
                    IsBusy = false;
            }
        }

        /// <summary>
        /// The manager reports a finished record only by id. If no listed row has that id nothing
        /// happens; otherwise the row is removed through the main dispatcher so the bound
        /// collection changes on the UI thread.
        /// </summary>
        private void ExamRecordManager_ExamRecordFinished(object sender, ExamRecordFinishedArgs e)
        {
            var examRecord = ExamRecords.FirstOrDefault(r => r.ExamRecord.Id == e.ExamRecordId);
            if (examRecord != null)
            {
                _platformManager.MainDispatcher.Invoke(() => ExamRecords.Remove(examRecord));

                if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion)
                {
                    Logger.WriteUserOperationLog("Finished a report for patient " + examRecord?.ExamRecord?.PatientFirstName);
                }
            }
        }

        /// <summary>
        /// Fuzzy search and the filter's SearchHandler both route into OnExecuteSearch, so they
        /// share its length check and keyword choice.
        /// </summary>
        private void OnFuzzySearch()
        {
            OnExecuteSearch(null);
        }

        private async void OnExecuteShowFilterPage()
        {
            await _uiManager.ShowPageAsync<IFilterPageViewModel>(Filter, false);
        }
        #region Private method
        private void OnSearchHandler(object sender, EventArgs e)
        {
            OnExecuteSearch(null);
        }

        /// <summary>
        /// The reset runs before SearchCommand, so the search issued next sees whatever the reset
        /// changed; the manager's selection is cleared last.
        /// </summary>
        private void OnExamRecordFilterInternalExecuted(object sender, EventArgs eventArgs)
        {
            Filter.ResetCommand.Execute(null);
            SearchCommand.Execute(null);
            _examRecordManager.SelectedExamRecord = null; 
        }

        private void OnExecuteSearchMore(object o)
        {
            ExecuteSearchMore();
        }

        /// <summary>
        /// Paging runs only while SearchMoreCommand is visible. The displayed row count is passed
        /// as the offset, and the manager's full list is then merged into ExamRecords.
        /// </summary>
        private async void ExecuteSearchMore()
        {
            try
            {
                if (SearchMoreCommand.IsVisible)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = true;
                    });
                    await _examRecordManager.GetMoreExamReocordsAsync(ExamRecords.Count);
                    var examRecords = _examRecordManager.ExamRecords.ToList();
                    // The button stays visible only if the total is a whole number of pages and
                    // grew past what is displayed. With Count 20 and 20 rows shown: total 40 keeps
                    // it visible, total 35 hides it, and total 20 (nothing new) hides it.
                    SearchMoreCommand.IsVisible = examRecords.Count % _examRecordManager.ExamRecordFilter.Count == 0 && examRecords.Count != ExamRecords.Count;
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        foreach (var record in examRecords)
                        {
                            // Rows already listed are skipped by Id, which lets the whole snapshot
                            // be merged without duplicates.
                            if (ExamRecords.Any(r => r.ExamRecord.Id == record.Id))
                            {
                                continue;
                            }
                            var examRecordVm = new ExamRecordViewModel(record)
                            {
                                IsFinished = Filter.ExamRecordState == RecordFilterType.Finished
                            };
                            RegisterEventsForSelectedRecord(examRecordVm);
                            ExamRecords.Add(examRecordVm);
                        }
                    });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetMoreExamReocords failed, ex:{e}");
            }
            finally
            {
                // Runs even after a failed fetch, so the busy indicator is always cleared.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }

        }

        /// <summary>
        /// Handlers are detached from the old rows before clearing, so discarded rows no longer
        /// call back into this tab. The community flag is then recomputed from the current account.
        /// </summary>
        private void OnSearchExamRecordsDone()
        {
            foreach (var examRecord in ExamRecords)
            {
                UnRegisterEventForSelectedRecord(examRecord);
            }
            _hasCommunityFeature = _accountManager.CurrentAccountDetail != null && _accountManager.CurrentAccountDetail.Features.Any(f => f.Name == PluginType.Community.ToString());
            ExamRecords.Clear();

            // ExamRecords is replaced with a new collection rather than refilled, so the
            // PropertyChanged raised below is what moves bindings to the new instance. The
            // ObservableCollection constructor enumerates the Select at once, so handlers are
            // attached here.
            ExamRecords = new ObservableCollection<ExamRecordViewModel>(_examRecordManager.ExamRecords.Select(r =>
            {
                var examRecordVm = new ExamRecordViewModel(r)
                {
                    IsFinished = Filter.ExamRecordState == RecordFilterType.Finished
                };
                RegisterEventsForSelectedRecord(examRecordVm);
                return examRecordVm;
            }));
            _platformManager.MainDispatcher.Invoke(() =>
            {
                OnPropertyChanged(() => ExamRecords);
                IsBusy = false;
                ExamRecordDetail.IsFinished = Filter.ExamRecordState == RecordFilterType.Finished;
                // A full page means more may exist. For example, with Count 20, 20 rows shows the
                // button and 13 rows hides it.
                SearchMoreCommand.IsVisible = ExamRecords.Count == _examRecordManager.ExamRecordFilter.Count;
            });
        }

        /// <summary>
        /// In the all-in-one version, text longer than 30 characters shows a hint and no search
        /// runs; 31 characters is rejected and 30 passes. This check reads SearchText on every OS
        /// type.
        /// </summary>
        private void OnExecuteSearch(object o)
        {
            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion)
            {
                if (SearchText?.Length > 30)
                {
                    _uiManager.ShowHintMessage("SearchTextExceedMaxLength");
                    return;
                }
                Logger.WriteUserOperationLog("Query patients record");
            }

            if (_platformManager.OSType == OSType.PC)
            {
                _examRecordManager.ExamRecordFilter.Keyword = SearchText;
            }
            else
            {
                _examRecordManager.ExamRecordFilter.Keyword = SearchViewModel?.SearchBarText;
            }
            // Passes true, whereas opening the tab through OnClickMenuItem passes false.
            SearchLatestExamRecords(true);
        }

        public ICommand FuzzySearchCommand { get; }

        /// <summary>
        /// Busy is raised on the dispatcher before awaiting and cleared in finally.
        /// OnSearchExamRecordsDone also clears it on success. As async void, failures are logged
        /// here.
        /// </summary>
        private async void SearchLatestExamRecords(bool fource)
        {
            try
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    if (_platformManager.LoginSource == LoginSource.PersonalComputer)
                    {
                        OnExamRecordRefresh();
                    }

                    IsBusy = true;
                });
                await _examRecordManager.GetLatestExamRecordsAsync(fource);
                OnSearchExamRecordsDone();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SearchLatestExamRecords ex:{e}");
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(() => IsBusy = false);
            }
        }

        /// <summary>
        /// The page is shown first and then refreshed with fource false. The refresh is not
        /// awaited, so its errors are logged inside SearchLatestExamRecords rather than here.
        /// </summary>
        protected override async void OnClickMenuItem(object o)
        {
            try
            {
                await _uiManager.ShowPageAsync<IRemedicalPageViewModel>(this);
                SearchLatestExamRecords(false);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show IRemedicalPageViewModel workorder ex :{e}");
            }
        }

        /// <summary>
        /// A single handler serves the finish, recover and delete end events. It removes the
        /// sending row and clears the busy flag and both menu flags on the main dispatcher.
        /// </summary>
        private void OnExamRecordStatusChangeEnded(object sender, EventArgs e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                ExamRecords.Remove(sender as ExamRecordViewModel);
                IsBusy = false;
                IsTodoMenu = false;
                IsFinishMenu = false;
            });

            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion)
            {
                Logger.WriteUserOperationLog("Recover a report for patient " + (sender as ExamRecordViewModel)?.ExamRecord?.PatientName);
            }
        }

        /// <summary>
        /// Shared start handler for all three operations; it sets IsBusy directly on the thread
        /// raising the event.
        /// </summary>
        private void OnExamRecordStatusChangeStarted(object sender, EventArgs e)
        {
            IsBusy = true;
        }

        /// <summary>
        /// This must mirror RegisterEventsForSelectedRecord event for event, so every handler
        /// attached is detached. Null rows are ignored.
        /// </summary>
        private void UnRegisterEventForSelectedRecord(ExamRecordViewModel examRecord)
        {
            if (examRecord == null)
                return;
            examRecord.ExamRecordFinishStarted -= OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordFinishEnded -= OnExamRecordStatusChangeEnded;

            examRecord.ExamRecordRecoverStarted -= OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordRecoverEnded -= OnExamRecordStatusChangeEnded;

            examRecord.ExamRecordDeleteStarted -= OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordDeleteEnded -= OnExamRecordStatusChangeEnded;
        }

        /// <summary>
        /// Subscribing the same row twice would attach each handler twice, so each row is
        /// registered once when it is built.
        /// </summary>
        private void RegisterEventsForSelectedRecord(ExamRecordViewModel examRecord)
        {
            if (examRecord == null)
                return;
            examRecord.ExamRecordFinishStarted += OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordFinishEnded += OnExamRecordStatusChangeEnded;

            examRecord.ExamRecordRecoverStarted += OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordRecoverEnded += OnExamRecordStatusChangeEnded;

            examRecord.ExamRecordDeleteStarted += OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordDeleteEnded += OnExamRecordStatusChangeEnded;
        }

        /// <summary>
        /// Detaches row handlers and every subscription the constructor made on the managers,
        /// filter and account, so those objects no longer reference this tab through its handlers.
        /// It then disposes the child view models and empties the list.
        /// </summary>
        protected override void DoDispose()
        {
            foreach (var examRecord in ExamRecords)
            {
                UnRegisterEventForSelectedRecord(examRecord);
            }

            ExamRecordDetail.Dispose();
            Filter.Dispose();
            _examRecordManager.ExamRecordFinished -= ExamRecordManager_ExamRecordFinished;
            _examRecordManager.ExamRecordFilter.InternalExecuted -= OnExamRecordFilterInternalExecuted;
            _accountManager.FeatureCollectionChanged -= OnAccountFeatureCollectionChanged;
            Filter.SearchHandler -= OnSearchHandler;
            ExamRecords.Clear();
        }

        #endregion
    }
}
