/*
 * Loads a remote terminal's system settings into editable list pages, then sends edited values,
 * DICOM storage tests, license and trial requests, and exit requests back to the terminal. Every
 * request goes through one shared ExecuteSystemSettingTask. The first request creates it and later
 * requests re-arm it with Update. Its StateChanged callback does the follow-up work: rebuilding
 * ListPages from fetched settings, showing hint messages, writing license or trial results into
 * their items, or closing the page. Outgoing arguments are SystemSettingInfo graphs serialized to
 * XML. IsBusy is raised before each request and cleared when the task leaves Progressing or the
 * terminal disconnects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class AfterSaleSystemSettingPageViewModel : ModalPageViewModel, IAfterSaleSystemSettingPageViewModel
    {
        /// <summary>
        /// Source of the CommandExectued and TerminalDisconnect events; both handlers are
        /// subscribed in the constructor and removed again in DoDispose.
        /// </summary>
        private readonly IRemoteManagementManager _remoteManagementManager;

        private readonly TerminalDetail _terminalDetail;

        private readonly IUIManager _uiManager;

        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Created lazily by the first ExecuteCommand and reused for every later action, so there
        /// is only ever one StateChanged subscription; DoDispose sets it back to null.
        /// </summary>
        private ExecuteSystemSettingTask _executeSystemSettingTask;

        /// <summary>
        /// Cleared only by OnTerminalDisconnected and never set back to true, so once the terminal
        /// drops, CanExecute refuses every gated action for the life of this page.
        /// </summary>
        private bool _isConnected;

        private SystemSettingListPageViewModel _selectedListPage;

        /// <summary>
        /// Captured once by SetApplyLicenseItemViewModel; OnTaskStateChanged writes the
        /// ApplyLicense result into it.
        /// </summary>
        private ApplyLicenseItemViewModel _applyLicenseItemViewModel;

        /// <summary>
        /// Captured once from the features group; receives the StartTrialAllOption result text.
        /// </summary>
        private SystemSettingExtendCommandParameterViewModel _startTrialAllOptionViewModel;

        /// <summary>
        /// Raised after a license or trial result is written, so the view can bring that result
        /// into sight.
        /// </summary>
        public event EventHandler ScrollToEnd;

        private ButtonCommand SaveCommand { get; set; }

        private ButtonCommand SaveAndExitCommand { get; set; }

        private ButtonCommand RefreshCommand { get; set; }

        /// <summary>
        /// Set by the Save and Exit button and cleared after the task's next non-progressing state
        /// or a failed validation; Exit reads it to decide whether an Exit command is still needed.
        /// </summary>
        public bool IsSaveAndExit { get; private set; }

        public IEnumerable<ButtonCommand> Commands { get; private set; }

        public ObservableCollection<SystemSettingListPageViewModel> ListPages { get; private set; }

        public SystemSettingListPageViewModel SelectedListPage
        {
            get
            {
                return _selectedListPage;
            }
            set
            {
                if (_selectedListPage != value)
                {
                    _selectedListPage = value;
                    // A page that becomes selected without a group gets its first group, so the
                    // view has content to show; a null page or a page with no groups leaves
                    // SelectedGroup null.
                    if (_selectedListPage != null && _selectedListPage.SelectedGroup == null)
                    {
                        _selectedListPage.SelectedGroup = _selectedListPage.Groups.FirstOrDefault();
                    }

                    this.OnPropertyChanged(() => this.SelectedListPage);
                }
            }
        }

        /// <summary>
        /// Resolves the managers, subscribes to terminal events, builds the button commands and
        /// then starts loading through Initialize; Initialize is async void, so construction
        /// returns before the settings arrive.
        /// </summary>
        public AfterSaleSystemSettingPageViewModel(TerminalDetail terminalDetail)
        {
            ListPages = new ObservableCollection<SystemSettingListPageViewModel>();

            _isConnected = true;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            _remoteManagementManager.CommandExectued += OnCommandExectued;

            _terminalDetail = terminalDetail;
            _remoteManagementManager.TerminalDisconnect += OnTerminalDisconnected;

            CloseCommand.Description = "Cancel";

            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
            SaveCommand = new ButtonCommand(OnSave, "Save");
            SaveAndExitCommand = new ButtonCommand(OnSaveAndExit, "SaveAndExit");

            // The base CloseCommand, relabelled Cancel above, is exposed alongside the three
            // commands created here.
            Commands = new List<ButtonCommand>() { RefreshCommand, SaveCommand, SaveAndExitCommand, CloseCommand };

            Initialize();
        }

        /// <summary>
        /// Handles commands raised by setting items through the remote management manager by
        /// matching the enum name string; only TestDicomServer and StartTrialAllOption are acted
        /// on. The DICOM test sends nothing unless the storage SCP group exists and validates; it
        /// then sends just that group's three SCP parameters.
        /// </summary>
        private async void OnCommandExectued(object sender, CommandExectuedArgs e)
        {
            if (!CanExecute())
            {
                return;
            }

            if (e.Command == RemoteControlSettingType.TestDicomServer.ToString())
            {
                var settingViewModel = GetSpcSettingGroupViewModel();
                if (settingViewModel == null || !settingViewModel.IsValid())
                {
                    return;
                }

                IsBusy = true;
                var content = GetDicomStoreageModifiedInfo();
                await ExecuteCommand(RemoteControlSettingType.TestDicomServer, content);
            }

            if (e.Command == RemoteControlSettingType.StartTrialAllOption.ToString())
            {
                IsBusy = true;
                // The trial request forwards the item's own argument string unchanged.
                await ExecuteCommand(RemoteControlSettingType.StartTrialAllOption, e.Args);
            }
        }

        /// <summary>
        /// Raised by the captured license item with the license text, which becomes the
        /// ApplyLicense argument as is.
        /// </summary>
        private async void OnLicenseApplied(object sender, string e)
        {
            if (!CanExecute())
            {
                return;
            }

            this.IsBusy = true;
            await ExecuteCommand(RemoteControlSettingType.ApplyLicense, e);
        }

        /// <summary>
        /// Cancels only a task that is currently Progressing; finished or never-created tasks are
        /// left alone.
        /// </summary>
        public async Task CancelCurrentTask()
        {
            if (CanExecute())
            {
                if (_executeSystemSettingTask != null && _executeSystemSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)
                {
                    await _executeSystemSettingTask.Cancel();
                }
            }
        }

        public async Task Exit()
        {
            try
            {
                // Exit is skipped only when Save and Exit was issued and its task is no longer
                // progressing; in every other connected case the terminal is told to exit. Dispose
                // runs whether or not the command is sent.
                if (CanExecute() && _isConnected && (!this.IsSaveAndExit || (this.IsSaveAndExit && this._executeSystemSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)))
                {
                    await ExecuteCommand(RemoteControlSettingType.Exit, string.Empty);
                }

                Dispose();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Close AfterSaleSystemSettingPage error: {e}");
            }
        }

        /// <summary>
        /// Asks for confirmation, then re-sends Get through Initialize; the reply is merged into
        /// the existing pages by UpdateSystemSetting rather than replacing them.
        /// </summary>
        private void OnRefresh(object obj)
        {
            if (CanExecute())
            {
                var res = _uiManager.ShowMessageBox("Warning", "RefreshProbeApplicationHintMsg", MessageBoxButtonEnum.YesNo);
                if (res == MessageBoxResult.Yes)
                {
                    Initialize();
                }
            }
        }

        private async void OnSave(object obj)
        {
            // The flag is set before Save so Exit and OnTaskStateChanged see the mode of the
            // request in flight.
            this.IsSaveAndExit = false;
            await Save(RemoteControlSettingType.Update);
        }

        private async void OnSaveAndExit(object obj)
        {
            this.IsSaveAndExit = true;
            await Save(RemoteControlSettingType.UpdateAndExit);
        }

        /// <summary>
        /// Sends only when every page validates; on any invalid page nothing is sent and the
        /// save-and-exit flag is reset, so a later Exit sends its own command.
        /// </summary>
        private async Task Save(RemoteControlSettingType actionType)
        {
            try
            {
                if (CanExecute())
                {
                    if (ListPages.All(p => p.IsValid()))
                    {
                        IsBusy = true;
                        string content = this.GetModifiedSystemSettingInfo();

                        await ExecuteCommand(actionType, content);
                    }
                    else
                    {
                        this.IsSaveAndExit = false;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Save system setting error:{e}");
            }
        }

        private string GetModifiedSystemSettingInfo()
        {
            // The as-cast turns any non-ListPageSettingInfo result into null, which is dropped
            // along with pages that report no modified groups. Example: three pages with edits in
            // one group of the second give a single ListPages entry. With no edits the list is
            // empty but is still serialized and sent.
            var modifiedOptions = ListPages.Select(p => p.GetModifiedSettingInfo() as ListPageSettingInfo)
                .Where(m => m != null && m.Groups.Any()).ToList();

            var settingInfo = new SystemSettingInfo();
            settingInfo.ListPages = modifiedOptions;
            // The current page and group keys travel with the changes, taken from the UI selection
            // at save time.
            settingInfo.SelectedListPageKey = SelectedListPage?.Key;
            settingInfo.SelectedGroupKey = SelectedListPage?.SelectedGroup?.Key;

            return SerializeSystemSettingInfo(settingInfo);
        }

        /// <summary>
        /// Walks DICOM page, then Storage group, then the nested group item keyed
        /// StorageSCPSetting; a missing level at any step yields null.
        /// </summary>
        private SystemSettingGroupViewModel GetSpcSettingGroupViewModel()
        {
            var dICOMSettingPage = ListPages.FirstOrDefault(f => f.Key == "DICOM");
            if (dICOMSettingPage == null)
            {
                return null;
            }

            var storageGroup = dICOMSettingPage.Groups.FirstOrDefault(g => g.Key == "Storage");
            if (storageGroup == null)
            {
                return null;
            }
            return storageGroup.Items.OfType<SystemSettingGroupViewModel>().FirstOrDefault(i => i.Key == RemoteMaintenanceSystemSettingParameterConstants.StorageSCPSetting);
        }

        private string GetDicomStoreageModifiedInfo()
        {
            try
            {
                var setting = GetSpcSettingGroupViewModel();
                if (setting != null)
                {
                    // Only these three string parameters are sent for the connection test; other
                    // items in the SCP group are ignored.
                    var parameterNames = new List<string> {
                        "DICOMStorageSCPTitle",
                        "DICOMStorageSCPAddress",
                        "DICOMStorageSCPPort"
                    };

                    var datas = setting.Items.OfType<SystemSettingStringParameterViewModel>()
                        .Where(f => parameterNames.Contains(f.Key));
                    // Deferred projection; it is enumerated when the List constructor below copies
                    // it.
                    var nameItems = datas.Select(p => new StringParameterInfo()
                    {
                        Key = p.Key,
                        Value = p.Value,
                    });

                    // Rebuilds the page, group and nested-group nesting of the on-screen tree,
                    // reduced to the SCP parameters. This yields DICOM → Storage → SCP group →
                    // three StringParameterInfo items.
                    var groupSettingInfo = new GroupSettingInfo()
                    {
                        Key = setting.Key,
                        Items = new List<NameItemSettingInfo>(nameItems),
                    };

                    var storageGroup = new GroupSettingInfo()
                    {
                        Key = "Storage",
                        Items = new List<NameItemSettingInfo>()
                        {
                            groupSettingInfo,
                        },
                    };

                    var selectedGroup = new ListPageSettingInfo()
                    {
                        Key = "DICOM",
                        Groups = new List<GroupSettingInfo>()
                        {
                             storageGroup,
                        },
                    };

                    var listPages = new List<ListPageSettingInfo>()
                    {
                        selectedGroup,
                    };

                    var systemSettingInfo = new SystemSettingInfo()
                    {
                        ListPages = listPages,
                    };

                    systemSettingInfo.ListPages = listPages;
                    systemSettingInfo.SelectedListPageKey = SelectedListPage?.Key;
                    systemSettingInfo.SelectedGroupKey = SelectedListPage?.SelectedGroup?.Key;

                    return SerializeSystemSettingInfo(systemSettingInfo);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetDicomStoreageModifiedInfo error: {e}");
            }

            // Reached when the SCP group is missing or building failed; callers receive an empty
            // argument string.
            return string.Empty;
        }

        private string SerializeSystemSettingInfo(SystemSettingInfo systemSettingInfo)
        {
            string xml = string.Empty;

            using (var memoryStream = new MemoryStream())
            {
                // The serializer is built from the runtime type, so a derived SystemSettingInfo
                // would be written with its own members.
                XmlSerializer xmlSerializer = new XmlSerializer(systemSettingInfo.GetType());
                xmlSerializer.Serialize(memoryStream, systemSettingInfo);
                // The stream must be rewound after writing, otherwise the reader starts at the end
                // and returns an empty string.
                memoryStream.Position = 0;

                var streamReader = new StreamReader(memoryStream);
                xml = streamReader.ReadToEnd();
                streamReader.Dispose();
            }

            return xml;
        }

        /// <summary>
        /// Marks the terminal as gone and informs the user. IsBusy is reset through the main
        /// dispatcher so a pending spinner clears even though no task result will arrive.
        /// </summary>
        private void OnTerminalDisconnected(object sender, DisconnectArgs e)
        {
            this._isConnected = false;
            _uiManager.ShowHintMessage(DetailType.AbnormalDisconnect.ToString());

            _platformManager.MainDispatcher.Invoke(() =>
            {
                this.IsBusy = false;
            });
        }

        /// <summary>
        /// Sends a Get request; IsBusy stays true until OnTaskStateChanged or a disconnect clears
        /// it.
        /// </summary>
        private async void Initialize()
        {
            this.IsBusy = true;

            await ExecuteCommand(RemoteControlSettingType.Get, string.Empty);
        }

        private async Task ExecuteCommand(RemoteControlSettingType actionType, string args)
        {
            try
            {
                if (this._executeSystemSettingTask == null)
                {
                    this._executeSystemSettingTask = new ExecuteSystemSettingTask(this._terminalDetail, actionType, args);
                    this._executeSystemSettingTask.StateChanged += OnTaskStateChanged;
                }
                else
                {
                    // Re-arms the shared task with the new action and argument instead of creating
                    // another, so result handling always reads this one instance.
                    this._executeSystemSettingTask.Update(actionType, args);
                }

                await this._executeSystemSettingTask.Excute();
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so callers never see an exception from here.
                Logger.WriteLineError($"Execute ExecuteSystemSettingTask error: {e}");
            }
        }

        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Intermediate progress notifications are ignored; only a finished state is
                // handled below.
                if (this._executeSystemSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)
                {
                    return;
                }

                if (_executeSystemSettingTask.TaskStatus.TaskType == TaskType.ApplyLicense)
                {
                    // The outcome is shown as the DetailType name inside the license item rather
                    // than as a hint message.
                    this._applyLicenseItemViewModel.ApplyLicenseResult = this._executeSystemSettingTask.TaskStatus.DetailType.ToString();

                    this.RaiseScrollToEnd();
                }
                else if (_executeSystemSettingTask.TaskStatus.TaskType == TaskType.StartTrialAllOption)
                {
                    this._startTrialAllOptionViewModel.Result = this._executeSystemSettingTask.TaskStatus.DetailType.ToString();

                    this.RaiseScrollToEnd();
                }
                else
                {
                    // Every outcome except a successful Get or a successful Save and Exit is
                    // reported as a hint; those two are handled silently below.
                    if (this._executeSystemSettingTask.TaskStatus.DetailType != DetailType.GetSystemSettingSuccess
                        && this._executeSystemSettingTask.TaskStatus.DetailType != DetailType.UpdateAndExitSystemSettingSuccess)
                    {
                        this._uiManager.ShowHintMessage(this._executeSystemSettingTask.TaskStatus.DetailType.ToString());
                    }

                    // The page tree is reloaded only for task type UpdateSystemSetting finishing
                    // with None or GetSystemSettingSuccess.
                    if (_executeSystemSettingTask.TaskStatus.TaskType == TaskType.UpdateSystemSetting
                        && (this._executeSystemSettingTask.TaskStatus.DetailType == DetailType.None || this._executeSystemSettingTask.TaskStatus.DetailType == DetailType.GetSystemSettingSuccess))
                    {
                        UpdateSystemSetting();
                    }

                    if (this._executeSystemSettingTask.TaskStatus.DetailType == DetailType.UpdateAndExitSystemSettingSuccess)
                    {
                        // The close request is raised before Dispose, which unsubscribes from the
                        // task and clears the field.
                        this.OnClosedRequest();

                        Dispose();
                    }
                }

                this.IsBusy = false;
                this.IsSaveAndExit = false;
            }
            catch (Exception ex)
            {
                // On an error the busy state is still cleared, but IsSaveAndExit is left as it
                // was.
                this.IsBusy = false;
                Logger.WriteLineInfo($"Update system setting errro:{ex}");
            }
        }

        /// <summary>
        /// Merges fetched settings into ListPages by key. No info leaves the pages untouched, while
        /// an empty page list clears them. Otherwise pages whose keys are gone are removed,
        /// matching pages are updated in place, and new keys are appended. Example: showing A and
        /// B, a fetch of B and C removes A, updates B and adds C. Each change to the bound
        /// collection runs on the main dispatcher.
        /// </summary>
        private void UpdateSystemSetting()
        {
            try
            {
                var systemSettingInfo = this._executeSystemSettingTask.SystemSettingInfo;
                if (systemSettingInfo == null)
                {
                    return;
                }

                if (systemSettingInfo?.ListPages == null || !systemSettingInfo.ListPages.Any())
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        this.ListPages.Clear();
                    });
                    return;
                }

                // Command result pages are excluded from the tree.
                var listPages = systemSettingInfo.ListPages.Where(p => !(p is CommandResultPageSettingInfo));
                // ToList fixes the removal set before the collection is modified, which avoids
                // changing ListPages while enumerating it.
                var removedListPages = this.ListPages.Where(a => listPages.All(p => p.Key != a.Key)).ToList();
                foreach (var removedListPage in removedListPages)
                {
                    this._platformManager.MainDispatcher.Invoke(() =>
                    {
                        this.ListPages.Remove(removedListPage);
                    });
                }

                foreach (var listPage in listPages)
                {
                    var existedListPage = this.ListPages.FirstOrDefault(m => m.Key == listPage.Key);
                    if (existedListPage == null)
                    {
                        this._platformManager.MainDispatcher.Invoke(() =>
                        {
                            this.ListPages.Add(new SystemSettingListPageViewModel(listPage));
                        });
                    }
                    else
                    {
                        this._platformManager.MainDispatcher.Invoke(() =>
                        {
                            existedListPage.Update(listPage);
                        });
                    }
                }

                // Selects the first page only when nothing is selected, so a refresh keeps the
                // user's current page.
                if (this.SelectedListPage == null)
                {
                    this.SelectedListPage = ListPages.FirstOrDefault();
                }

                if (this.SelectedListPage != null && this.SelectedListPage.SelectedGroup == null)
                {
                    this.SelectedListPage.SelectedGroup = this.SelectedListPage.Groups.FirstOrDefault();
                }

                // Runs after the pages exist, since the license and trial items are found inside
                // them.
                this.SetApplyLicenseItemViewModel();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update system setting error in AfterSaleSystemSettingPageViewModel:{e}");
            }
        }

        /// <summary>
        /// Looks in the features page's available-features group for the trial command item and the
        /// license item. Each is captured only while its field is still null, so repeated refreshes
        /// never add a second LicenseApplied subscription.
        /// </summary>
        private void SetApplyLicenseItemViewModel()
        {
            var systemSettingPage = ListPages.FirstOrDefault(p => p.Key == RemoteMaintenanceSystemSettingParameterConstants.SysSettingFeatures);
            if (systemSettingPage != null)
            {
                var systemSettingGroup = systemSettingPage.Groups.FirstOrDefault(g => g.Key == "sysSettingFeaturesTabAvaFeatures");
                if (systemSettingGroup != null)
                {
                    if (this._startTrialAllOptionViewModel == null)
                    {
                        var startTrialAllOptionViewModel = systemSettingGroup.Items.FirstOrDefault(a => a.Key == "StartTrialAllOption") as SystemSettingExtendCommandParameterViewModel;
                        if (startTrialAllOptionViewModel != null)
                        {
                            this._startTrialAllOptionViewModel = startTrialAllOptionViewModel;
                        }
                    }

                    if (this._applyLicenseItemViewModel == null)
                    {
                        this._applyLicenseItemViewModel = systemSettingGroup.Items.FirstOrDefault(a => a is ApplyLicenseItemViewModel) as ApplyLicenseItemViewModel;
                        if (this._applyLicenseItemViewModel != null)
                        {
                            this._applyLicenseItemViewModel.LicenseApplied += OnLicenseApplied;
                        }
                    }
                }
            }
        }

        protected override void DoDispose()
        {
            base.DoDispose();

            // Every subscription made on the managers, the license item and the task is undone so
            // this page stops receiving events after disposal.
            this._remoteManagementManager.TerminalDisconnect -= OnTerminalDisconnected;
            this._remoteManagementManager.CommandExectued -= OnCommandExectued;

            if (this._applyLicenseItemViewModel != null)
            {
                this._applyLicenseItemViewModel.LicenseApplied -= OnLicenseApplied;
            }

            if (this._executeSystemSettingTask != null)
            {
                this._executeSystemSettingTask.StateChanged -= OnTaskStateChanged;
                this._executeSystemSettingTask = null;
            }
        }

        private bool CanExecute()
        {
            // The server check runs first and shows its own hint; a lost terminal connection is
            // refused silently here because its hint was shown when the disconnect arrived.
            return CheckServerStatus() && this._isConnected;
        }

        private bool CheckServerStatus()
        {
            var ManagementInteractionManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // Queries the client manager on each call instead of caching, so the check always
            // reflects the live server connection.
            if (!ManagementInteractionManager.IsConnected)
            {
                _uiManager.ShowHintMessage("ServerDisconnected");
                return false;
            }

            return true;
        }

        private void RaiseScrollToEnd()
        {
            ScrollToEnd?.Invoke(this, EventArgs.Empty);
        }
    }
}
