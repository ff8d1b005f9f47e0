/*
 * Shows the list of terminals from ILiveUSManager and reports the one the user picks. When the
 * page becomes visible it subscribes to TerminalsChanged and asks the manager to refresh; when it
 * is hidden it unsubscribes and empties the list. Each TerminalsChanged event rebuilds Terminals
 * on a background task, adding items to the UI collection one at a time through the main
 * dispatcher. Choosing an online terminal closes the page and raises TerminalSelected. IsBusy is
 * set during loading and cleared in finally blocks.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Logger = Alsaren.IUS.Common.Log.Logger;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChooseTerminalPageViewModel : BasePageViewModel, IChooseTerminalPageViewModel
    {
        #region Fields

        private readonly IPlatformManager _platformManager;

        #endregion

        #region Properties

        private readonly ILiveUSManager _liveManager;
        /// <summary>
        /// Raised after the page has asked to close, with the chosen terminal. It fires only for
        /// terminals that are online.
        /// </summary>
        public event EventHandler<TerminalItemViewModel> TerminalSelected;
        private TerminalItemViewModel _selectedTerminal;
        public ObservableCollection<TerminalItemViewModel> Terminals { get; private set; }

        /// <summary>
        /// Setting an offline terminal only updates the selection. An online one also closes the
        /// page and notifies listeners. Re-setting the same item does nothing.
        /// </summary>
        public TerminalItemViewModel SelectedTerminal
        {
            get => _selectedTerminal;
            set
            {
                if (value == _selectedTerminal)
                {
                    return;
                }

                _selectedTerminal = value;
                OnPropertyChanged("SelectedTerminal");
                if (_selectedTerminal != null && _selectedTerminal.IsTerminalOnline)
                {
                    OnClosedRequest();
                    TerminalSelected?.Invoke(this, _selectedTerminal);
                }
            }
        }

        public ICommand RefreshTerminalsCommand { get; }

        public string Title { get; }

        #endregion

        #region Constructors

        public ChooseTerminalPageViewModel()
        {
            Title = TranslateHelper.Translate("DeviceList");
            _liveManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            RefreshTerminalsCommand = new RelayCommand(OnRefreshCommandExecute);
            Terminals = new ObservableCollection<TerminalItemViewModel>();
            // Busy from the start, until the first load run by OnIsVisible finishes.
            IsBusy = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Visibility drives the subscription, so updates arrive only while the page is shown.
        /// </summary>
        protected override void OnIsVisible()
        {
            base.OnIsVisible();
            if (IsVisible)
            {
                InitTerminals();
            }
            else
            {
                UnInitTerminals();
            }
        }

        #region Private Mehtods
        /// <summary>
        /// Subscribes before refreshing so a change raised by the refresh is handled. IsBusy is
        /// cleared even if the refresh throws, though the exception still leaves this async void
        /// method.
        /// </summary>
        public async void InitTerminals()
        {
            try
            {
                _platformManager.MainDispatcher.Invoke(() => { IsBusy = true; });
                _liveManager.TerminalsChanged += OnTerminalsChanged;
                await _liveManager.RefreshTerminalsAsync(string.Empty, true);
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(() => { IsBusy = false; });
            }
        }

        /// <summary>
        /// Unsubscribes first, so no reload starts after the list is cleared.
        /// </summary>
        public void UnInitTerminals()
        {
            _liveManager.TerminalsChanged -= OnTerminalsChanged;
            _platformManager.MainDispatcher.Invoke(() =>
            {
                Terminals.Clear();
            });
        }

        /// <summary>
        /// pageIndex is ignored; every change reloads the whole list. Errors are only logged so the
        /// event source is not disrupted.
        /// </summary>
        private void OnTerminalsChanged(object sender, int pageIndex)
        {
            try
            {
                var configurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
                ReloadTerminals();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ChooseTerminalPageViewModel OnTerminalsChanged Exception: {ex}");
            }
        }

        /// <summary>
        /// Empties the list before refreshing. In this class, Terminals is filled again only by
        /// ReloadTerminals through the TerminalsChanged subscription.
        /// </summary>
        private async void OnRefreshCommandExecute()
        {
            try
            {
                IsBusy = true;
                Terminals.Clear();
                await _liveManager.RefreshTerminalsAsync(string.Empty, true);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        /// <summary>
        /// Runs on a background task. It takes a snapshot of the manager's terminals, then adds
        /// each one through the dispatcher with a 5 ms pause. For 40 terminals that is at least 200
        /// ms of pauses, and the list fills in gradually.
        /// </summary>
        private void ReloadTerminals()
        {
            Task.Run(() =>
            {
                try
                {
                    _platformManager.MainDispatcher.Invoke(() => { IsBusy = true; });
                    var list = _liveManager.Terminals.Select(m => new TerminalItemViewModel(m))
                        .ToList();
                    _platformManager.MainDispatcher.Invoke(() => { Terminals.Clear(); });
                    if (list.Any())
                    {
                        foreach (TerminalItemViewModel item in list)
                        {
                            _platformManager.MainDispatcher.Invoke(() => { Terminals.Add(item); });
                            Thread.Sleep(5);
                            // If the page is hidden during loading, the partly filled list is
                            // cleared and the loop stops early.
                            if (IsVisible == false)
                            {
                                _platformManager.MainDispatcher.Invoke(() => { Terminals.Clear(); IsBusy = false; });
                                return;
                            }
                        }
                    }
                }
                finally
                {
                    // Clears the busy flag on every exit path: finished, stopped early, or thrown.
                    _platformManager.MainDispatcher.Invoke(() => { IsBusy = false; });
                }
            });
        }

        protected override void DoDispose()
        {
            // Also unsubscribes here, in case the page is disposed while still visible.
            _liveManager.TerminalsChanged -= OnTerminalsChanged;
            base.DoDispose();
        }

        #endregion
    }
}
