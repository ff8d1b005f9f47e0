/*
 * Keeps an observable, paged list of terminal view models in step with the live manager's terminal
 * store, and drives refresh, search and show more. The constructor subscribes to the manager's
 * change, add and remove events and to the client's relogin events; DoDispose unsubscribes them.
 * Refresh and search set IsTerminalRefreshing and call the manager's RefreshTerminalsAsync. While
 * that flag is set, an arriving TerminalsChanged clears the list and refills it with one page.
 * Collection edits and IsBusy changes go through the main dispatcher, while sorting and paging run
 * on the calling thread. FinishUpdateTerminals resets the flag after each update, and subclasses
 * can extend it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    /// <summary>
    /// 终端基类
    /// </summary>
    public abstract class TerminalsBaseViewModel : BasePageViewModel, ISearchViewModel
    {
        #region Field
        protected readonly ILiveUSManager LiveUsManager;
        
        private readonly IvCloudClientManager _clientManager;

        private readonly IUIManager _uiManager;

        protected readonly IPlatformManager PlatformManager;

        protected readonly IClientConfigurationManager ClientConfigurationManager;

        /// <summary>
        /// One-based page number. Refresh and a refreshing TerminalsChanged reset it to 1, and show
        /// more sets it to whatever ShowMoreTerminals returns.
        /// </summary>
        protected int PageIndex = 1;
        /// <summary>
        /// Page size for slicing the sorted store; page 2 covers sorted entries 30 to 59.
        /// </summary>
        protected int PageSize = 30;

        /// <summary>
        /// Set by refresh and search, cleared by FinishUpdateTerminals. While true,
        /// TerminalsChanged replaces the list instead of appending, and on non-PC platforms the
        /// refresh command is disabled.
        /// </summary>
        protected bool IsTerminalRefreshing;
        #endregion Field

        #region Property

        public ObservableCollection<TerminalViewModel> Terminals { get; protected set; }

        public ButtonCommand RefreshTerminalsCommand { get; }

        public ButtonCommand ShowMoreCommand { get; }

        public PrimarySearchBarViewModel SearchViewModel { get; }

        #endregion Property

        #region Constructor
        protected TerminalsBaseViewModel()
        {
            ClientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            Terminals = new ObservableCollection<TerminalViewModel>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            LiveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _clientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // These handlers must be removed in DoDispose, so the client manager does not keep
            // calling a disposed view model.
            _clientManager.AccountRelogining += OnAccountRelogining;
            _clientManager.AccountRelogin += OnAccountRelogin;
            RefreshTerminalsCommand = new ButtonCommand(OnExecuteRefreshTerminalsCommand, "", CanRefresh);
            SearchViewModel = new PrimarySearchBarViewModel(() =>
            {
                OnSearchTerminals();
            });
            ShowMoreCommand = new ButtonCommand(OnShowMore, "");

            LiveUsManager.TerminalsChanged += OnTerminalsChanged;
            LiveUsManager.TerminalsAdd += OnTerminalsAdd;
            LiveUsManager.TerminalsRemove += OnTerminalsRemove;
        }

        /// <summary>
        /// On PC the refresh command is always enabled; on other platforms it is enabled only when
        /// no refresh is running.
        /// </summary>
        private bool CanRefresh(object arg)
        {
            if (PlatformManager.OSType == OSType.PC)
            {
                return true;
            }

            return !IsTerminalRefreshing;
        }

        private void OnShowMore(object obj)
        {
            // Paging is refused while a refresh or update is running, or while the list is empty.
            if (IsTerminalRefreshing || IsBusy || Terminals.Count == 0)
            {
                return;
            }

            // Runs on a background thread. PageIndex takes the manager's return value rather than
            // being incremented here.
            Task.Run(() =>
            {
                PageIndex = LiveUsManager.ShowMoreTerminals(PageIndex + 1, PageSize);
            });
        }
        #endregion Constructor

        #region Method

        /// <summary>
        /// pageIndex is the page to load into the list, using the same one-based numbering as
        /// PageIndex.
        /// </summary>
        protected virtual void OnTerminalsChanged(object sender, int pageIndex)
        {
            // Invoke is synchronous, so the clear finishes before the id snapshot below is taken.
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                try
                {
                    IsBusy = true;

                    if (IsTerminalRefreshing)
                    {
                        Terminals.Clear();
                        PageIndex = 1;
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Terminals.Clear ex:{ex}");
                }
            });

            try
            {
                // Puts online terminals with terminal or camera live enabled first, newest
                // CreateTime first within each group, then takes one page. For pageIndex 3 it
                // skips 60 entries and takes up to 30; the list holds the page to add.
                var removeTerminals = LiveUsManager.Terminals.OrderByDescending(f => f.IsOnline && (f.TerminalLiveEnabled || f.CameraLiveEnabled)).ThenByDescending(m => m.CreateTime)
                    .Skip((pageIndex - 1) * PageSize).Take(PageSize).ToList();

                // Terminals already shown are skipped by id, so delivering the same page twice
                // adds nothing.
                var ids = Terminals.Select(c => c.Id).ToList();
                foreach (var terminal in removeTerminals.Where(c => !ids.Contains(c.Id)).ToList())
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        try
                        {
                            Terminals.Add(new TerminalViewModel(terminal, false));
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLineError($"Terminals.Add ex:{ex}");
                        }
                    });
                }
            }
            finally
            {
                // Runs even if sorting or paging throws, so the refresh flag and IsBusy are
                // cleared on every path.
                FinishUpdateTerminals();

                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }

        /// <summary>
        /// Inserts at an index equal to the number of online entries. With 4 online terminals the
        /// new one goes to index 4, right after them if they sit at the front.
        /// </summary>
        public void OnTerminalsAdd(object sender, TerminalInfo terminalInfo)
        {
            try
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    try
                    {
                        Terminals.Insert(Terminals.Count(t => t.IsTerminalOnline), new TerminalViewModel(terminalInfo, false));
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Terminals.Insert ex:{ex}");
                    }
                });
            }
            finally
            {
                FinishUpdateTerminals();

                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }

        /// <summary>
        /// The lookup runs on the calling thread and removes only the first entry with a matching
        /// id. An unknown id changes nothing but still finishes the update.
        /// </summary>
        public void OnTerminalsRemove(object sender, TerminalInfo terminalInfo)
        {
            try
            {
                var removeTerminal = Terminals.FirstOrDefault(t => t.Id == terminalInfo.Id);

                if (removeTerminal != null)
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        try
                        {
                            Terminals.Remove(removeTerminal);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLineError($"Terminals.Remove ex:{ex}");
                        }
                    });
                }
            }
            finally
            {
                FinishUpdateTerminals();

                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }

        /// <summary>
        /// 完成终端列表页面界面上数据列表更新时执行
        /// </summary>
        protected virtual void FinishUpdateTerminals()
        {
            // Called after every change, add and remove, and after a failed refresh or search, so
            // the flag never stays set.
            IsTerminalRefreshing = false;
        }

        /// <summary>
        /// 当已经重新登录成功后，需要做的操作。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAccountRelogin(object sender, EventArgs e)
        {
            // Each subscribed instance re-searches whenever the current main page's view model is
            // any TerminalsBaseViewModel, not only this one. No hint is shown on failure.
            if (_uiManager.CurrentMainContentPage?.ViewModel is TerminalsBaseViewModel terminalViewModel)
            {
                OnSearchTerminals(false);
            }
        }

        /// <summary>
        /// 未连接时，需要做的操作。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAccountRelogining(object sender, EventArgs e)
        {
            // Marks every shown terminal offline while the account logs in again, on the thread
            // that raised the event.
            foreach (var terminal in Terminals)
            {
                terminal.IsTerminalOnline = false;
            }
        }

        /// <summary>
        /// 刷新终端
        /// </summary>
        /// <param name="obj"></param>
        protected void OnExecuteRefreshTerminalsCommand(object obj)
        {
            // Set before the background work so that the next TerminalsChanged clears the list
            // instead of appending; a failed refresh clears it again.
            IsTerminalRefreshing = true;
            // The refresh runs on the thread pool and sets IsBusy through the dispatcher. Unlike
            // OnSearchTerminals it does not check IsBusy first, and it always shows the hint on
            // failure.
            Task.Run(async () =>
            {
                try
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = true;
                    });
                    // A false result means the manager reported failure or an exception was
                    // caught. Resetting the flag here makes a later TerminalsChanged append
                    // instead of clearing.
                    if (!await RefreshTerminalsAsync(true))
                    {
                        FinishUpdateTerminals();
                        _uiManager.ShowHintMessage("CanNotGetUSListFromServer");
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"OnExecuteRefreshTerminalsCommand ex:{ex}");
                }
                finally
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = false;
                    });
                }
            });
        }

        /// <summary>
        /// 搜索终端列表
        /// </summary>
        /// <param name="showHint"></param>
        protected async void OnSearchTerminals(bool showHint = true)
        {
            try
            {
                // Drops a search while another search, refresh or list update holds IsBusy.
                // Because the method is async void, every exception is caught and logged here.
                if (IsBusy)
                {
                    return;
                }

                IsBusy = true;
                IsTerminalRefreshing = true;
                if (!await RefreshTerminalsAsync(true))
                {
                    FinishUpdateTerminals();
                    if (showHint)
                    {
                        _uiManager.ShowHintMessage("CanNotGetUSListFromServer");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnSearchTerminals ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected async Task<bool> RefreshTerminalsAsync(bool forceRefresh)
        {
            try
            {
                // Restarts paging at page 1 and raises TerminalsRefreshed with true. The search
                // bar is disabled until the finally block re-enables it, even after an exception.
                PageIndex = 1;
                TerminalsRefreshed?.Invoke(this, true);
                SearchViewModel.IsEnabled = false;
                // A null or empty search text becomes an empty string, so the manager never
                // receives null.
                var text = string.Empty;
                if (!string.IsNullOrEmpty(SearchViewModel.SearchBarText))
                {
                    text = SearchViewModel.SearchBarText;
                }
                return await LiveUsManager.RefreshTerminalsAsync(text, forceRefresh);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"RefreshTerminals ex:{ex}");
            }
            finally
            {
                SearchViewModel.IsEnabled = true;
            }
            // Reached only after a caught exception, so callers treat any exception as a failed
            // refresh.
            return false;
        }
        #endregion Method

        #region Event Method
        /// <summary>
        /// Raised with true at the start of every RefreshTerminalsAsync; the shown code raises no
        /// other value.
        /// </summary>
        public event EventHandler<bool> TerminalsRefreshed;
        #endregion Event Method

        /// <summary>
        /// Removes all five subscriptions made in the constructor, then clears the list on the main
        /// dispatcher.
        /// </summary>
        protected override void DoDispose()
        {
            _clientManager.AccountRelogining -= OnAccountRelogining;
            _clientManager.AccountRelogin -= OnAccountRelogin;
            LiveUsManager.TerminalsChanged -= OnTerminalsChanged;
            LiveUsManager.TerminalsAdd -= OnTerminalsAdd;
            LiveUsManager.TerminalsRemove -= OnTerminalsRemove;
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                Terminals.Clear();
            });
        }
    }
}
