/*
 * Shows the signed-in account's terminals as a searchable list of item view models and lets the
 * user add one or claim one by scanning its unique code. The account manager drives the list: its
 * TerminalsChanged event copies the terminals into _terminalInfos, and every filter and rebuild
 * works from that copy. The terminal-info event updates descriptions in place, and the
 * request-finished event toggles IsBusy. Subscriptions are made in the constructor, and
 * RemoveRegisteredEvent must be called when the page is discarded, because the manager's events
 * keep references to this view model. Until the first TerminalsChanged, Terminals is null and
 * searches do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class MyTerminalPageViewModel : BasePageViewModel, IMyTerminalPageViewModel
    {
        private readonly IAccountManager _accountManager;
        private readonly IUIManager _uiManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// Unfiltered copy of the manager's terminals; search filters and duplicate checks read
        /// this, while Terminals holds only the filtered, sorted items shown.
        /// </summary>
        private List<TerminalInfo> _terminalInfos;
        private List<MyTerminalItemViewModel> _terminals;
        private string _searchBarText;
        private bool _isTerminalMenuVisible;
        private bool _isVisitorMode;
        public bool IsAllInOneVersion { get; set; }

        public bool IsVisitorMode
        {
            get => _isVisitorMode;
            set
            {
                if (_isVisitorMode != value)
                {
                    _isVisitorMode = value;
                    OnPropertyChanged(nameof(IsVisitorMode));
                }
            }
        }

        public bool IsTerminalMenuVisible
        {
            get => _isTerminalMenuVisible;
            set
            {
                if (_isTerminalMenuVisible == value)
                    return;
                _isTerminalMenuVisible = value;
                OnPropertyChanged(nameof(IsTerminalMenuVisible));
            }
        }

        /// <summary>
        /// Setting this runs the filter, but OnSearch reads the keyword from SearchViewModel rather
        /// than from this property.
        /// </summary>
        public string SearchBarText
        {
            get => _searchBarText;
            set
            {
                if (_searchBarText != value)
                {
                    _searchBarText = value;
                    OnPropertyChanged(nameof(SearchBarText));
                    OnSearch();
                }
            }
        }

        public List<MyTerminalItemViewModel> Terminals
        {
            get => _terminals;
            set
            {
                if (_terminals != value)
                {
                    _terminals = value;
                    OnPropertyChanged(nameof(Terminals));
                }
            }
        }

        public PrimarySearchBarViewModel SearchViewModel { get; }

        public ButtonCommand ChangeMenuVisible { get; }

        public ButtonCommand AddCommand { get; }

        /// <summary>
        /// Managers are resolved from the AppManager singleton, so they must be registered before
        /// this page is built. IsVisitorMode and IsAllInOneVersion are read once here and are not
        /// refreshed later.
        /// </summary>
        public MyTerminalPageViewModel()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            IsAllInOneVersion = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager.TerminalsChanged += OnTerminalChanged;
            _accountManager.RequestFinished += OnRequestFinished;
            _accountManager.TermianlInfoChanged += OnTerminalInfoChanged;
            AddCommand = new ButtonCommand(OnAddCommand, "AddTerminal");
            ChangeMenuVisible = new ButtonCommand(ChangeTeriminalMenuVisible);
            SearchViewModel = new PrimarySearchBarViewModel(OnSearch);
            SearchViewModel.PropertyChanged += OnSearchTextPropertyChanged;
            IsVisitorMode = _accountManager.IsVisitor;
        }

        private void OnTerminalInfoChanged(object sender, TerminalInfoChangedArgs e)
        {
            // _terminalInfos is still null if this fires before the first TerminalsChanged, and
            // the change is then ignored.
            var terminalInfo = _terminalInfos?.FirstOrDefault(t => t.Id == e.TerminalId);
            if (terminalInfo != null)
            {
                terminalInfo.Description = e.Description;
                // Only the stored info gets the new description when it is empty; the shown
                // display text is refreshed only for a non-empty description.
                var terminal = Terminals.FirstOrDefault(t => t.TerminalId == e.TerminalId);
                if (terminal != null && !string.IsNullOrEmpty(e.Description))
                {
                    terminal.TerminalDisplayInfo = terminalInfo.TerminalDisplayName;
                }
            }
        }

        /// <summary>
        /// Detaches the three handlers attached in the constructor so the account manager no longer
        /// holds this view model.
        /// </summary>
        public void RemoveRegisteredEvent()
        {
            _accountManager.TerminalsChanged -= OnTerminalChanged;
            _accountManager.RequestFinished -= OnRequestFinished;
            _accountManager.TermianlInfoChanged -= OnTerminalInfoChanged;
        }

        /// <summary>
        /// The flag is inverted: a finished request (true) clears IsBusy, and false sets it.
        /// </summary>
        private void OnRequestFinished(object sender, bool e)
        {
            IsBusy = !e;
        }

        private void OnSearchTextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SearchBarText))
            {
                OnSearch();
            }
        }

        /// <summary>
        /// Matching is a case-insensitive substring test on TerminalDisplayName. An empty or null
        /// search text becomes "", which every name contains, so the full list comes back; the
        /// keyword "ab" would keep a terminal named "LAB-01".
        /// </summary>
        private void OnSearch()
        {
            string keyword = string.Empty;
            if (!string.IsNullOrEmpty(SearchViewModel.SearchBarText))
            {
                keyword = SearchViewModel.SearchBarText;
            }

            // Keywords over 30 characters, for example 31, are rejected and the current list stays
            // as it is.
            if (keyword.Length > 30)
            {
                _uiManager.ShowHintMessage("SearchTextExceedMaxLength");
                return;
            }
            if (_terminalInfos != null && _terminalInfos.Any())
            {
                var results = _terminalInfos.Where(x => x.TerminalDisplayName.ToLower().Contains(keyword.ToLower())).ToList();
                ChangeTerminals(results);
            }
        }

        /// <summary>
        /// Takes a fresh copy of the manager's terminals and rebuilds the whole list. This does not
        /// reapply the current search text.
        /// </summary>
        private void OnTerminalChanged(object sender, EventArgs e)
        {
            _terminalInfos = _accountManager.Terminals?.ToList();
            if (_terminalInfos != null)
            {
                ChangeTerminals(_terminalInfos);
            }
        }

        /// <summary>
        /// Each item gets two callbacks that set IsBusy through the main dispatcher, so an item can
        /// show or clear the page's busy state from any thread.
        /// </summary>
        private void ChangeTerminals(List<TerminalInfo> terminalInfos)
        {
            List<MyTerminalItemViewModel> results = new List<MyTerminalItemViewModel>();
            foreach (var item in terminalInfos)
            {
                var terminal = new MyTerminalItemViewModel(item.Id, item.Name, item.TerminalDisplayName, item.OrganizationDisplayName, item.CreatorUserId, item.CreateTime, item.Model, 
                    new Action(
                        () =>
                        {
                            _platformManager.MainDispatcher.Invoke(() => IsBusy = true);
                        }), new Action(
                        () =>
                        {
                            _platformManager.MainDispatcher.Invoke(() => IsBusy = false);
                        })) { TerminalUniqueCode = item.UniqueId, Terminal = new TerminalViewModel(item) };
                results.Add(terminal);
            }

            // Sorts terminals the user created before the others, and within each group the newest
            // CreateTime comes first.
            Terminals = results.OrderByDescending(x => x.IsCreator).ThenByDescending(x => x.CreateTime).ToList();
        }

        private void ChangeTeriminalMenuVisible(object o)
        {
            IsTerminalMenuVisible = !IsTerminalMenuVisible;
        }

        /// <summary>
        /// Closes the add menu before the scanned code is handled. The assignment runs without
        /// being awaited, so this returns at once.
        /// </summary>
        public void OnScanQrCodeCommand(string uniqueId)
        {
            IsTerminalMenuVisible = false;
            AssignTerminalByUniqueId(uniqueId);
        }

        /// <summary>
        /// Async void: exceptions are caught and logged here because callers cannot await them, and
        /// the finally block clears IsBusy on every path, including the early return for a
        /// duplicate.
        /// </summary>
        private async void AssignTerminalByUniqueId(string uniqueId)
        {
            try
            {
                // If a terminal with this unique code is already listed, the server is not called.
                if (CheckAssignTerminal(uniqueId))
                {
                    _uiManager.ShowHintMessage("ExistInTerminalList");
                    return;
                }
                IsBusy = true;
                var assignResult = await _accountManager.AssignTerminalByUniqueIdAsync(uniqueId);
                switch (assignResult.Result)
                {
                    case AssignResult.Success:
                        _uiManager.ShowHintMessage("AssignTerminalSuccess");
                        // If the server allows editing, the settings page for the newly assigned
                        // terminal opens next.
                        if (assignResult.CanEditInfo)
                        {
                            await _uiManager.ShowPageAsync<ITerminalSettingPageViewModel>(new TerminalSettingPageViewModel(uniqueId), false, true, null);
                        }

                        break;
                    case AssignResult.TerminalNotExist:
                        // For an unknown terminal, a second request checks by the same code
                        // whether it exists and then opens the add page.
                        await SearchTerminalIsExist(uniqueId);
                        break;
                    case AssignResult.Fail:
                        _uiManager.ShowHintMessage("AssignTerminalFail");
                        break;
                    case AssignResult.TerminalExist:
                        _uiManager.ShowHintMessage("ExistInTerminalList");
                        break;
                    // Any other result, including unlisted values, is reported as a timeout.
                    default:

                        _uiManager.ShowHintMessage("RequestTimeOut");
                        break;
                }
            }
            catch (Exception ex)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError(string.Format("Assign terminal Failed, ex:{0}", ex));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The argument is the scanned unique code. Both known outcomes open the add page with the
        /// old assign path enabled, and the third constructor flag carries whether the terminal
        /// exists.
        /// </summary>
        private async Task SearchTerminalIsExist(string terminalName)
        {
            try
            {
                var result = await _accountManager.IsTerminalExistingAsync(terminalName);
                switch (result)
                {
                    case CheckResult.Exist:
                        await _uiManager.ShowPageAsync<IAddNewTerminalViewModel>(new AddNewTerminalViewModel(terminalName, true, true) { UseOldAssignTerminalSulotion = true }, false, false, null);
                        break;

                    case CheckResult.NotExist:
                        await _uiManager.ShowPageAsync<IAddNewTerminalViewModel>(new AddNewTerminalViewModel(terminalName, true, false) { UseOldAssignTerminalSulotion = true }, false, false, null);
                        break;

                    default:
                        _uiManager.ShowHintMessage("RequestTimeOut");
                        break;
                }
            }
            catch (Exception ex)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError(string.Format("Create terminal Failed, ex:{0}", ex));
            }
        }

        /// <summary>
        /// The match ignores case and skips entries whose UniqueId is null. If no list has loaded
        /// yet, the answer is false.
        /// </summary>
        private bool CheckAssignTerminal(string uniqueId)
        {
            TerminalInfo terminalInfo = _terminalInfos?.Find(x => x.UniqueId?.ToLower() == uniqueId.ToLower());
            if (terminalInfo != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the add page with no name filled in. The returned task is not awaited, so failures
        /// there do not reach this method.
        /// </summary>
        private  void OnAddCommand(object o)
        {
            IsTerminalMenuVisible = false;
            _uiManager.ShowPageAsync<IAddNewTerminalViewModel>(new AddNewTerminalViewModel(string.Empty,false, true), false, true, null);
        }
    }
}
