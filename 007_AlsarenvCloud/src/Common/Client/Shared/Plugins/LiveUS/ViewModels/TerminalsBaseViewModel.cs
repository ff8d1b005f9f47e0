/*
 * Base for pages that list terminals as TerminalViewModel items, with paging of 30 per page, a
 * search bar, a refresh command and a show-more command. Refresh and search both reset paging and
 * call the LiveUS manager's RefreshTerminalsAsync; in regular builds the list is then filled by
 * the manager's TerminalsChanged, TerminalsAdd and TerminalsRemove events, while in cart-system
 * builds RefreshTerminalsAsync itself shows just the terminal named by the vBox control manager.
 * IsTerminalRefreshing is raised when a refresh starts and cleared through FinishUpdateTerminals,
 * and it decides whether a change event clears the list first. Collection and IsBusy updates made
 * from background work go through the platform's main dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels
{
    public abstract class TerminalsBaseViewModel : BasePageViewModel, ISearchViewModel
    {
        /// <summary>
        /// Raised with true at the start of each refresh, before the server call.
        /// </summary>
        public event EventHandler<bool> TerminalsRefreshed;
        /// <summary>
        /// One-based page of the manager's terminal list most recently loaded.
        /// </summary>
        protected int PageIndex = 1;
        protected int PageSize = 30;
        protected readonly ILiveUSManager LiveUsManager;
        readonly IvCloudClientManager _clientManager;
        readonly IUIManager _uiManager;
        protected readonly IPlatformManager PlatformManager;
        protected readonly IClientConfigurationManager ClientConfigurationManager;
        protected TerminalsBaseViewModel()
        {
            ClientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            Terminals = new ObservableCollection<TerminalViewModel>(); 
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            LiveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _clientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _clientManager.AccountRelogining += OnAccountRelogining;
            _clientManager.AccountRelogin += OnAccountRelogin;
            // Refresh is guarded by CanRefresh; show-more has no guard of its own and checks state
            // inside OnShowMore.
            RefreshTerminalsCommand = new ButtonCommand(OnExecuteRefreshTerminalsCommand, string.Empty,CanRefresh);
            SearchViewModel = new PrimarySearchBarViewModel(() => OnSearchTerminals(true));
            ShowMoreCommand = new ButtonCommand(OnShowMore, string.Empty, null);
            // Cart-system builds skip these events, and DoDispose makes the same check so that
            // only handlers that were added are removed.
            if (!ClientConfigurationManager.IsCartSystemVersion)
            {
                LiveUsManager.TerminalsChanged += OnTerminalsChanged;
                LiveUsManager.TerminalsAdd += OnTerminalsAdd;
                LiveUsManager.TerminalsRemove += OnTerminalsRemove;
            }
        }

        private bool CanRefresh(object arg)
        {
            // PC may start a refresh at any time; other platforms wait until the current refresh
            // finishes.
            if (PlatformManager.OSType == OSType.PC)
            {
                return true;
            }
            else
            {
                return !IsTerminalRefreshing;
            }
        }

        private void OnShowMore(object obj)
        {
            // Paging is ignored during a refresh, while busy, or before any terminal is listed.
            if (IsTerminalRefreshing || IsBusy || Terminals.Count==0)
            {
                return;
            }
            Task.Run(() =>
            {
                // PageIndex takes the page number the manager returns rather than simply
                // PageIndex+1.
                PageIndex=LiveUsManager.ShowMoreTerminals(PageIndex+1, PageSize);
            });
        }

        public ObservableCollection<TerminalViewModel> Terminals { get; protected set; }

        public ButtonCommand RefreshTerminalsCommand { get; }
        public ButtonCommand ShowMoreCommand { get; }
        public PrimarySearchBarViewModel SearchViewModel { get; }

        protected virtual void OnTerminalsChanged(object sender, int pageIndex)
        {
            // Captured before any work, because FinishUpdateTerminals in the finally block clears
            // the field.
            var isRefreshing = IsTerminalRefreshing;
            PlatformManager.MainDispatcher(() =>
            {
                try
                {
                    this.IsBusy = true;
                    // A refresh reply replaces the list and restarts paging at page 1; other pages
                    // are appended.
                    if (isRefreshing)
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
                // Live-capable online terminals come first, then newest by CreateTime, then one
                // page is cut, for example pageIndex 3 skips 60 and takes 30.
                var usedTerminals = LiveUsManager.Terminals.OrderByDescending(f=> f.IsOnline && (f.TerminalLiveEnabled || f.CameraLiveEnabled)).ThenByDescending(m => m.CreateTime).Skip((pageIndex-1) * PageSize).Take(PageSize).ToList();
                // Ids are read from Terminals off the main thread before the queued clear may have
                // run. Outside a refresh, entries already shown are skipped, so one terminal is
                // never added twice.
                var terminalIds = Terminals.Select(c => c.Id).ToList();
                var newUsedTerminals = usedTerminals.Where(c => isRefreshing || !terminalIds.Contains(c.Id)).ToList();
                foreach (var terminal in newUsedTerminals)
                {
                    PlatformManager.MainDispatcher(() =>
                    {
                        try
                        {
                            this.Terminals.Add(new TerminalViewModel(terminal, false));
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
                // Runs even if the query throws, so a failed update still ends the refresh and
                // clears IsBusy.
                FinishUpdateTerminals();
                PlatformManager.MainDispatcher(() =>
                {
                    this.IsBusy = false;
                });
            }
                
        }
        public void OnTerminalsAdd(object sender,TerminalInfo terminalInfo)
        {
            try
            {
                PlatformManager.MainDispatcher(() =>
                {
                    try
                    {
                        // The new item goes right after the online items, for example index 4 when
                        // four listed terminals are online, whatever its own status; the count is
                        // taken on the main thread.
                        Terminals.Insert(Terminals.Count(t=> t.IsTerminalOnline),new TerminalViewModel(terminalInfo, false));
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Terminals.Insert ex:{ex}");
                    }
                });
            }
            finally
            {
                // An add also ends any refresh in progress and clears IsBusy.
                FinishUpdateTerminals();
                PlatformManager.MainDispatcher(() =>
                {
                    this.IsBusy = false;
                });
            }
            
            
        }

        public void OnTerminalsRemove(object sender, TerminalInfo terminalInfo)
        {
            try
            {
                // Looked up by id on the calling thread; an id not in the list removes nothing but
                // still ends the refresh.
                var removeTerminal = Terminals.FirstOrDefault(t => t.Id== terminalInfo.Id);
                if (removeTerminal != null)
                {
                    PlatformManager.MainDispatcher(() =>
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
                PlatformManager.MainDispatcher(() =>
                {
                    this.IsBusy = false;
                });
            }
        }

        /// <summary>
        /// Virtual so derived pages can extend the end of an update; the base only clears the
        /// refresh flag.
        /// </summary>
        protected virtual void FinishUpdateTerminals()
        {
            IsTerminalRefreshing = false;
        }




        private void OnAccountRelogin(object sender, EventArgs e)
        {
            // Re-searches only when the current main page is a terminal list, and passes false so
            // no failure hint is shown.
            if (_uiManager.CurrentMainContentPage?.ViewModel is TerminalsBaseViewModel)
            {
                this.OnSearchTerminals(false);
            }
        }

        private void OnAccountRelogining(object sender, EventArgs e)
        {
            // Marks every listed terminal offline, so PlayVideo does nothing until the list is
            // reloaded after relogin.
            foreach (var terminal in Terminals)
            {
                terminal.IsTerminalOnline = false;
            }

        }

        protected void OnExecuteRefreshTerminalsCommand(object obj)
        {
            // Set before the task starts, so CanRefresh and OnShowMore block at once. It is
            // cleared by FinishUpdateTerminals when the manager reports changes, or when the
            // refresh fails or runs in a cart-system build.
            IsTerminalRefreshing = true;
            // Runs in the background, so IsBusy changes are sent to the main dispatcher.
            Task.Run(async () =>
            {
                try
                {
                    PlatformManager.MainDispatcher(() =>
                    {
                        IsBusy = true;
                    });
                    var success = await RefreshTerminalsAsync(true);
                    // Cart builds get no TerminalsChanged event to finish the refresh, so it is
                    // ended here, as it is after a failure.
                    if (!success || ClientConfigurationManager.IsCartSystemVersion)
                    {
                        FinishUpdateTerminals();
                    }
                    if (!success)
                    {
                        _uiManager.ShowHintMessage("CanNotGetUSListFromServer");
                    }
                }
                catch (Exception ex)
                {
                    FinishUpdateTerminals();
                    Logger.WriteLineError($"OnExecuteRefreshTerminalsCommand ex:{ex}");
                }
                finally
                {
                    PlatformManager.MainDispatcher(() =>
                    {
                        IsBusy = false;
                    });
                }

            });
        }

        /// <summary>
        /// Plain field shared between the UI thread and background tasks started by refresh and
        /// show-more.
        /// </summary>
        protected bool IsTerminalRefreshing;


        protected async void OnSearchTerminals(bool showHint=true)
        {
            try
            {
                // A search while busy is dropped, not queued.
                if (IsBusy)
                {
                    return;
                }
                IsBusy = true;
                IsTerminalRefreshing = true;
                // Reports failure through the return value; only an exception reaches the catch,
                // which logs without ending the refresh.
                var success = await RefreshTerminalsAsync(true);
                if (!success || ClientConfigurationManager.IsCartSystemVersion)
                {
                    FinishUpdateTerminals();
                }
                if (!success)
                {
                    if (showHint)
                    {
                        _uiManager.ShowHintMessage("CanNotGetUSListFromServer");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnSearchTerminals ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Re-enables the search bar in finally on every path, and returns false if an exception is
        /// logged.
        /// </summary>
        protected async Task<bool> RefreshTerminalsAsync(bool forceRefresh)
        {
            try
            {
                // Resets paging before the request so later pages count from the refreshed list.
                PageIndex = 1;
                TerminalsRefreshed?.Invoke(this, true);
                SearchViewModel.IsEnabled = false;
                string serachWord = string.Empty;
                // An empty or null search text sends an empty search word.
                if (!string.IsNullOrEmpty(SearchViewModel.SearchBarText))
                {
                    serachWord=SearchViewModel.SearchBarText;
                }
                var success=await LiveUsManager.RefreshTerminalsAsync(serachWord, forceRefresh);
                if (success)
                {
                    if (ClientConfigurationManager.IsCartSystemVersion)
                    {
                        var vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                        if(!String.IsNullOrEmpty(vBoxControlManager.TerminalName))
                        {
                            // The cart terminal is matched by Name ignoring case; with no
                            // configured name or no match the list is left as it was.
                            var terminalInfo = LiveUsManager.Terminals.FirstOrDefault(t => vBoxControlManager.TerminalName.Equals(t.Name, StringComparison.OrdinalIgnoreCase));
                            if(terminalInfo!=null)
                            {
                                PlatformManager.MainDispatcher(() =>
                                {
                                    // The list is replaced by that single terminal.
                                    Terminals.Clear();
                                    Terminals.Add(new TerminalViewModel(terminalInfo, false));
                                });
                            }
                        }
                    }
                }
                return success;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RefreshTerminals ex:{e}");
            }
            finally
            {
                SearchViewModel.IsEnabled = true;
            }
            return false;
        }

        

        protected override void DoDispose()
        {
            _clientManager.AccountRelogining -= OnAccountRelogining;
            _clientManager.AccountRelogin -= OnAccountRelogin;
            if (!ClientConfigurationManager.IsCartSystemVersion)
            {
                LiveUsManager.TerminalsChanged -= OnTerminalsChanged;
                LiveUsManager.TerminalsAdd -= OnTerminalsAdd;
                LiveUsManager.TerminalsRemove -= OnTerminalsRemove;
            }
            // The clear is sent to the main dispatcher, as the collection is bound to the UI.
            PlatformManager.MainDispatcher(() => Terminals.Clear());
            
        }
    }
}
