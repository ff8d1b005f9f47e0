/*
 * A modal page view model that downloads a remote terminal's system settings, shows them as list
 * pages, and sends edits and commands back to the terminal. Every remote action goes through one
 * ExecuteSystemSettingTask held in _executeSystemSettingTask: ExecuteCommand creates it on first
 * use and afterwards only changes its action and arguments, and OnTaskStateChanged reacts each
 * time its state moves past Starting. Refresh, Save, Save and Exit, license applying and item
 * commands set IsBusy and call ExecuteCommand, while the state handler clears IsBusy. Settings
 * travel as XML serialized from a SystemSettingInfo tree of list pages, groups and items. Handlers
 * attached in the constructor and in SetApplyLicenseItemViewModel are detached in DoDispose.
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
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class AfterSaleSystemSettingPageViewModel : ModalPageViewModel, IAfterSaleSystemSettingPageViewModel
    {
        private readonly IRemoteManagementManager _remoteManagementManager;
        private readonly TerminalDetail _terminalDetail;
        private readonly IUIManager _uiManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// The one task shared by every action. Its TaskStatus is what OnTaskStateChanged,
        /// CancelCurrentTask and Exit inspect, and DoDispose sets it to null.
        /// </summary>
        private ExecuteSystemSettingTask _executeSystemSettingTask;
        /// <summary>
        /// Starts true and is only ever set to false, in OnTerminalDisconnected. After a
        /// disconnect, CanExecute refuses every action for the rest of the page's life.
        /// </summary>
        private bool _isConnected;
        private SystemSettingListPageViewModel _selectedListPage;
        /// <summary>
        /// Looked up after a download in SetApplyLicenseItemViewModel; receives the result text of
        /// ApplyLicense tasks.
        /// </summary>
        private ApplyLicenseItemViewModel _applyLicenseItemViewModel;
        /// <summary>
        /// Raised after a license or trial result is written into its item, so a view can scroll to
        /// show that result.
        /// </summary>
        public event EventHandler ScrollToEnd;
        /// <summary>
        /// Looked up together with the license item; receives the result text of
        /// StartTrialAllOption tasks.
        /// </summary>
        private SystemSettingExtendCommandParameterViewModel _startTrialAllOptionViewModel;

        private ButtonCommand SaveCommand { get; set; }

        private ButtonCommand SaveAndExitCommand { get; set; }

        private ButtonCommand RefreshCommand { get; set; }

        /// <summary>
        /// True only while a Save and Exit is pending. It is reset when validation fails and after
        /// every finished task state, and Exit reads it to decide whether to send Exit.
        /// </summary>
        public bool IsSaveAndExit { get; private set; }

        /// <summary>
        /// The list order sets the button order: Refresh, Save, SaveAndExit, Cancel.
        /// </summary>
        public IEnumerable<ButtonCommand> Commands { get; private set; }

        public ObservableCollection<SystemSettingListPageViewModel> ListPages { get; private set; }

        public SystemSettingListPageViewModel SelectedListPage
        {
            get => _selectedListPage;
            set
            {
                if (_selectedListPage != value)
                {
                    _selectedListPage = value;
                    // Choosing a page that has no selected group selects its first group. The
                    // group stays null only when the page has no groups.
                    if (_selectedListPage != null && _selectedListPage.SelectedGroup == null)
                    {
                        _selectedListPage.SelectedGroup = _selectedListPage.Groups.FirstOrDefault();
                    }

                    OnPropertyChanged(() => SelectedListPage);
                }
            }
        }

        public AfterSaleSystemSettingPageViewModel(TerminalDetail terminalDetail)
        {
            ListPages = new ObservableCollection<SystemSettingListPageViewModel>();
            _isConnected = true;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            // Both manager handlers are removed in DoDispose. Until then, the manager holds
            // delegates that reference this page.
            _remoteManagementManager.CommandExectued += OnCommandExectued;
            _terminalDetail = terminalDetail;
            _remoteManagementManager.TerminalDisconnect += OnTerminalDisconnected;
            CloseCommand.Description = "Cancel";
            RefreshCommand = new ButtonCommand(OnRefresh,"Refresh");
            SaveCommand = new ButtonCommand(OnSave, "Save");
            SaveAndExitCommand = new ButtonCommand(OnSaveAndExit, "SaveAndExit");
            Commands = new List<ButtonCommand>() { RefreshCommand, SaveCommand, SaveAndExitCommand, CloseCommand };
            // Sends a Get right away, so the page opens busy and fills its pages once the download
            // state arrives.
            Initialize();
        }

        /// <summary>
        /// Only two command names are acted on; any other command is ignored. TestDicomServer sends
        /// just the storage SCP settings, and StartTrialAllOption passes e.Args through unchanged.
        /// </summary>
        private async void OnCommandExectued(object sender, CommandExectuedArgs e)
        {
            if (!CanExecute())
            {
                return;
            }

            if (e.Command == RemoteControlSettingType.TestDicomServer.ToString())
            {
                var groupViewModel = GetSpcSettingGroupViewModel();
                // A missing or invalid storage SCP group means nothing is sent, and IsBusy is left
                // as it was.
                if (groupViewModel == null || !groupViewModel.IsValid())
                {
                    return;
                }

                IsBusy = true;
                var info = GetDicomStoreageModifiedInfo();
                await ExecuteCommand(RemoteControlSettingType.TestDicomServer, info);
            }

            if (e.Command == RemoteControlSettingType.StartTrialAllOption.ToString())
            {
                IsBusy = true;
                await ExecuteCommand(RemoteControlSettingType.StartTrialAllOption, e.Args);
            }
        }

        /// <summary>
        /// Raised by the apply license item. The string it carries becomes the argument of the
        /// ApplyLicense command.
        /// </summary>
        private async void OnLicenseApplied(object sender, string e)
        {
            if (!CanExecute())
            {
                return;
            }

            IsBusy = true;
            await ExecuteCommand(RemoteControlSettingType.ApplyLicense, e);
        }

        /// <summary>
        /// Cancels only while the task is still Starting. A task that has finished, or was never
        /// created, is left alone.
        /// </summary>
        public async Task CancelCurrentTask()
        {
            if (CanExecute() && _executeSystemSettingTask != null && _executeSystemSettingTask.TaskStatus.TaskStatus == TaskStatus.Starting)
            {
                await _executeSystemSettingTask.Cancel();
            }
        }

        public async Task Exit()
        {
            try
            {
                if (CanExecute() && _isConnected)
                {
                    // Exit is sent when no Save and Exit is pending, or when one is pending but
                    // its task is still Starting. When a Save and Exit has already finished, the
                    // terminal was told to exit by UpdateAndExit.
                    if (!IsSaveAndExit || (IsSaveAndExit && _executeSystemSettingTask.TaskStatus.TaskStatus == TaskStatus.Starting))
                    {
                        await ExecuteCommand(RemoteControlSettingType.Exit, string.Empty);
                    }
                }

                // Runs whether or not Exit was sent, for example after a disconnect. If something
                // throws before this line, the error is only logged and the page is not disposed.
                this.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Close AfterSaleSystemSettingPage error: {ex}");
            }
        }

        /// <summary>
        /// Reloading needs confirmation because Initialize replaces the shown settings with the
        /// terminal's current ones. Answering No keeps the current pages.
        /// </summary>
        private void OnRefresh(object obj)
        {
            if (CanExecute())
            {
                var result = _uiManager.ShowMessageBox("Warning", "RefreshProbeApplicationHintMsg", MessageBoxButtonEnum.YesNo);

                if (result == MessageBoxResult.Yes)
                {
                    Initialize();
                }
            }
        }

        private async void OnSave(object obj)
        {
            IsSaveAndExit = false;
            await Save(RemoteControlSettingType.Update);
        }

        private async void OnSaveAndExit(object obj)
        {
            IsSaveAndExit = true;
            await Save(RemoteControlSettingType.UpdateAndExit);
        }

        /// <summary>
        /// Shared by Save and Save and Exit; only the action type differs.
        /// </summary>
        private async Task Save(RemoteControlSettingType actionType)
        {
            try
            {
                if (!CanExecute())
                {
                    return;
                }

                // A single invalid page blocks the whole save. Resetting IsSaveAndExit lets a
                // later Exit send its own Exit command.
                if (ListPages.Any(p => !p.IsValid()))
                {
                    IsSaveAndExit = false;
                    return;
                }
                
                // IsBusy is cleared by OnTaskStateChanged when the task reports a result, not
                // here.
                IsBusy = true;
                var info = GetModifiedSystemSettingInfo();
                await ExecuteCommand(actionType, info);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Save system setting error:{ex}");
            }
        }

        private string GetModifiedSystemSettingInfo()
        {
            // Pages whose modified info is null, is not a ListPageSettingInfo, or has no groups
            // are left out of the payload.
            var listPageSettingInfoSet = ListPages.Select(p => p.GetModifiedSettingInfo() as ListPageSettingInfo).Where(m => m != null && m.Groups.Any()).ToList();
            var systemSettingInfo = new SystemSettingInfo();
            systemSettingInfo.ListPages = listPageSettingInfoSet;
            // The selected page and group keys go along with the changes; both are null when
            // nothing is selected.
            systemSettingInfo.SelectedListPageKey = SelectedListPage?.Key;
            systemSettingInfo.SelectedGroupKey = SelectedListPage?.SelectedGroup?.Key;
            return SerializeSystemSettingInfo(systemSettingInfo);
        }

        /// <summary>
        /// Walks from the DICOM page to its Storage group, then to the nested StorageSCPSetting
        /// group stored among that group's items. Returns null if any level is missing.
        /// </summary>
        private SystemSettingGroupViewModel GetSpcSettingGroupViewModel()
        {
            var listPage = ListPages.FirstOrDefault(f => f.Key == "DICOM");
            if (listPage == null)
            {
                return null;
            }

            var dcmStorageSetting = listPage.Groups.FirstOrDefault(g => g.Key == "Storage");
            if (dcmStorageSetting == null)
            {
                return null;
            }

            return dcmStorageSetting.Items.OfType<SystemSettingGroupViewModel>().FirstOrDefault(i => i.Key == RemoteMaintenanceSystemSettingParameterConstants.StorageSCPSetting);
        }

        /// <summary>
        /// Builds a SystemSettingInfo shaped like a full save, DICOM to Storage to the SCP group,
        /// holding only the SCP title, address and port. If an exception occurs or the group is not
        /// found, it returns an empty string.
        /// </summary>
        private string GetDicomStoreageModifiedInfo()
        {
            try
            {
                var groupViewModel = GetSpcSettingGroupViewModel();
                if (groupViewModel != null)
                {
                    var keyNames = new List<string>() { "DICOMStorageSCPTitle", "DICOMStorageSCPAddress", "DICOMStorageSCPPort" };
                    // Only string-parameter items whose key is one of the three names are copied;
                    // other item types and keys are dropped.
                    var storageGroupSettingInfoList = groupViewModel.Items.OfType<SystemSettingStringParameterViewModel>().Where(f => keyNames.Contains(f.Key)).Select(p => new StringParameterInfo() { Key = p.Key, Value = p.Value });

                    var storageSCPSettingInfo = new GroupSettingInfo() { Key = groupViewModel.Key, Items = new List<NameItemSettingInfo>(storageGroupSettingInfoList) };
                    var dicomSettingGroupSettingInfo = new GroupSettingInfo() { Key = "Storage", Items = new List<NameItemSettingInfo>() { storageSCPSettingInfo } };
                    var dicomListPageSettingInfo = new ListPageSettingInfo() { Key = "DICOM", Groups = new List<GroupSettingInfo>() { dicomSettingGroupSettingInfo } };
                    var listPageSettingInfoSet = new List<ListPageSettingInfo>() { dicomListPageSettingInfo };
                    var systemSettingInfo = new SystemSettingInfo()
                    {
                        ListPages = listPageSettingInfoSet
                    };

                    systemSettingInfo.ListPages = listPageSettingInfoSet;
                    systemSettingInfo.SelectedListPageKey = SelectedListPage?.Key;
                    systemSettingInfo.SelectedGroupKey = SelectedListPage?.SelectedGroup?.Key;
                    return SerializeSystemSettingInfo(systemSettingInfo);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetDicomStoreageModifiedInfo error: {ex}");
            }

            return string.Empty;
        }

        private string SerializeSystemSettingInfo(SystemSettingInfo systemSettingInfo)
        {
            string xml = string.Empty;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Uses the runtime type, so a derived SystemSettingInfo is serialized with its own
                // members.
                XmlSerializer xmlSerializer = new XmlSerializer(systemSettingInfo.GetType());
                xmlSerializer.Serialize(memoryStream, systemSettingInfo);
                // Without rewinding, ReadToEnd would start at the end of the stream and return an
                // empty string.
                memoryStream.Position = 0;
                StreamReader streamReader = new StreamReader(memoryStream);
                xml = streamReader.ReadToEnd();
                streamReader.Dispose();
            }

            return xml;
        }

        /// <summary>
        /// Marks the page disconnected for good and shows a hint. IsBusy is cleared through the
        /// main dispatcher, like the collection changes in UpdateSystemSetting.
        /// </summary>
        private void OnTerminalDisconnected(object sender, DisconnectArgs e)
        {
            _isConnected = false;
            _uiManager.ShowHintMessage(DetailType.ConnectionDisconnected.ToString());
            _platformManager.MainDispatcher.Invoke(() => IsBusy = false);
        }

        /// <summary>
        /// Used by the constructor and by Refresh without awaiting. Errors from the task are caught
        /// and logged in ExecuteCommand.
        /// </summary>
        private async void Initialize()
        {
            IsBusy = true;
            await ExecuteCommand(RemoteControlSettingType.Get, string.Empty);
        }

        private async Task ExecuteCommand(RemoteControlSettingType actionType, string args)
        {
            try
            {
                // StateChanged is subscribed only once, when the task is created. Later calls only
                // swap its action and arguments, so one handler serves every action.
                if (_executeSystemSettingTask == null)
                {
                    _executeSystemSettingTask = new ExecuteSystemSettingTask(_terminalDetail, actionType, args);
                    _executeSystemSettingTask.StateChanged += OnTaskStateChanged;
                }
                else
                {
                    _executeSystemSettingTask.Update(actionType, args);
                }

                await _executeSystemSettingTask.Excute();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Execute ExecuteSystemSettingTask error: {ex}");
            }
        }

        /// <summary>
        /// Ignores the Starting state. License and trial results are written into their items.
        /// Every other result shows a hint, except download and edit successes, and may reload or
        /// close the page. Both busy and save-and-exit flags are cleared at the end.
        /// </summary>
        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (_executeSystemSettingTask.TaskStatus.TaskStatus == TaskStatus.Starting)
                {
                    return;
                }

                if (_executeSystemSettingTask.TaskStatus.TaskType == TaskType.ApplyLicense)
                {
                    _applyLicenseItemViewModel.ApplyLicenseResult = _executeSystemSettingTask.TaskStatus.DetailType.ToString();
                    RaiseScrollToEnd();
                }
                else if (_executeSystemSettingTask.TaskStatus.TaskType == TaskType.StartTrialAllOption)
                {
                    _startTrialAllOptionViewModel.Result = _executeSystemSettingTask.TaskStatus.DetailType.ToString();
                    RaiseScrollToEnd();
                }
                else
                {
                    if (_executeSystemSettingTask.TaskStatus.DetailType != DetailType.DownloadSystemSettingSuccess &&
                        _executeSystemSettingTask.TaskStatus.DetailType != DetailType.EditSuccess)
                    {
                        _uiManager.ShowHintMessage(_executeSystemSettingTask.TaskStatus.DetailType.ToString());
                    }

                    if (_executeSystemSettingTask.TaskStatus.TaskType == TaskType.DownLoadSystemSetting)
                    {
                        // A download rebuilds the pages whether it succeeded or failed. If the
                        // task holds no SystemSettingInfo, UpdateSystemSetting simply returns.
                        if (_executeSystemSettingTask.TaskStatus.DetailType == DetailType.DownloadSystemSettingFail || _executeSystemSettingTask.TaskStatus.DetailType == DetailType.DownloadSystemSettingSuccess)
                        {
                            UpdateSystemSetting();
                        }
                    }

                    // Any task ending in EditSuccess closes and disposes the page. Dispose
                    // detaches this handler and sets the task reference to null.
                    if (_executeSystemSettingTask.TaskStatus.DetailType == DetailType.EditSuccess)
                    {
                        OnClosedRequest();
                        Dispose();
                    }
                }
                
                IsBusy = false;
                IsSaveAndExit = false;
            }
            catch (Exception ex)
            {
                // On an error only IsBusy is reset; IsSaveAndExit keeps its value.
                IsBusy = false;
                Logger.WriteLineInfo($"Update system setting errro:{ex}");
            }
        }

        /// <summary>
        /// Merges the downloaded pages into ListPages by Key, so existing view models and their
        /// selections survive. For example, shown pages {A,B} and a download of {B,C} give: A
        /// removed, B updated in place, C added. All collection changes go through MainDispatcher.
        /// </summary>
        private void UpdateSystemSetting()
        {
            try
            {
                var systemSettingInfo = _executeSystemSettingTask.SystemSettingInfo;
                if (systemSettingInfo == null)
                {
                    return;
                }

                if (systemSettingInfo?.ListPages == null || !systemSettingInfo.ListPages.Any())
                {
                    // A download with no pages empties the list.
                    _platformManager.MainDispatcher.Invoke(ListPages.Clear);
                    return;
                }

                // Command result pages are not shown as setting pages, so they are excluded from
                // both the removal check and the add/update pass.
                var newListPages = systemSettingInfo.ListPages.Where(p => !(p is CommandResultPageSettingInfo));
                // ToList takes a snapshot first, because removing items from ListPages while
                // enumerating it would throw.
                foreach (var removedListPage in ListPages.Where(a => newListPages.All(p => p.Key != a.Key)).ToList())
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        ListPages.Remove(removedListPage);
                    });
                }

                foreach (var listPage in newListPages)
                {
                    var existedListPage = ListPages.FirstOrDefault(m => m.Key == listPage.Key);
                    if (existedListPage == null)
                    {
                        _platformManager.MainDispatcher.Invoke(() => ListPages.Add(new SystemSettingListPageViewModel(listPage)));
                    }
                    else
                    {
                        _platformManager.MainDispatcher.Invoke(() => existedListPage.Update(listPage));
                    }
                }

                // A page that is still selected stays selected; otherwise the first page is
                // chosen.
                if (SelectedListPage == null)
                {
                    SelectedListPage = ListPages.FirstOrDefault();
                }

                if (SelectedListPage != null && SelectedListPage.SelectedGroup == null)
                {
                    SelectedListPage.SelectedGroup = SelectedListPage.Groups.FirstOrDefault();
                }

                // Runs after each download, so the license and trial items exist once their page
                // has been built.
                SetApplyLicenseItemViewModel();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Update system setting error in AfterSaleSystemSettingPageViewModel:{ex}");
            }
        }

        /// <summary>
        /// Finds the features page and its available-features group, then stores the trial item and
        /// the license item. Each reference is set only while still null, so later downloads keep
        /// the first instances. This also keeps LicenseApplied subscribed only once.
        /// </summary>
        private void SetApplyLicenseItemViewModel()
        {
            var listPage = ListPages.FirstOrDefault(p => p.Key == RemoteMaintenanceSystemSettingParameterConstants.SysSettingFeatures);
            if (listPage != null)
            {
                var group = listPage.Groups.FirstOrDefault(g => g.Key == "sysSettingFeaturesTabAvaFeatures");
                if (group != null)
                {
                    if (_startTrialAllOptionViewModel == null)
                    {
                        var applyLicenseItemViewModel = group.Items.FirstOrDefault(a => a.Key == "StartTrialAllOption") as SystemSettingExtendCommandParameterViewModel;
                        if (applyLicenseItemViewModel != null)
                        {
                            _startTrialAllOptionViewModel = applyLicenseItemViewModel;
                        }
                    }

                    if (_applyLicenseItemViewModel == null)
                    {
                        _applyLicenseItemViewModel = group.Items.FirstOrDefault(a => a is ApplyLicenseItemViewModel) as ApplyLicenseItemViewModel; ;
                        if (_applyLicenseItemViewModel != null)
                        {
                            _applyLicenseItemViewModel.LicenseApplied += OnLicenseApplied;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses every subscription this page made. Clearing the task means CancelCurrentTask
        /// does nothing afterwards.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            _remoteManagementManager.TerminalDisconnect -= OnTerminalDisconnected;
            _remoteManagementManager.CommandExectued -= OnCommandExectued;
            if (_applyLicenseItemViewModel != null)
            {
                _applyLicenseItemViewModel.LicenseApplied -= OnLicenseApplied;
            }

            if(_executeSystemSettingTask != null)
            {
                _executeSystemSettingTask.StateChanged -= OnTaskStateChanged;
                _executeSystemSettingTask = null;
            }
        }

        /// <summary>
        /// Checks the server first; when the server is down, a hint is shown and the terminal flag
        /// is not consulted.
        /// </summary>
        private bool CanExecute()
        {
            return CheckServerStatus() && _isConnected;
        }

        private bool CheckServerStatus()
        {
            if (!AppManager.Instance.GetManager<IvCloudClientManager>().IsConnected)
            {
                _uiManager.ShowHintMessage("ServerDisconnected");
                return false;
            }

            return true;
        }
        
        private void RaiseScrollToEnd()
        {
            // Does nothing when no view has subscribed.
            ScrollToEnd?.Invoke(this, EventArgs.Empty);
        }
    }
}
