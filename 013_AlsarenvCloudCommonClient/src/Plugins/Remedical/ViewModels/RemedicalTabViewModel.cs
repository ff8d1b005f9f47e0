/*
 * Drives a page that lists exam records. It turns the exam record manager's records into row view
 * models, runs searches and paged "search more" requests through that manager, and keeps
 * selection, batch-check state and each row's report and finish buttons in step. A search goes
 * OnExecuteSearch → SearchLatestExamRecords → GetLatestExamRecordsAsync → OnSearchExamRecordsDone.
 * That last step detaches the old rows, rebuilds ExamRecords and decides whether "search more"
 * stays visible. Choosing a row pushes it to the manager as SelectedExamRecord, loads its data and
 * may reopen the report editor. On cart-system configurations, locally created patients are also
 * merged into the worklist, and a local acquisition mode is switched on and off through the
 * real-time video manager.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Managers.Remedical.Measure;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class RemedicalTabViewModel : MainMenuItemViewModel, IRemedicalPageViewModel
    {
        /// <summary>
        /// Raised only from SearchLatestExamRecords, before the fetch starts, and only when the
        /// login source is LocalStudy.
        /// </summary>
        public event EventHandler ExamRecordRefresh;
        /// <summary>
        /// Raised with true when the acquisition prompt reports success, and with false only after
        /// CloseRtmpServer returns true.
        /// </summary>
        public event EventHandler<bool> LocalMiningModeIsRunning;//传递本地采集模式运行状态

        private void OnExamRecordRefresh()
        {
            if (ExamRecordRefresh != null)
            {
                ExamRecordRefresh(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wraps the manager's ExamRecordFilter. Its SearchHandler runs a search, and
        /// ShowFilterDetailCommand toggles its IsVisible, which starts out false.
        /// </summary>
        public FilterViewModel Filter { get; }

        private readonly IExamRecordManager _examRecordManager;
        private readonly IExamDataManager _examDataManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// The constructor calls LoadDataBeforeShowMainPage on this manager once.
        /// OnSubmitReportQCHandler fetches the manager again from AppManager instead of using this
        /// field.
        /// </summary>
        private INewReportManager reportManager;//报告模块加载数据管理类
        private readonly IAccountManager _accountManager;
        private IRealTimeVideoManager _realTimeVideoManager;//实时视频管理类
        private ICreateNewExamManager _createNewExamManager;//创建新检查
        private readonly IClientConfigurationManager configurationManager;
        private readonly ILocalDataManager _localDataManager;
        private bool _isInShareMode;
        private bool _isTodoMenu;
        private bool _isLoadingMore;
        private ExamRecordViewModel _selectedExamRecord;
        private string _searchText;
        private bool _hasCommunityFeature;
        private bool _isFinishMenu;
        /// <summary>
        /// Becomes Successful when the enable prompt succeeds and goes back to Ready after a
        /// successful close.
        /// </summary>
        private LocalMapAcquistionModeStatus _localMapAcquistionModeStatus;
        private bool _isShowIcon;
        private bool _checkBoxVisibility;//报告审核checkbox
        private bool _ifShowReportCommand;//是否显示报告：报告审核不显示
        private bool _ifShowFinishCommand;//是否显示完成：报告审核不显示
        /// <summary>
        /// Created on the first enable through Instance() and subscribed to once, so starting the
        /// mode again does not add a second OnIsEnableSuccess handler.
        /// </summary>
        private LocalAcquisitionModePromptViewModel localAcquisitionModePromptViewModel;
        #region  PublicProperty

        public ButtonCommand SearchCommand { get; }

        //报告升级批量导出按钮
        public ButtonCommand BatchExportCommand { get; set; }

        /// <summary>
        /// Rebuilt on every search and appended to by search more. In cart worklist mode the local
        /// rows come before the server rows, which is why several counts subtract
        /// PatientInfoStructs.Count.
        /// </summary>
        public ObservableCollection<ExamRecordViewModel> ExamRecords { get; set; }

        public ButtonCommand SearchMoreCommand { get; }

        public ExamRecordDetailViewModel ExamRecordDetail { get; }

        public PrimarySearchBarViewModel SearchViewModel { get; }

        public ICommand ShowFilterDetailCommand { get; }

        public ICommand ShowFilterCommand { get; }

        public ButtonCommand CreateNewCase { get; }

        public ButtonCommand StartRtmpPushCommand { get; } //开启局域网推流服务

        public ButtonCommand CloseRtmpServerCommand { get; } //关闭局域网推流服务

        public ButtonCommand CreateCaseCommand { get; }   //创建病案

        public bool IsInShareMode
        {
            get { return _isInShareMode; }
            set
            {
                if (value != _isInShareMode)
                {
                    _isInShareMode = value;
                    OnPropertyChanged(nameof(IsInShareMode));
                }
            }
        }

        public LocalMapAcquistionModeStatus LocalMapAcquistionModeStatus
        {
            get
            {
                return _localMapAcquistionModeStatus;
            }
            set
            {
                if (value != _localMapAcquistionModeStatus)
                {
                    _localMapAcquistionModeStatus = value;
                    OnPropertyChanged(() => LocalMapAcquistionModeStatus);
                }
            }
        }


        /// <summary>
        /// IsTodoMenu and IsFinishMenu raise a change on every set, even if the value is unchanged.
        /// OnExamRecordStatusChangeEnded resets both to false.
        /// </summary>
        public bool IsTodoMenu
        {
            get
            {
                return _isTodoMenu;
            }
            set
            {
                _isTodoMenu = value;
                OnPropertyChanged(() => IsTodoMenu);
            }
        }

        public bool IsFinishMenu
        {
            get
            {
                return _isFinishMenu;
            }
            set
            {
                _isFinishMenu = value;
                OnPropertyChanged(() => IsFinishMenu);
            }
        }

        public bool IsLoadingMore
        {
            get
            {
                return _isLoadingMore;
            }
            set
            {
                _isLoadingMore = value;
                OnPropertyChanged(nameof(IsLoadingMore));
            }
        }

        /// <summary>
        /// Set to false when local acquisition mode is entered and back to true once the prompt
        /// reports a result, whether it succeeded or failed.
        /// </summary>
        public bool IsShowIcon
        {
            get
            {
                return _isShowIcon;
            }
            set
            {
                if (_isShowIcon != value)
                {
                    _isShowIcon = value;
                    OnPropertyChanged(() => IsShowIcon);
                }
            }
        }

        public ExamRecordViewModel SelectedExamRecord
        {
            get
            {
                return _selectedExamRecord;
            }
            // Any exception from the steps below is swallowed, so a failed selection change leaves
            // no trace beyond whatever state was already written.
            set
            {
                try
                {
                    if (_selectedExamRecord != value)
                    {
                        // Off PC, null is ignored, so clearing the selection keeps the current row
                        // selected; on PC, null is stored.
                        if (_platformManager.OSType != OSType.PC && value == null) return;
                        // The outgoing row is Reset before the field moves on, so only the current
                        // selection holds per-selection state.
                        if (_selectedExamRecord != null) _selectedExamRecord.Reset();
                        _selectedExamRecord = value;
                        OnPropertyChanged(() => SelectedExamRecord);
                        // OnSelectedExamChanged is async void, so the setter returns before the
                        // record's data has loaded.
                        OnSelectedExamChanged();

                        // Called after each real change, once the data load has been started.
                        _examRecordManager.IfHasQCPermission();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public DownloadStatusViewModel DownloadStatus { get; }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Notifies even if the value is unchanged. OnExecuteSearch uses it as the keyword
                // only on PC; other platforms read the search bar text.
                _searchText = value;
                OnPropertyChanged(() => SearchText);
            }
        }

        public ICommand FuzzySearchCommand { get; }

        /// <summary>
        /// ///////////////////报告审核批量导出新增内容
        /// </summary>

        public bool CheckBoxVisibility
        {
            get
            {
                return _checkBoxVisibility;
            }
            // This setter, and those of IfShowReportCommand and IfShowFinishCommand, raise a
            // change even when the value is unchanged.
            set
            {
                if (_checkBoxVisibility != value)
                {
                    _checkBoxVisibility = value;
                }
                OnPropertyChanged(() => CheckBoxVisibility);
            }
        }

        public bool IfShowReportCommand
        {
            get
            {
                return _ifShowReportCommand;
            }
            set
            {
                if (_ifShowReportCommand != value)
                {
                    _ifShowReportCommand = value;
                }
                OnPropertyChanged(() => IfShowReportCommand);
            }
        }

        public bool IfShowFinishCommand
        {
            get
            {
                return _ifShowFinishCommand;
            }
            set
            {
                if (_ifShowFinishCommand != value)
                {
                    _ifShowFinishCommand = value;
                }
                OnPropertyChanged(() => IfShowFinishCommand);
            }
        }

        /// <summary>
        /// Public backing field. OnIsCheckedChanged writes it directly so it can refresh the header
        /// checkbox without running the setter's selection side effects.
        /// </summary>
        public bool _isCheckedAll = false;
        //全选
        public bool IsCheckedAll
        {
            get
            {
                return _isCheckedAll;
            }
            set
            {
                //告诉列表模式所有都选中
                if (_examDataManager != null)
                    _examDataManager.IfCheckedAll = value;

                if (_isCheckedAll != value)
                {
                    _isCheckedAll = value;
                }

                if (value == true)
                {
                    // If SearchedAllIds is null, SelectedIds becomes null, and
                    // OnExcuteBatchExport's non-all path then shows the no-selection hint.
                    _examDataManager.SelectedIds = _localDataManager.SearchedAllIds?.ToList();
                }
                else
                {
                    // Clears the existing list in place; a null manager or null list is skipped.
                    _examDataManager?.SelectedIds?.Clear();
                }
                if (ExamRecords != null)
                {
                    foreach (var item in ExamRecords)
                    {
                        item.IsChecked = value;
                    }
                }
                OnPropertyChanged(() => IsCheckedAll);
            }
        }

        /// <summary>
        /// Public backing field. The setter below also shows or hides BatchExportCommand, but only
        /// when the value changes.
        /// </summary>
        public bool _ifShowCheckbox = false;
        //筛选窗口的行检单选框
        public bool IfShowCheckbox
        {
            get
            {
                return _ifShowCheckbox;
            }
            set
            {
                if (_ifShowCheckbox != value)
                {
                    _ifShowCheckbox = value;
                    BatchExportCommand.IsVisible = value;
                }
                OnPropertyChanged(() => IfShowCheckbox);
            }
        }
        #endregion

        #region Properties
        public RemedicalTabViewModel()
        {
            // Runs before any manager field is assigned. It still works because the false path of
            // the setter uses null-conditional calls, and ExamRecords is still null, so the row
            // loop is skipped.
            IsCheckedAll = false;
            PluginType = PluginType.Remedical;
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.FeatureCollectionChanged += OnAccountFeatureCollectionChanged;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _examDataManager.IsCheckedChanged += OnIsCheckedChanged;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            reportManager = AppManager.Instance.GetManager<INewReportManager>();
            reportManager.LoadDataBeforeShowMainPage();
            // The cache is cleared before the initial rows are built. These first rows are not
            // registered for the finish, recover and delete events; rows get those handlers only
            // once a search rebuilds the list.
            _examRecordManager.ClearCache();
            SearchViewModel = new PrimarySearchBarViewModel(OnFuzzySearch);
            ExamRecordDetail = new ExamRecordDetailViewModel();
            ExamRecords = new ObservableCollection<ExamRecordViewModel>(_examRecordManager.ExamRecords.Select(r =>
            {
                return new ExamRecordViewModel(r);
            }));
            Filter = new FilterViewModel(_examRecordManager.ExamRecordFilter) { IsVisible = false };
            Filter.SearchHandler += OnSearchHandler;
            _examRecordManager.ExamRecordFilter.InternalExecuted += OnExamRecordFilterInternalExecuted;
            _examRecordManager.ExamRecordFinished += ExamRecordManager_ExamRecordFinished;
            DownloadStatus = new DownloadStatusViewModel();

            //报告升级批量导出按钮
            BatchExportCommand = new ButtonCommand(OnExcuteBatchExport, "BatchExport")
            {
                IsVisible = false
            };
            // Every command but Search and SearchMore starts hidden; cart mode and feature checks
            // reveal them later.
            SearchCommand = new ButtonCommand(OnExecuteSearch, "Search");
            SearchMoreCommand = new ButtonCommand(OnExecuteSearchMore, "SearchMore");
            CreateNewCase = new ButtonCommand(OnCreateNewCase, "CreateNewCase") { IsVisible = false };
            CreateCaseCommand = new ButtonCommand(OnCreateCase, "CreateCase") { IsVisible = false };
            StartRtmpPushCommand = new ButtonCommand(OnStartRtmpPush, "EnableLocalMiningMode") { IsVisible = false };
            CloseRtmpServerCommand = new ButtonCommand(OnCloseRtmpServer, "Close") { IsVisible = false };

            configurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();

            // The real-time video and create-new-exam managers are fetched only here. Outside cart
            // mode they stay null, and each use of them sits behind IsCartSystemVersion or behind
            // a button that only cart mode shows.
            if (configurationManager.IsCartSystemVersion)
            {
                // Written to the field directly, so no change notification is raised during
                // construction.
                _isShowIcon = true;
                CreateNewCase.IsVisible = true;//创建新检查

                StartRtmpPushCommand.IsVisible = true;
                _realTimeVideoManager = AppManager.Instance.GetManager<IRealTimeVideoManager>();
                _createNewExamManager = AppManager.Instance.GetManager<ICreateNewExamManager>();
                // Creating a local exam triggers a forced refresh and selects the new row; see
                // OnUpdateLocalExamData.
                _createNewExamManager.UpdateLocalExamData += OnUpdateLocalExamData;
            }

            ShowFilterDetailCommand = new RelayCommand(() =>
             {
                 Filter.IsVisible = !Filter.IsVisible;
             });

            ShowFilterCommand = new RelayCommand(OnExecuteShowFilterPage);

            FuzzySearchCommand = new RelayCommand(OnFuzzySearch);

            AppManager.Instance.GetManager<IExamDataManager>().ExamDataDownLoading += OnExamDataDownloading;
            _examRecordManager.OnSubmitReportQCHandler += _examRecordManager_OnSubmitReportQCHandler;
            // Created after BatchExportCommand, so the setter can toggle that command's visibility
            // here. The initial value is whatever the manager's PositiveFilterVisibility holds;
            // OnExecuteSearch updates it on each search.
            IfShowCheckbox = _examRecordManager.PositiveFilterVisibility;

        }

        private void OnCreateCase(object obj)
        {
            // A null or empty hospital blocks case creation with a message, and no page is shown.
            if (string.IsNullOrEmpty(_accountManager.CurrentAccountDetail.Hospital))
            {
                _uiManager.ShowMessageBox("Prompt", "HospitalNotBound", MessageBoxButtonEnum.OK);
                return;
            }
            // A new view model is built for each click, so no form state carries over between
            // openings.
            CreateCaseViewModel createCaseViewModel = new CreateCaseViewModel
            {
                Description = TranslateHelper.Translate("CreateCase")
            };
            _uiManager.ShowPage<ICreateCaseViewModel>(createCaseViewModel);
        }

        /// <summary>
        /// 患者列表的ischeck发生变化:
        /// 如果列表为空 或者 列表不空且存在未选中的患者，全选设置为false
        /// 如果列表不为空且没有未选中的患者，全选设置为true
        /// </summary>
        private void OnIsCheckedChanged()
        {
            // A null row counts as checked here, because f?.IsChecked==false is false for null.
            // Rules: an empty list or any unchecked row gives false; otherwise true. Example:
            // three rows with one unchecked gives false; three checked rows give true. The field
            // is written directly, so SelectedIds is not rewritten.
            var noCheckedList = ExamRecords.Where(f=>f?.IsChecked==false);
            if ((ExamRecords.Count > 0 && noCheckedList.Count() > 0) || ExamRecords.Count <= 0)
            {
                _isCheckedAll = false;
                OnPropertyChanged(() => IsCheckedAll);
            }
            else
            {
                if (ExamRecords.Count > 0 && noCheckedList.Count() <= 0)
                {
                    _isCheckedAll = true;
                    OnPropertyChanged(() => IsCheckedAll);
                }
            }
        }

        private void _examRecordManager_OnSubmitReportQCHandler(object sender, EventArgs e)
        {
            // After a review submission, report infos are fetched again for the record the manager
            // has selected, not for the row stored in this view model.
            AppManager.Instance.GetManager<INewReportManager>().GetReortInfos(_examRecordManager.SelectedExamRecord);
        }

        //报告升级批量导出事件
        private void OnExcuteBatchExport(object obj)
        {
            //全选
            if (_examDataManager.IfCheckedAll == true)
            {
                // Select-all mode needs at least one searched id. The export page is opened with a
                // fresh view model, and no ids are passed to it here.
                if (_localDataManager.SearchedAllIds != null && _localDataManager.SearchedAllIds.Count > 0)
                {
                    var vm = new ExportReportPdfViewModel();
                    _uiManager.ShowPageAsync<IExportReportPdfViewModel>(vm);
                }
                else
                {
                    // The hint is shown through the main dispatcher, the same as the other UI
                    // changes made from handlers.
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        _uiManager.ShowHintMessage("HaveNoSelectedIds");
                    });
                }
            }
            else//列表选中
            {
                // List-selection mode needs a non-empty SelectedIds, which the data manager keeps.
                if (_examDataManager.SelectedIds != null && _examDataManager.SelectedIds.Count > 0)
                {
                    var vm = new ExportReportPdfViewModel();
                    _uiManager.ShowPageAsync<IExportReportPdfViewModel>(vm);
                }
                else
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        _uiManager.ShowHintMessage("HaveNoSelectedIds");
                    });
                }
            }
        }

        private void OnExamDataDownloading(object sender, string e)
        {
            // The busy flag follows download progress only when a record is selected and its
            // ExamDatasource is not the default value; strings other than the two checked are
            // ignored.
            if (_examRecordManager.SelectedExamRecord != null && _examRecordManager.SelectedExamRecord.ExamDatasource != default(ExamDatasource))
            {
                if (e == "downloading")
                {
                    _platformManager.MainDispatcher.Invoke(() => { IsBusy = true; });
                }

                if (e == "downloaded")
                {
                    _platformManager.MainDispatcher.Invoke(() => { IsBusy = false; });
                }
            }
        }
        /// <summary>
        /// 关闭本地采集模式
        /// </summary>
        /// <param name="obj"></param>
        private async void OnCloseRtmpServer(object obj)
        {
            // If the close fails, nothing changes: the close button stays visible and the start
            // button keeps its in-operation text.
            var isCloseRtmpServerSuccess = await _realTimeVideoManager.CloseRtmpServer();
            if (isCloseRtmpServerSuccess)
            {
                LocalMiningModeIsRunning?.Invoke(this, false);
                // The status goes back to Ready, the close button is hidden, and the start button
                // is re-enabled with its enable text, so OnStartRtmpPush will accept the next
                // click.
                LocalMapAcquistionModeStatus = LocalMapAcquistionModeStatus.Ready;
                CloseRtmpServerCommand.IsVisible = false;
                StartRtmpPushCommand.IsEnabled = true;
                StartRtmpPushCommand.Description = TranslateHelper.Translate("EnableLocalMiningMode");
            }
        }

        private async void OnUpdateLocalExamData(object sender, string Id)
        {
            // A forced refresh runs first so that the new local row exists. Then the row with that
            // Id is selected; if none matches, null is assigned, which off PC leaves the old
            // selection in place.
            await SearchLatestExamRecords(true);
            SelectedExamRecord = ExamRecords.FirstOrDefault(a => a.ExamRecord.Id == Id);
        }

        private void OnLoadLocalData()
        {
            // Each locally created patient becomes a row, newest CreateTime first, with hospital
            // and display name taken from the locally stored account detail for AccountId.
            var localData = AppManager.Instance.GetManager<ILocalDataManager>();
            var currentAccountDetail = localData?.Get<AccountDetail>(localData.AccountId);
            foreach (var patientInfo in _createNewExamManager.PatientInfoStructs.OrderByDescending(a => a.CreateTime))
            {
                var record = new ExamRecordViewModel(new ExamRecord
                {
                    PatientId = patientInfo.PatientId,
                    PatientFirstName = patientInfo.PatientName,
                    OrgnizationDescription = currentAccountDetail.Hospital,
                    TerminalDescription = currentAccountDetail.DisplayName,
                    Id = patientInfo.Id,
                    PrelDiagnosis = patientInfo.MedicalHistory,
                    Mobile = patientInfo.PatientPhone,
                    ExamDoctor = patientInfo.ExamPhysician,
                    Birthday = patientInfo.PatientBirthday,
                    Age = patientInfo.PatientAge,
                    Male = patientInfo.PatientGender,
                    CreateTime = Convert.ToDateTime(patientInfo.CreateTime),
                    ExamDatasource = ExamDatasource.LocalExam,
                    IsAutomaticForwarding = patientInfo.IsAutomaticForwarding
                });
                // Registered so that finishing, recovering or deleting the row removes it from the
                // list.
                RegisterEventsForSelectedRecord(record);
                ExamRecords.Add(record);
            }
        }

        /// <summary>
        /// 开启Rtmp推流服务
        /// </summary>
        /// <param name="obj"></param>
        private void OnStartRtmpPush(object obj)
        {
            // The description is compared with both the translated text and the raw key. Once the
            // mode is running, the description becomes the in-operation text, so further clicks do
            // nothing until a close restores it.
            if (StartRtmpPushCommand.Description == TranslateHelper.Translate("EnableLocalMiningMode") ||
                StartRtmpPushCommand.Description == "EnableLocalMiningMode")
            {
                // The start button and icon are hidden while the prompt is open; OnIsEnableSuccess
                // shows them again.
                EnableLocalMiningMode();
                if (localAcquisitionModePromptViewModel == null)
                {
                    localAcquisitionModePromptViewModel = LocalAcquisitionModePromptViewModel.Instance();
                    localAcquisitionModePromptViewModel.OnIsEnableSuccess += OnIsEnableSuccess;
                }
                // Init and InitRtmpWatcher run on every start, not only on the first, so a reused
                // prompt begins fresh each time.
                localAcquisitionModePromptViewModel.Init();
                localAcquisitionModePromptViewModel.InitRtmpWatcher();
                _uiManager.ShowPage<ILocalAcquisitionModePromptViewModel>(localAcquisitionModePromptViewModel);
            }
        }

        /// <summary>
        /// 开启局域网推流服务状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIsEnableSuccess(object sender, bool e)
        {
            // All state changes run on the main dispatcher because they drive bound properties and
            // command visibility.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                if (e)
                {
                    LocalMiningModeIsRunning?.Invoke(this, true);
                    LocalMapAcquistionModeStatus = LocalMapAcquistionModeStatus.Successful;
                    CloseRtmpServerCommand.Description = TranslateHelper.Translate("Close");
                    CloseRtmpServerCommand.IsVisible = true;
                    StartRtmpPushCommand.Description = TranslateHelper.Translate("LocalMapAcquisitionModeInOperation");
                }
                else
                {
                    // On failure the close call is started without being awaited, and the status
                    // is set to Ready only if that close succeeds.
                    OnCloseRtmpServer(null);
                }
                // Restored for both outcomes. After a success the start button shows the
                // in-operation text, which OnStartRtmpPush ignores.
                IsShowIcon = true;
                StartRtmpPushCommand.IsVisible = true;
            });
        }
        /// <summary>
        /// 进入本地采集模式
        /// </summary>
        private void EnableLocalMiningMode()
        {
            StartRtmpPushCommand.IsVisible = false;
            IsShowIcon = false;
        }

        private void OnCreateNewCase(object obj)
        {
            var createNewExamPageViewModel = new CreateNewExamPageViewModel
            {
                Description = TranslateHelper.Translate("CreateNewCase")
            };
            _uiManager.ShowPage<ICreateNewExamPageViewModel>(createNewExamPageViewModel);
        }

        private void OnAccountFeatureCollectionChanged(object sender, CollectionChangedArgs<Feature> e)
        {
            // A removal takes priority over an addition in the same change. If neither list
            // mentions Community, the flag is rebuilt from the current account's full feature
            // list.
            if (e.RemovedItems.Any(i => i.Name == PluginType.Community.ToString()))
            {
                _hasCommunityFeature = false;
                return;
            }

            if (e.AddedItems.Any(i => i.Name == PluginType.Community.ToString()))
            {
                _hasCommunityFeature = true;
                return;
            }

            _hasCommunityFeature = _accountManager.CurrentAccountDetail != null && _accountManager.CurrentAccountDetail.Features
                    .Any(f => f.Name == PluginType.Community.ToString());
        }

        private async void OnSelectedExamChanged()
        {
            // On PC a cleared selection ends here, so the manager keeps its previous
            // SelectedExamRecord.
            if (SelectedExamRecord == null) return;
            try
            {
                // Accounts with a QualityControl or ReportAuditor feature never see report or
                // finish; for other accounts, finished records hide both buttons and unfinished
                // ones show them.
                if (_accountManager.CurrentAccountDetail.Features
                        .FirstOrDefault(x => x.Name == "QualityControl") != null ||
                    _accountManager.CurrentAccountDetail.Features
                        .FirstOrDefault(x => x.Name == "ReportAuditor") != null)
                {
                    SelectedExamRecord.ReportCommand.IsVisible = false; //质控员
                    SelectedExamRecord.FinishCommand.IsVisible = false;
                }
                else if (SelectedExamRecord.IsFinished == true)
                {
                    SelectedExamRecord.ReportCommand.IsVisible = false;
                    SelectedExamRecord.FinishCommand.IsVisible = false;
                }
                else
                {
                    SelectedExamRecord.ReportCommand.IsVisible = true;
                    SelectedExamRecord.FinishCommand.IsVisible = true;

                }
                // LocalStudy logins show busy for the whole load; the finally block clears it even
                // if a step throws.
                if (_platformManager.LoginSource == LoginSource.LocalStudy)
                {
                    IsBusy = true;
                }
                if (configurationManager.IsCartSystemVersion)//图像传输
                {
                    _selectedExamRecord?.InitRealTemeVideoViewModel();
                }
                // Set before the two loads below, which take no record argument, so they work on
                // this selection.
                _examRecordManager.SelectedExamRecord = _selectedExamRecord?.ExamRecord;
                await _examDataManager.GetSelectedExamDatasAsync();
                await _examDataManager.ExamDataManager_OnSubmitQCHandler(this, null);

                var page = _uiManager.GetPageViewModel<INewReportEditorPageViewModel>();
                if (_platformManager.LoginSource == LoginSource.LocalStudy)
                {
                    IsBusy = false;
                }
                // The editor is reopened for the new record only if it is already open; otherwise
                // no editor is shown.
                if (page != null && page.IsOpened)
                {
                    var vm = new NewReportEditorPageViewModel(_examRecordManager.SelectedExamRecord);
                    await _uiManager.ShowPageAsync<INewReportEditorPageViewModel>(vm, true, false);
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"terminal datas OnRefresh ex {ex}");
            }
            finally
            {
                if (_platformManager.LoginSource == LoginSource.LocalStudy)
                {
                    IsBusy = false;
                }
            }
        }

        private void ExamRecordManager_ExamRecordFinished(object sender, ExamRecordFinishedArgs e)
        {
            // Rows are matched by Id. The removal is sent to the main dispatcher because this
            // event is raised by the manager, not by the view.
            var examRecord = ExamRecords.FirstOrDefault(r => r.ExamRecord.Id == e.ExamRecordId);
            if (examRecord != null)
            {
                // 更新列表
                _platformManager.MainDispatcher.Invoke(() => { ExamRecords.Remove(examRecord); });
                // All-in-one versions also write a user operation log that includes the patient's
                // first name.
                if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion)
                {
                    Logger.WriteUserOperationLog("Finished a report for patient "+ examRecord?.ExamRecord?.PatientFirstName, "");
                }
            }
        }
        #endregion

        #region Methods

        #region PublicMethods Search

        /// <summary>
        /// 模糊查询
        /// </summary>
        private void OnFuzzySearch() {

            // Both the search bar callback and FuzzySearchCommand take the same path as the Search
            // button.
            OnExecuteSearch(null);
        }

        /// <summary>
        /// 展示查询页面
        /// </summary>
        private async void OnExecuteShowFilterPage()
        {
            // The shared Filter instance is shown as the page, so any edits made there stay in
            // Filter for later searches.
            await _uiManager.ShowPageAsync<IFilterPageViewModel>(Filter, false);
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void OnSearchHandler(object sender, EventArgs e)
        {
            OnExecuteSearch(null);
        }

        /// <summary>
        /// 重置搜索日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void OnExamRecordFilterInternalExecuted(object sender, EventArgs eventArgs)
        {
            // The filter is reset and a search run through the command; because OnExecuteSearch is
            // async void, the selection is cleared on the next line while that search is still
            // running.
            Filter.ResetCommand.Execute(null);

            SearchCommand.Execute(null);
            _examRecordManager.SelectedExamRecord = null;
        }

        /// <summary>
        /// 查询更多
        /// </summary>
        /// <param name="o"></param>
        private void OnExecuteSearchMore(object o)
        {
            ExecuteSearchMore();
        }

        private async void ExecuteSearchMore()
        {
            try
            {
                // A hidden button means the last page was reached, so calls from other triggers
                // are ignored.
                if (!SearchMoreCommand.IsVisible) return;

                _platformManager.MainDispatcher.Invoke(() => { IsBusy = true; });

                // Load more exam records
                var serverCount = configurationManager.IsCartSystemVersion && Filter.ExamRecordState == RecordFilterType.WorkList
                    ? ExamRecords.Count - _createNewExamManager.PatientInfoStructs.Count
                    : ExamRecords.Count;
                // Local worklist rows are left out of the server offset. Example: 25 rows with 5
                // local patients asks the server to continue from 20.
                await _examRecordManager.GetMoreExamReocordsAsync(serverCount);

                // Rows whose Id is already listed are skipped in the loop below, so only new
                // records are appended.
                var records = _examRecordManager.ExamRecords.ToList();

                // More remains only if the manager's count is a multiple of the filter's Count and
                // changed. Example: Count 20 and offset 20: 40 records → visible; 33 → hidden;
                // still 20 → hidden. A Count of 0 throws, and the catch logs it.
                SearchMoreCommand.IsVisible = (records.Count %
                    _examRecordManager.ExamRecordFilter.Count) == 0 &&
                    records.Count != serverCount;

                _platformManager.MainDispatcher.Invoke(() =>
                {
                    foreach (var item in records)
                    {
                        if (!ExamRecords.Any(r => r.ExamRecord.Id == item.Id))
                        {
                            var examRecord = new ExamRecordViewModel(item)
                            {
                                IsFinished = Filter.ExamRecordState == RecordFilterType.Favorite
                            };
                            RegisterEventsForSelectedRecord(examRecord);
                            ExamRecords.Add(examRecord);
                        }
                    }

                    //批量选择
                    if (IsCheckedAll)
                        IsCheckedAll = true;
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetMoreExamReocords failed, ex:{0}", ex));
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(() => { IsBusy = false; });
            }
        }

        //取消对记录的订阅
        private void OnSearchExamRecordsDone()
        {
            // Old rows are detached before the list is cleared, so discarded rows no longer call
            // back into this view model.
            foreach (var item in ExamRecords)
            {
                UnRegisterEventForSelectedRecord(item);
            }

            // The community flag is rebuilt from the current account on every search; a null
            // account gives false.
            _hasCommunityFeature = _accountManager.CurrentAccountDetail != null &&
                _accountManager.CurrentAccountDetail.Features.Any(
                    f => f.Name == PluginType.Community.ToString());
            ExamRecords.Clear();

            // In cart worklist mode the local patients are added first, so they sit above the
            // server rows.
            if (configurationManager.IsCartSystemVersion && Filter.ExamRecordState == RecordFilterType.WorkList)
            {
                OnLoadLocalData();
            }

            // Select is lazy; wrapping it in a collection enumerates it once, so each server row
            // is created and registered exactly once.
            foreach (var e in new ObservableCollection<ExamRecordViewModel>(_examRecordManager.ExamRecords.Select(r =>
            {
                var examRecord = new ExamRecordViewModel(r)
                {
                    IsFinished = Filter.ExamRecordState == RecordFilterType.Favorite
                };
                RegisterEventsForSelectedRecord(examRecord);
                return examRecord;
            })))
            {
                ExamRecords.Add(e);
            }

            _platformManager.MainDispatcher.Invoke(() =>
            {
                OnPropertyChanged(() => ExamRecords);
                
                IsBusy = false;
                ExamRecordDetail.IsFinished = Filter.ExamRecordState == RecordFilterType.Favorite;
                var count = 0;
                if (configurationManager.IsCartSystemVersion && Filter.ExamRecordState == RecordFilterType.WorkList)
                {
                    // Local rows are excluded. Example: Count 20, 5 local rows and 25 listed gives
                    // 20 server rows, so search more stays visible; 17 listed gives 12, so it is
                    // hidden.
                    count = ExamRecords.Count - _createNewExamManager.PatientInfoStructs.Count;
                }
                else
                {
                    count = ExamRecords.Count;
                }
                SearchMoreCommand.IsVisible = count == _examRecordManager.ExamRecordFilter.Count;
            });
        }

        private async void OnExecuteSearch(object o)
        {
            //报告审核紧对待审核登记进行批量导出
            _examRecordManager.PositiveFilterVisibility = _examRecordManager.ExamRecordFilter.ExamRecordState == RecordFilterType.Favorite;

            // In all-in-one versions, search text longer than 30 characters stops the search with
            // a hint before anything is logged or queried.
            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion)
            {
                if (SearchText?.Length > 30)
                {
                    _uiManager.ShowHintMessage("SearchTextExceedMaxLength");
                    return;
                }
                Logger.WriteUserOperationLog("Query patients record", "");
            }

            // The PC keyword comes from SearchText; other platforms use the search bar, and a
            // missing search bar gives a null keyword.
            if (_platformManager.OSType == OSType.PC)
            {
                _examRecordManager.ExamRecordFilter.Keyword = SearchText;
            }
            else
            {
                _examRecordManager.ExamRecordFilter.Keyword = SearchViewModel?.SearchBarText;
            }
            // Cleared before the refresh so that the manager is not left pointing at a record the
            // new results may no longer contain.
            _examRecordManager.SelectedExamRecord = null;
            await SearchLatestExamRecords(true);

            // After the refresh, checkboxes and batch export appear only for the Favorite state,
            // Filter mirrors that flag, and select-all is reset, which clears SelectedIds.
            IfShowCheckbox = _examRecordManager.ExamRecordFilter.ExamRecordState == RecordFilterType.Favorite ? true : false;
            Filter.PositiveFilterVisibility = IfShowCheckbox;
            IsCheckedAll = false;
        }

        #endregion PublicMethods Search

        /// <summary>
        /// Passes fource through to the manager. Busy is set on the dispatcher before the fetch and
        /// cleared in finally. Fetch errors are logged and not rethrown, so callers always
        /// continue.
        /// </summary>
        async Task SearchLatestExamRecords(bool fource)
        {
            try
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    if (_platformManager.LoginSource == LoginSource.LocalStudy)
                    {
                        // LocalStudy subscribers are notified before the fetch begins, not after
                        // it completes.
                        OnExamRecordRefresh();
                    }
                    IsBusy = true;
                });
                await _examRecordManager.GetLatestExamRecordsAsync(fource);
                // Runs after the await on whatever context resumes, so the list rebuild is not
                // dispatched; only its final block is.
                OnSearchExamRecordsDone();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("SearchLatestExamRecords ex:{0}", ex));
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(() => { IsBusy = false; });
            }
        }
        #region PrivateMethods

        /// <summary>
        /// Sets the navigation flags, shows this page, then starts a non-forced refresh without
        /// awaiting it. The visibility code below therefore runs while the fetch is still pending.
        /// Errors are logged only.
        /// </summary>
        protected override async void OnClickMenuItem(object o)
        {
            try
            {
                //存储从远程会诊跳转
                _examRecordManager.IfFromRemoteDiagnosis = true;
                _examRecordManager.IfFromChat = false;
                IsCheckedAll = false;
                //1.show  page
                await _uiManager.ShowPageAsync<IRemedicalPageViewModel>(this, true);
                _examRecordManager.SelectedExamRecord = null;
                SearchLatestExamRecords(false);
                // QualityControl accounts lose the batch checkboxes and the current row's report
                // and finish buttons; other accounts get them back.
                if (_accountManager.CurrentAccountDetail.Features.FirstOrDefault(x => x.Name == "QualityControl") != null)
                {
                    CheckBoxVisibility = false;
                    if(SelectedExamRecord!=null)
                    SelectedExamRecord.ReportCommand.IsVisible = false; //质控员

                if (SelectedExamRecord != null)
                    {
                        SelectedExamRecord.FinishCommand.IsVisible = false;
                    }
                }
                else
                {
                    CheckBoxVisibility = true;
                    if (SelectedExamRecord != null)
                    SelectedExamRecord.ReportCommand.IsVisible = true;
                    if (SelectedExamRecord != null)
                        SelectedExamRecord.FinishCommand.IsVisible = true;
                }
                // Shown only for accounts with the CreateExam feature on non-cart configurations;
                // nothing here hides it again.
                if (_accountManager.CurrentAccountDetail.Features.Any(f => f.Name == "CreateExam") &&
                    !configurationManager.IsCartSystemVersion)
                {
                    CreateCaseCommand.IsVisible = true; //创建病案入口：创建病案视图模型下面的字典CreateExamInfo保存创建病案所需的信息；
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Show IRemedicalPageViewModel workorder ex :{0}", ex));
            }
        }

        private void OnExamRecordStatusChangeEnded(object sender, EventArgs e)
        {
            // The row that raised the event is removed, and busy and both menu flags are reset on
            // the main dispatcher.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                ExamRecords.Remove(sender as ExamRecordViewModel);
                IsBusy = false;
                IsTodoMenu = false;
                IsFinishMenu = false;
            });
            // All-in-one versions write a user operation log naming the row's patient.
            if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion)
            {
                Logger.WriteUserOperationLog("Recover a report for patient " + (sender as ExamRecordViewModel)?.ExamRecord?.PatientName, "");
            }
        }

        private void OnExamRecordStatusChangeStarted(object sender, EventArgs e)
        {
            // Paired with OnExamRecordStatusChangeEnded, which clears busy when the operation
            // ends.
            IsBusy = true;
        }

        private void UnRegisterEventForSelectedRecord(ExamRecordViewModel examRecord)
        {
            // A null row is ignored. The six unsubscriptions must match
            // RegisterEventsForSelectedRecord one for one.
            if (examRecord == null) return;

            examRecord.ExamRecordFinishStarted -= OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordFinishEnded -= OnExamRecordStatusChangeEnded;
            examRecord.ExamRecordRecoverStarted -= OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordRecoverEnded -= OnExamRecordStatusChangeEnded;
            examRecord.ExamRecordDeleteStarted -= OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordDeleteEnded -= OnExamRecordStatusChangeEnded;
        }

        private void RegisterEventsForSelectedRecord(ExamRecordViewModel examRecord)
        {
            // Each row wires its finish, recover and delete start and end events to the same two
            // handlers. Calling this twice on one row would run them twice.
            if (examRecord == null) return;

            examRecord.ExamRecordFinishStarted += OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordFinishEnded += OnExamRecordStatusChangeEnded;
            examRecord.ExamRecordRecoverStarted += OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordRecoverEnded += OnExamRecordStatusChangeEnded;
            examRecord.ExamRecordDeleteStarted += OnExamRecordStatusChangeStarted;
            examRecord.ExamRecordDeleteEnded += OnExamRecordStatusChangeEnded;
        }

        protected override void DoDispose()
        {
            // Row handlers are detached first (from a copy of the rows: a search that ends meanwhile refills them off
            // the dispatcher), then the child view models are disposed and the manager events are removed.
            foreach (var item in ExamRecords.ToList())
            {
                UnRegisterEventForSelectedRecord(item);
            }

            // The detail and filter view models are disposed before the manager and filter events
            // are removed.
            ExamRecordDetail.Dispose();
            Filter.Dispose();

            _examRecordManager.ExamRecordFinished -= ExamRecordManager_ExamRecordFinished;
            _examRecordManager.ExamRecordFilter.InternalExecuted -= OnExamRecordFilterInternalExecuted;

            _accountManager.FeatureCollectionChanged -= OnAccountFeatureCollectionChanged;
            Filter.SearchHandler -= OnSearchHandler;
            // Cleared last, after every row has been detached.
            ExamRecords.Clear();
        }
        #endregion

        #endregion
    }
}
