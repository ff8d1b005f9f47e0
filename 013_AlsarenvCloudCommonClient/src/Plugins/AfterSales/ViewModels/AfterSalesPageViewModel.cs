/*
 * Backs a page that lists remote terminals. It loads them from the remote management manager in
 * pages of twenty and rebuilds a list of per-terminal view models from each result. Initialize,
 * search, refresh and load-more all fill the shared _terminalDetails list, then call
 * ShowMoreCommand to decide paging and RefreshView to match that list against the current views by
 * terminal Id. Bulk connect, disconnect and patch commands act on the selected views, and only on
 * UltrasonicMachineViewModel ones. OnAccountRelogining records which terminals were connected and
 * marks online ones offline; the refresh started by OnAccountRelogin then lets RefreshView
 * reconnect them if they report online within ten minutes.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using Alsaren.IUS.Common.Client.Interfaces;
    using Alsaren.IUS.Common.Client.ViewModels;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Common.ViewModels;
    using Alsaren.vCloud.Common.Client.Managers;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
    using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

    public class AfterSalesPageViewModel : TabControlViewModel, IAfterSalesPageViewModel
    {
        /// <summary>
        /// Page size for every fetch, and the divisor ShowMoreCommand uses to tell whether the last
        /// page came back full.
        /// </summary>
        private const int DefaultTerminalCount = 20;
        private readonly IRemoteManagementManager _remoteManagementManager;
        private readonly IvCloudClientManager _clientManager;
        private readonly IUIManager _uiManager;

        private bool _isRefreshing;
        private bool _isLoadingMore;
        /// <summary>
        /// Raw terminals loaded so far. Its Count is the offset for the next page, so every path
        /// except load-more clears it before refilling.
        /// </summary>
        private List<TerminalDetail> _terminalDetails;
        /// <summary>
        /// Per-account TerminalLog folder, created in the constructor and handed to every terminal
        /// view model that RefreshView creates.
        /// </summary>
        private readonly string _downloadFolder;
        private List<ServiceTerminalViewModel> _terminalDetailViews;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Terminals that were connected when a relogin began, keyed by terminal Id. RefreshView
        /// consumes these entries to reconnect or expire them.
        /// </summary>
        private readonly Dictionary<string, ConnectedCacheInfo> _hasConnectedTerminalInfos;

        public event EventHandler TerminalRefresh;

        public PrimarySearchBarViewModel PrimarySearchBar { get; }

        public List<ServiceTerminalViewModel> TerminalDetailViews
        {
            get
            {
                // On Android and iOS the getter returns a new filtered list without Sonopost
                // terminals, so callers such as the bulk commands and RefreshView never see those
                // views there. On other platforms it returns the stored list itself.
                if (_platformManager.OSType == OSType.Android || _platformManager.OSType == OSType.IOS)
                {
                    return _terminalDetailViews.Where(x => !x.Terminal.IsSonopost).ToList();
                }
                else
                {
                    return _terminalDetailViews;
                }
            }

            set
            {
                // This is a reference comparison. RefreshView always assigns a fresh list, so each
                // rebuild raises the change notification.
                if (this._terminalDetailViews != value)
                {
                    this._terminalDetailViews = value;
                    this.OnPropertyChanged(() => this.TerminalDetailViews);
                }
            }
        }

        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }

            set
            {
                if (_isRefreshing != value)
                {
                    _isRefreshing = value;
                    OnPropertyChanged(() => IsRefreshing);
                }
            }
        }

        public ButtonCommand RefreshCommand { get; }

        public ButtonCommand MobileRefreshCommand { get; }

        public ButtonCommand PatchManagementCommand { get; }

        public ButtonCommand SearchMoreCommand { get; }

        public List<ButtonCommand> BulkCommands { get; private set; }

        public ButtonCommand PrinterDriveManagementCommand { get; private set; }

        public ButtonCommand LoadMoreCommand { get; }

        public AfterSalesPageViewModel()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Gives the getter a non-null list before any load runs.
            TerminalDetailViews = new List<ServiceTerminalViewModel>();
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
            MobileRefreshCommand = new ButtonCommand(OnMobileRefresh, "MobileRefresh");
            PrimarySearchBar = new PrimarySearchBarViewModel(OnSearch);
            SearchMoreCommand = new ButtonCommand(OnSearchMore, "SearchMore");
            var pushPatchCommand = new ButtonCommand(OnPushPatch, "BatchPushPatch");
            var bulkConnectCommand = new ButtonCommand(OnBulkConnect, "BulkConnect");
            var bulkDisconnectCommand = new ButtonCommand(OnBulkDisconnect, "BulkDisconnect");
            BulkCommands = new List<ButtonCommand>
                           {
                               bulkConnectCommand,
                               bulkDisconnectCommand,
                               pushPatchCommand
                           };

            PatchManagementCommand = new ButtonCommand(OnPatchManagement, "PatchManagement");
            PrinterDriveManagementCommand = new ButtonCommand(OnPrinterDrivesManagement, "PrinterDriveManagement");
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _remoteManagementManager.SetDefaultRmMessage();
            _downloadFolder = Path.Combine(_platformManager.AccountIdFolder, "TerminalLog");
            // Creating the folder here means it exists before any view model receives the path.
            if (!Directory.Exists(_downloadFolder))
            {
                Directory.CreateDirectory(_downloadFolder);
            }
            _terminalDetails = new List<TerminalDetail>();
            this._clientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // Both handlers are removed again in DoDispose.
            _clientManager.AccountRelogining += OnAccountRelogining;
            _clientManager.AccountRelogin += OnAccountRelogin;
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // Accounts without a feature named "Service" keep the page but lose the patch and
            // printer driver commands.
            if (!accountManager.CurrentAccountDetail.Features.Any(t => t.Name == "Service"))
            {
                PatchManagementCommand.IsVisible = false;
                PrinterDriveManagementCommand.IsVisible = false;
            }

            LoadMoreCommand = new ButtonCommand(OnLoadMoreCommand, "RemainingItemsThresholdReached");
            _hasConnectedTerminalInfos = new Dictionary<string, ConnectedCacheInfo>();
        }

        private void OnMobileRefresh(object obj)
        {
            // Passing false makes OnRefresh skip the busy indicator and rely on IsRefreshing
            // alone.
            OnRefresh(false);
        }

        private void OnLoadMoreCommand(object obj)
        {
            // 模拟“搜索更多按钮”的动作
            OnSearchMore("");
        }

        public async Task Initialize()
        {
            try
            {
                this.IsBusy = true;

                this.PrimarySearchBar.SearchBarText = string.Empty;
                var response = await _remoteManagementManager.GetTerminalsAsync(DefaultTerminalCount);
                this._terminalDetails.Clear();
                // An empty response leaves the existing views and the paging state as they were,
                // and TerminalRefresh is not raised. The detail list is still cleared, so a later
                // load-more starts again from offset 0.
                if (response.Any())
                {
                    _terminalDetails.AddRange(response);
                    ShowMoreCommand();
                    OnTerminalRefresh();
                    RefreshView(_terminalDetails);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AfterSalesPageViewModel Initialize error: {ex}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Runs the search-more command. OnSearchMore itself returns early when that command is
        /// disabled or a load is already running.
        /// </summary>
        public void LoadMoreTerminals()
        {
            SearchMoreCommand.Execute(null);
        }

        private async void OnSearchMore(object obj)
        {
            // An async void handler can be started again while an earlier call is still awaiting.
            // _isLoadingMore stops a second page request from reusing the same offset and adding
            // the same terminals twice.
            if (!this.SearchMoreCommand.IsEnabled || _isLoadingMore)
            {
                return;
            }

            try
            {
                _isLoadingMore = true;
                this.IsBusy = true;
                var keyWord = (this.PrimarySearchBar.SearchBarText ?? string.Empty).ToLower();
                // The offset is the number of terminals already held. With 40 loaded, the request
                // asks for up to 20 items from position 40 onward, filtered by the lower-cased
                // search text.
                var offset = _terminalDetails.Count;
                // The manager's synchronous call runs on the thread pool, so the awaiting caller
                // is not blocked while it works.
                var response = await Task.Run(() => _remoteManagementManager.GetMoreTerminalsByKeyword(offset, DefaultTerminalCount, keyWord));

                // An empty page changes nothing, including SearchMoreCommand's enabled state.
                if (response.Any())
                {
                    // The list is changed and the view rebuilt back on the calling context,
                    // as in the other paths.
                    _terminalDetails.AddRange(response);
                    ShowMoreCommand();
                    RefreshView(_terminalDetails);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AfterSalesPageViewModel OnSearchMore error: {ex}");
            }
            finally
            {
                // Clearing the flag in finally means a failed request does not block later loads.
                _isLoadingMore = false;
                this.IsBusy = false;
            }
        }

        private void OnBulkDisconnect(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // The selection is read through the getter, so on mobile Sonopost views are never in
            // it. Only connected UltrasonicMachineViewModel views are disconnected; others are
            // skipped without a message.
            var selectedTerminalViews = TerminalDetailViews.Where(x => x.Selected).ToList();
            if (!selectedTerminalViews.Any())
            {
                uiManager.ShowHintMessage("NoChoiceTerminal");
                return;
            }

            foreach (var viewModel in selectedTerminalViews)
            {
                if (viewModel is UltrasonicMachineViewModel ultrasonic)
                {
                    if (ultrasonic.IsConnected)
                    {
                        ultrasonic.BulkDisconnect();
                    }
                }
            }
        }

        private void OnBulkConnect(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Mirrors OnBulkDisconnect: only UltrasonicMachineViewModel views that are not yet
            // connected get BulkConnect.
            var selectedTerminalViews = TerminalDetailViews.Where(x => x.Selected).ToList();
            if (!selectedTerminalViews.Any())
            {
                uiManager.ShowHintMessage("NoChoiceTerminal");
                return;
            }

            foreach (var viewModel in selectedTerminalViews)
            {
                if (viewModel is UltrasonicMachineViewModel)
                {
                    var machineViewModel = (UltrasonicMachineViewModel)viewModel;
                    if (!machineViewModel.IsConnected)
                    {
                        machineViewModel.BulkConnect();
                    }
                }
            }
        }

        private async void OnPatchManagement(object obj)
        {
            var viewModel = new PatchManagementPageViewModel();
            await _uiManager.ShowPageAsync<IPatchManagementPageViewModel>(viewModel);
        }

        private async void OnPushPatch(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Selected views that are not UltrasonicMachineViewModel are dropped here. A selection
            // made up only of Sonopost terminals therefore ends in the NoChoiceTerminal hint.
            var selectedTerminalViews = TerminalDetailViews.Where(x => x.Selected && x is UltrasonicMachineViewModel).Select(x => x as UltrasonicMachineViewModel).ToList();
            if (selectedTerminalViews.Any())
            {
                var selectedUnConnectTerminalViews = selectedTerminalViews.ToList().Where(x => !x.IsConnected).ToList();
                // Patching is refused for the whole selection if any one selected machine is not
                // connected.
                if (selectedUnConnectTerminalViews.Any())
                {
                    uiManager.ShowHintMessage("HasNoConnectTerminal");
                    return;
                }

                var viewModel = new SelectPatchPageViewModel(selectedTerminalViews.Select(x => x.Terminal).ToList());
                // The patch chosen on the select page comes back through this event to
                // OnSelectedPatch.
                viewModel.SelectedPatch += this.OnSelectedPatch;
                await uiManager.ShowPageAsync<ISelectPatchPageViewModel>(viewModel);
            }
            else
            {
                uiManager.ShowHintMessage("NoChoiceTerminal");
            }
        }

        private void OnSelectedPatch(object sender, PatchInfo info)
        {
            // The selection is read again when the patch arrives, not taken from the list that
            // OnPushPatch checked.
            var selectedTerminalViews = TerminalDetailViews.Where(x => x.Selected).ToList();
            if (selectedTerminalViews.Any())
            {
                var ultrasonicViewModel = new List<ServiceTerminalViewModel>();
                foreach (var viewModel in selectedTerminalViews)
                {
                    if (viewModel is UltrasonicMachineViewModel)
                    {
                        var machineViewModel = (UltrasonicMachineViewModel)viewModel;
                        // Machines reporting Working are skipped and collected for a single hint;
                        // every other selected machine gets the patch pushed.
                        if (machineViewModel.Working)
                        {
                            ultrasonicViewModel.Add(machineViewModel);
                        }
                        else
                        {
                            machineViewModel.PushSelectedPatch(info);
                        }
                    }
                }

                if (ultrasonicViewModel.Any())
                {
                    var terminalNames = ultrasonicViewModel.Select(x => x.DisplayName).ToList();
                    // Example: two busy machines named A and B give "A;B", which is inserted into
                    // the translated TerminalInWork text.
                    var names = string.Join(";", terminalNames);
                    var message = string.Format(TranslateHelper.Translate("TerminalInWork"), names);
                    _uiManager.ShowHintMessage(message);
                }
            }
        }

        private async void OnSearch()
        {
            try
            {
                var keyWord = (this.PrimarySearchBar.SearchBarText ?? string.Empty).ToLower();
                this.IsBusy = true;
                // Unlike load-more, this always fetches the first page for the keyword.
                var response = await _remoteManagementManager.GetTerminalsByKeyWordAsync(DefaultTerminalCount, keyWord);
                // As in OnRefresh, the paging check runs after AddRange, so it counts the list
                // from the search.
                this._terminalDetails.Clear();
                if (response.Any())
                {
                    _terminalDetails.AddRange(response);
                    ShowMoreCommand();
                }

                // RefreshView runs even on an empty result, so a search with no matches removes
                // every view from the list.
                RefreshView(_terminalDetails);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AfterSalesPageViewModel OnSearch error: {ex}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        private async void OnRefresh(object obj)
        {
            try
            {
                var isIndicator = true;
                // Any argument whose string form is not "true" or "false", including null, keeps
                // the busy indicator on. MobileRefresh passes false to turn it off.
                if (bool.TryParse(obj?.ToString(), out var parse))
                {
                    isIndicator = parse;
                }

                // IsRefreshing stays set for the whole call, including the delay, and is reset in
                // finally.
                IsRefreshing = true;
                var keyWord = (this.PrimarySearchBar.SearchBarText ?? string.Empty).ToLower();
                if (isIndicator)
                {
                    this.IsBusy = true;
                }

                // 添加延时，为了刷新效果
                await Task.Run(() => Task.Delay(1000));
                // The await before this completes after about one second, because Task.Run unwraps
                // the task returned by Task.Delay.
                var response = await _remoteManagementManager.GetTerminalsByKeyWordAsync(DefaultTerminalCount, keyWord);
                this._terminalDetails.Clear();
                if (response.Any())
                {
                    // Here the paging check runs after the new terminals are added, so it counts
                    // the new list.
                    _terminalDetails.AddRange(response);
                    ShowMoreCommand();
                }

                // Unlike OnSearch, a refresh raises TerminalRefresh even when the result is empty.
                OnTerminalRefresh();
                RefreshView(_terminalDetails);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AfterSalesPageViewModel Initialize error: {ex}");
            }
            finally
            {
                IsRefreshing = false;
                this.IsBusy = false;
            }
        }

        private void ShowMoreCommand()
        {
            // Example: with 40 loaded and 55 reported by MatchTerminalCount, 40 % 20 = 0 and 55 ≠
            // 40, so load-more is enabled. With 47 loaded the remainder is 7, so it is disabled,
            // because the last page was short.
            var termLotGoalNum = this._terminalDetails.Count % DefaultTerminalCount;
            var count = _remoteManagementManager.MatchTerminalCount();
            var canLoadMore = termLotGoalNum == 0 && count != _terminalDetails.Count;
            this.SearchMoreCommand.IsEnabled = canLoadMore;
        }

        private void RefreshView(List<TerminalDetail> tempTerminals)
        {
            var oldViewModel = this.TerminalDetailViews.ToList(); // 取常量，使此线程操作过程，界面不可修改
            var oldTerminalIds = oldViewModel.Select(x => x.Terminal.Id).ToList();
            var termTermianlIds = tempTerminals.Select(x => x.Id).ToList();
            // Views are matched to terminals by Id. Ids only in the old views are removed, ids
            // only in the new list get a new view, and ids in both keep the same view object,
            // which is updated in place.
            var removeIds = oldTerminalIds.Where(x => !termTermianlIds.Contains(x)).ToList();
            // A duplicated Id in the new list appears twice here and gets two views built from the
            // same terminal.
            var addIds = termTermianlIds.Where(x => !oldTerminalIds.Contains(x)).ToList();
            var continueIds = oldTerminalIds.Where(x => termTermianlIds.Contains(x)).ToList();
            foreach (var id in removeIds)
            {
                var removeModel = oldViewModel.FirstOrDefault(x => x.Terminal.Id == id);
                oldViewModel.Remove(removeModel);
            }

            foreach (var id in addIds)
            {
                var model = tempTerminals.FirstOrDefault(x => x.Id == id);
                // The terminal's IsSonopost flag picks the view model type; both types receive the
                // download folder.
                if (model.IsSonopost)
                {
                    oldViewModel.Add(new SonoPostViewModel(model, _downloadFolder));
                }
                else
                {
                    oldViewModel.Add(new UltrasonicMachineViewModel(model, _downloadFolder));
                }
            }

            foreach (var id in continueIds)
            {
                var newMoel = tempTerminals.FirstOrDefault(x => x.Id == id);
                if (newMoel != null)
                {
                    var oldModel = oldViewModel.FirstOrDefault(x => x.Terminal.Id == id);
                    if (oldModel != null)
                    {
                        oldModel.Update(newMoel);

                        // An entry whose DisconnectTime is more than 10 minutes old is dropped
                        // without reconnecting, for example one recorded 12 minutes ago. A younger
                        // entry reconnects the view once the terminal reports OnLine and is then
                        // removed. If the terminal is still offline, the entry stays for the next
                        // refresh.
                        if (_hasConnectedTerminalInfos.Keys.Contains(newMoel.Id))
                        {
                            if (_hasConnectedTerminalInfos[newMoel.Id].DisconnectTime.AddMinutes(10) < DateTime.Now)
                            {
                                _hasConnectedTerminalInfos.Remove(newMoel.Id);
                            }
                            else
                            {
                                if (newMoel.Status == TerminalStatus.OnLine)
                                {
                                    if (oldModel is UltrasonicMachineViewModel machineViewModel)
                                    {
                                        _hasConnectedTerminalInfos.Remove(newMoel.Id);
                                        machineViewModel.Reconnect();
                                    }
                                }
                                if (newMoel.Status == TerminalStatus.OnLine)
                                {
                                    if (oldModel is SonoPostViewModel sonoPostViewModel)
                                    {
                                        _hasConnectedTerminalInfos.Remove(newMoel.Id);
                                        sonoPostViewModel.Reconnect();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Sorted by terminal status, then by description. Assigning the new list raises the
            // TerminalDetailViews change.
            this.TerminalDetailViews = oldViewModel
                                        .OrderBy(x => x.Terminal.Status)
                                        .ThenBy(x => x.Description)
                                        .ToList();
        }

        protected override void DoDispose()
        {
            // For the BDATWAAS login source, connected views are marked disconnected when the page
            // is disposed.
            if (_platformManager.LoginSource == Protocol.Infrastructures.LoginSource.BDATWAAS)
            {
                if (TerminalDetailViews.Any(x => x.IsConnected))
                {
                    foreach (var viewModel in TerminalDetailViews.Where(x => x.IsConnected))
                    {
                        viewModel.IsConnected = false;
                    }
                }
            }

            // Unsubscribing stops relogin events from reaching a disposed page.
            _clientManager.AccountRelogining -= OnAccountRelogining;
            _clientManager.AccountRelogin -= OnAccountRelogin;
            base.DoDispose();
        }

        private void OnAccountRelogin(object sender, EventArgs e)
        {
            // Starts a refresh without awaiting it. RefreshView then uses the entries cached by
            // OnAccountRelogining to reconnect terminals.
            OnRefresh(this);
        }

        private void OnAccountRelogining(object sender, EventArgs e)
        {
            foreach (var viewModel in TerminalDetailViews)
            {
                var terminal = viewModel.Terminal;
                // Terminals already cached keep their first entry, so repeated relogin events do
                // not push the 10-minute expiry back.
                if (!_hasConnectedTerminalInfos.Keys.Contains(terminal.Id))
                {
                    if (viewModel is UltrasonicMachineViewModel ultrasonic)
                    {
                        if (ultrasonic.IsConnected)
                        {
                            _hasConnectedTerminalInfos.Add(terminal.Id, new ConnectedCacheInfo(terminal.Id, DateTime.Now));
                        }
                    }

                    if (viewModel is SonoPostViewModel sonopost)
                    {
                        if (sonopost.IsConnected)
                        {
                            _hasConnectedTerminalInfos.Add(terminal.Id, new ConnectedCacheInfo(terminal.Id, DateTime.Now));
                        }
                    }
                }

                // Online terminals are shown as offline until the refresh after relogin brings
                // their current status.
                if (viewModel.IsOnline)
                {
                    terminal.Status = TerminalStatus.OffLine;

                    // 重连时不需要替换之后的数据，这里是状态改变后界面的调整
                    viewModel.Update(terminal);
                }
            }
        }

        private void OnTerminalRefresh()
        {
            // Notifies subscribers after a first load or a refresh; search and load-more do not
            // raise it.
            if (TerminalRefresh != null)
            {
                TerminalRefresh(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Like OnPatchManagement, this opens a new page view model each time. Both commands are
        /// hidden for accounts without the Service feature.
        /// </summary>
        private async void OnPrinterDrivesManagement(object obj)
        {
            var viewModel = new PrinterDriveManagementPageViewModel();
            await _uiManager.ShowPageAsync<IPrinterDriveManagementPageViewModel>(viewModel);
        }
    }
}
