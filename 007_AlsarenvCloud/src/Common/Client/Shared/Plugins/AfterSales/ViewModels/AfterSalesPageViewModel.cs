/*
 * Lists remote terminals for after-sales service in pages of 20 and runs search, refresh,
 * load-more and bulk actions on them. Initialize, OnSearch, OnRefresh and OnSearchMore all fill
 * the shared _terminalDetails list from the remote-management manager. They then call
 * ShowMoreCommand to decide whether paging stays available, and RefreshView to merge that list
 * into TerminalDetailViews, reusing existing per-terminal view models by Id. When the account
 * starts re-logging in, connected terminals are remembered and every online view is marked
 * offline; after the relogin a refresh runs, and RefreshView reconnects remembered terminals that
 * are back online within ten minutes. The constructor subscribes to the client manager's relogin
 * events and DoDispose unsubscribes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces.Events;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
  public class AfterSalesPageViewModel : TabControlViewModel, IAfterSalesPageViewModel
  {
    /// <summary>
    /// Page size: the count requested by every fetch, and the modulus ShowMoreCommand uses to tell
    /// whether the last page came back full.
    /// </summary>
    private const int DefaultTerminalCount = 20;
    private readonly IRemoteManagementManager _remoteManagementManager;
    private readonly IvCloudClientManager _clientManager;
    private readonly IUIManager _uiManager;
    private bool _isLoadingMore;
    private List<TerminalDetail> _terminalDetails;
    private readonly string _downloadFolder;
    private List<ServiceTerminalViewModel> _terminalDetailViews;
    /// <summary>
    /// Keyed by terminal Id; entries are added in OnAccountRelogining and removed in RefreshView,
    /// either on reconnect or after ten minutes.
    /// </summary>
    private readonly Dictionary<string, ConnectedCacheInfo> _hasConnectedTerminalInfos;

    public event EventHandler TerminalRefresh;

    public PrimarySearchBarViewModel PrimarySearchBar { get; }

    public List<ServiceTerminalViewModel> TerminalDetailViews
    {
      get => _terminalDetailViews;
      set
      {
        // Reference comparison; RefreshView always assigns a new list, so each rebuild raises the
        // change notification.
        if (_terminalDetailViews == value)
          return;
        _terminalDetailViews = value;
        OnPropertyChanged(() => TerminalDetailViews);
      }
    }

    public ButtonCommand RefreshCommand { get; }

    public ButtonCommand PatchManagementCommand { get; }

    public ButtonCommand SearchMoreCommand { get; }

    public List<ButtonCommand> BulkCommands { get; private set; }

    public ButtonCommand PrinterDriveManagementCommand { get; private set; }

    public AfterSalesPageViewModel()
    {
      var manager = AppManager.Instance.GetManager<IPlatformManager>();
      TerminalDetailViews = new List<ServiceTerminalViewModel>();
      RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
      PrimarySearchBar = new PrimarySearchBarViewModel(OnSearch);
      SearchMoreCommand = new ButtonCommand(OnSearchMore, "SearchMore");
      var patchPush = new ButtonCommand(OnPushPatch, "BatchPushPatch");
      var bulkConnect = new ButtonCommand(OnBulkConnect, "BulkConnect");
      var bulkDisconnect = new ButtonCommand(OnBulkDisconnect, "BulkDisconnect");
      BulkCommands = new List<ButtonCommand>
      {
        bulkConnect,
        bulkDisconnect,
        patchPush
      };
      PatchManagementCommand = new ButtonCommand(OnPatchManagement, "PatchManagement");
      PrinterDriveManagementCommand = new ButtonCommand(OnPrinterDrivesManagement, "PrinterDriveManagement");
      _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
      _uiManager = AppManager.Instance.GetManager<IUIManager>();
      _remoteManagementManager.SetDefaultRmMessage();
      // Each terminal view model created in RefreshView receives this folder, which sits under the
      // account's folder and is created here if missing.
      _downloadFolder = Path.Combine(manager.AccountIdFolder, "TerminalLog");
      if (!Directory.Exists(_downloadFolder))
      {
        Directory.CreateDirectory(_downloadFolder);
      }

      _terminalDetails = new List<TerminalDetail>();
      _clientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
      _clientManager.AccountRelogining += OnAccountRelogining;
      _clientManager.AccountRelogin += OnAccountRelogin;

      var accountManager = AppManager.Instance.GetManager<IAccountManager>();
      var account = accountManager.CurrentAccountDetail;
      // Accounts without a feature named "Service" keep the page but lose the patch-management and
      // printer-driver buttons.
      if (!account.Features.Any(t => t.Name == "Service"))
      {
        PatchManagementCommand.IsVisible = false;
        PrinterDriveManagementCommand.IsVisible = false;
      }

      _hasConnectedTerminalInfos = new Dictionary<string, ConnectedCacheInfo>();
    }

    /// <summary>
    /// The view models are rebuilt and TerminalRefresh raised only when the first page returns at
    /// least one terminal; on an empty result the cached list is cleared but the existing views
    /// stay as they were.
    /// </summary>
    public async Task Initialize()
    {
      try
      {
        IsBusy = true;
        PrimarySearchBar.SearchBarText = string.Empty;
        var details = await _remoteManagementManager.GetTerminalsAsync(DefaultTerminalCount);
        _terminalDetails.Clear();

        if (details.Any())
        {
          _terminalDetails.AddRange(details);

          // terminals count 若是 terminalConut 則搜尋更多要顯示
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
        IsBusy = false;
      }
    }

    private async void OnSearchMore(object obj)
    {
      // Stops a second click from starting another page fetch while one is still running, and
      // stops fetches after ShowMoreCommand has turned paging off.
      if (!SearchMoreCommand.IsEnabled || _isLoadingMore)
      {
        return;
      }

      try
      {
        _isLoadingMore = true;
        IsBusy = true;
        // Only the fetch runs on a worker thread; the list mutation and the view rebuild happen
        // back on the calling context.
        var keywrod = (PrimarySearchBar.SearchBarText ?? string.Empty).ToLower();
        // The next page starts after what is already loaded: with 40 terminals cached, the request
        // asks for 20 more starting at offset 40, using the current search text.
        var offset = _terminalDetails.Count;
        var details = await Task.Run(() => _remoteManagementManager.GetMoreTerminalsByKeyword(offset, DefaultTerminalCount, keywrod));
        if (details.Any())
        {
          _terminalDetails.AddRange(details);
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
        _isLoadingMore = false;
        IsBusy = false;
      }
    }

    private void OnBulkDisconnect(object obj)
    {
      var uiManager = AppManager.Instance.GetManager<IUIManager>();
      // Only selected UltrasonicMachineViewModel entries that are connected get disconnected;
      // other selected types are skipped without a message.
      var terminals = TerminalDetailViews.Where(x => x.Selected).ToList();
      if (!terminals.Any())
      {
        uiManager.ShowHintMessage("NoChoiceTerminal");
        return;
      }

      foreach (var service in terminals)
      {
        if (service is UltrasonicMachineViewModel ultrasonicMachineViewModel)
          if (ultrasonicMachineViewModel.IsConnected)
          {
            ultrasonicMachineViewModel.BulkDisconnect();
          }
      }
    }

    private void OnBulkConnect(object obj)
    {
      var uiManager = AppManager.Instance.GetManager<IUIManager>();
      // Mirrors OnBulkDisconnect: only selected UltrasonicMachineViewModel entries that are not
      // yet connected are asked to connect.
      var terminals = TerminalDetailViews.Where(x => x.Selected).ToList();
      if (!terminals.Any())
      {
        uiManager.ShowHintMessage("NoChoiceTerminal");
        return;
      }

      foreach (var service in terminals)
      {
        if (service is UltrasonicMachineViewModel ultrasonicMachineViewModel)
          if (!ultrasonicMachineViewModel.IsConnected)
          {
            ultrasonicMachineViewModel.BulkConnect();
          }
      }
    }

    /// <summary>
    /// The on patch management.
    /// </summary>
    /// <param name="obj">
    /// The object.
    /// </param>
    private async void OnPatchManagement(object obj)
    {
      var patch = new PatchManagementPageViewModel();
      await _uiManager.ShowPageAsync<IPatchManagementPageViewModel>(patch);
    }

    private async void OnPushPatch(object obj)
    {
      var uiManager = AppManager.Instance.GetManager<IUIManager>();
      // Selected items that are not UltrasonicMachineViewModel drop out here, so a selection with
      // only other terminal types shows the no-choice hint.
      var terminals = TerminalDetailViews.Where(x => x.Selected && x is UltrasonicMachineViewModel).Select(x => x as UltrasonicMachineViewModel).ToList();
      if (terminals.Any())
      {
        // A single disconnected terminal in the selection cancels the push for all of them.
        var noConnectTerminal = terminals.Where(x => !x.IsConnected).ToList();
        if (noConnectTerminal.Any())
        {
          uiManager.ShowHintMessage("HasNoConnectTerminal");
          return;
        }

        var selectPatch = new SelectPatchPageViewModel(terminals.Select(x => x.Terminal).ToList());
        // The chosen patch comes back through OnSelectedPatch, which acts on whatever is selected
        // when the event fires.
        selectPatch.SelectedPatch += OnSelectedPatch;

        await uiManager.ShowPageAsync<ISelectPatchPageViewModel>(selectPatch);
      }
      else
      {
        uiManager.ShowHintMessage("NoChoiceTerminal");
      }
    }

    /// <summary>
    /// Pushes the patch to each selected ultrasonic terminal that is not Working; busy ones are
    /// skipped and named in one translated hint, joined with ";".
    /// </summary>
    private void OnSelectedPatch(object sender, PatchInfo info)
    {
      var terminals = TerminalDetailViews.Where(x => x.Selected).ToList();
      if (terminals.Any())
      {
        var inWorkTerminal = new List<ServiceTerminalViewModel>();
        foreach (var service in terminals)
        {
          if (service is UltrasonicMachineViewModel x)
          {
            if (x.Working)
            {
              inWorkTerminal.Add(x);
              continue;
            }

            x.PushSelectedPatch(info);
          }
        }

        if (inWorkTerminal.Any())
        {
          var terminalNames = inWorkTerminal.Select(x => x.DisplayName).ToList();
          var terminalName = string.Join(";", terminalNames);
          var message = string.Format(TranslateHelper.Translate("TerminalInWork"), terminalName);
          _uiManager.ShowHintMessage(message);
        }
      }
    }

    /// <summary>
    /// Unlike Initialize, the view is rebuilt even when nothing matches, so an empty result removes
    /// every terminal view; TerminalRefresh is not raised.
    /// </summary>
    private async void OnSearch()
    {
      try
      {
        var keyword = (PrimarySearchBar.SearchBarText ?? string.Empty).ToLower();
        IsBusy = true;
        var details = await _remoteManagementManager.GetTerminalsByKeyWordAsync(DefaultTerminalCount, keyword);

        _terminalDetails.Clear();

        if (details.Any())
        {
          _terminalDetails.AddRange(details);
          ShowMoreCommand();
        }

        RefreshView(_terminalDetails);
      }
      catch (Exception ex)
      {
        Logger.WriteLineError($"AfterSalesPageViewModel OnSearch error: {ex}");
      }
      finally
      {
        IsBusy = false;
      }
    }

    private async void OnRefresh(object obj)
    {
      try
      {
        var keyword = (PrimarySearchBar.SearchBarText ?? string.Empty).ToLower();
        IsBusy = true;
        // Waits one second before re-fetching the first page for the current keyword.
        await Task.Run(() => Task.Delay(1000));
        var details = await _remoteManagementManager.GetTerminalsByKeyWordAsync(DefaultTerminalCount, keyword);

        _terminalDetails.Clear();

        if (details.Any())
        {
          _terminalDetails.AddRange(details);
          ShowMoreCommand();
        }

        OnTerminalRefresh();
        RefreshView(_terminalDetails);
      }
      catch (Exception ex)
      {
        Logger.WriteLineError($"AfterSalesPageViewModel Initialize error: {ex}");
      }
      finally
      {
        IsBusy = false;
      }
    }

    private void ShowMoreCommand()
    {
      // Paging stays enabled only when the loaded count is a whole number of pages and differs
      // from the manager's match count: 40 loaded of 53 matches enables it, 53 loaded gives 53 %
      // 20 = 13 and disables it, and 40 of exactly 40 disables it.
      var isShow = _terminalDetails.Count % DefaultTerminalCount == 0 && _remoteManagementManager.MatchTerminalCount() != _terminalDetails.Count;
      SearchMoreCommand.IsEnabled = isShow;
    }

    /// <summary>
    /// Merges fetched details into a copy of the current views by terminal Id: views whose Id
    /// vanished are removed, new Ids get fresh view models, and shared Ids are updated in place so
    /// their connection state survives.
    /// </summary>
    private void RefreshView(List<TerminalDetail> tempTerminals)
    {
      var vmTerminals = TerminalDetailViews.ToList();
      var oldTerminalIds = vmTerminals.Select(x => x.Terminal.Id).ToList();
      var termTermianlIds = tempTerminals.Select(x => x.Id).ToList();
      var removeTerminalIds = oldTerminalIds.Where(x => !termTermianlIds.Contains(x)).ToList();
      var newTerminalIds = termTermianlIds.Where(x => !oldTerminalIds.Contains(x)).ToList();
      var calculateTerminalIds = oldTerminalIds.Where(x => termTermianlIds.Contains(x)).ToList();

      // 移除terminal
      foreach (var id in removeTerminalIds)
      {
        var model = vmTerminals.FirstOrDefault(x => x.Terminal.Id == id);
        vmTerminals.Remove(model);
      }

      // 新增terminal
      foreach (var id in newTerminalIds)
      {
        var terminal = tempTerminals.FirstOrDefault(x => x.Id == id);
        // IsSonopost decides which view model type represents the terminal.
        if (terminal.IsSonopost)
        {
          vmTerminals.Add(new SonoPostViewModel(terminal, _downloadFolder));
        }
        else
        {
          vmTerminals.Add(new UltrasonicMachineViewModel(terminal, _downloadFolder));
        }
      }

      // 計算部分
      foreach (var id in calculateTerminalIds)
      {
        var terminal = tempTerminals.FirstOrDefault(x => x.Id == id);
        if (terminal == null)
        {
          continue;
        }

        var terminalVm = vmTerminals.FirstOrDefault(x => x.Terminal.Id == id);
        if (terminalVm == null)
        {
          continue;
        }

        terminalVm.Update(terminal);
        if (_hasConnectedTerminalInfos.Keys.Contains(terminal.Id))
        {
          var info = _hasConnectedTerminalInfos[terminal.Id];
          // A cached entry expires ten minutes after its recorded time: one stored at time T and
          // checked at T+11 minutes is dropped without reconnecting.
          if (info.DisconnectTime.AddMinutes(10) < DateTime.Now)
          {
            _hasConnectedTerminalInfos.Remove(terminal.Id);
            continue;
          }

          // The entry is removed before reconnecting, so each cached terminal is reconnected at
          // most once; if the terminal is still not online, the entry stays for a later refresh.
          if (terminal.Status == TerminalStatus.Online && terminalVm is UltrasonicMachineViewModel x)
          {
            _hasConnectedTerminalInfos.Remove(terminal.Id);
            x.Reconnect();
          }

          if (terminal.Status == TerminalStatus.Online && terminalVm is SonoPostViewModel y)
          {
            _hasConnectedTerminalInfos.Remove(terminal.Id);
            y.Reconnect();
          }
        }
      }

      // Sorted by status value first, then by description.
      TerminalDetailViews = vmTerminals.OrderBy(x => x.Terminal.Status).ThenBy(x => x.Description).ToList();
    }

    protected override void DoDispose()
    {
      // Unsubscribing keeps the client manager from calling a disposed page on later relogins.
      _clientManager.AccountRelogining -= OnAccountRelogining;
      _clientManager.AccountRelogin -= OnAccountRelogin;
      base.DoDispose();
    }

    private void OnAccountRelogin(object sender, global::System.EventArgs e)
    {
      // Goes through the full refresh path, including its one-second wait, so RefreshView can
      // restore connections cached during relogining.
      OnRefresh(this);
    }

    private void OnAccountRelogining(object sender, global::System.EventArgs e)
    {
      // Existing cache entries are not overwritten, so a terminal keeps the time from the first
      // relogin that recorded it; that time is what RefreshView measures the ten minutes from.
      foreach (var vm in TerminalDetailViews)
      {
        var terminal = vm.Terminal;

        if (!_hasConnectedTerminalInfos.Keys.Contains(terminal.Id))
        {
          if (vm is UltrasonicMachineViewModel x && x.IsConnected)
          {
            _hasConnectedTerminalInfos.Add(terminal.Id, new ConnectedCacheInfo(terminal.Id, DateTime.Now));
          }

          if (vm is SonoPostViewModel t && t.IsConnected)
          {
            _hasConnectedTerminalInfos.Add(terminal.Id, new ConnectedCacheInfo(terminal.Id, DateTime.Now));
          }
        }

        // Online terminals are forced to OffLine through Update so the list shows them as
        // unavailable until the post-relogin refresh reports their real status.
        if (vm.IsOnline)
        {
          terminal.Status = TerminalStatus.OffLine;
          vm.Update(terminal);
        }
      }
    }

    private void OnTerminalRefresh()
    {
      // Raised after Initialize and OnRefresh only, not after a search or load-more.
      TerminalRefresh?.Invoke(this, EventArgs.Empty);
    }

    private async void OnPrinterDrivesManagement(object obj)
    {
      var pageViewModel = new PrinterDriveManagementPageViewModel();
      await _uiManager.ShowPageAsync<IPrinterDriveManagementPageViewModel>(pageViewModel);
    }
  }
}
