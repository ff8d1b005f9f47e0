/*
 * Runs a modal page that loads one terminal's probe and application settings, lets the user edit
 * the applications of one probe at a time, and sends the changes back. The constructor subscribes
 * to terminal disconnects, builds the buttons and issues a Get through a single
 * ExecuteProbeApplicationSettingTask; later Update, UpdateAndExit and Exit requests reuse that
 * same task. Results come back only through OnTaskStateChanged, which shows hints, syncs Probes
 * and closes the page after a successful save-and-exit. Switching probes with unsaved edits asks
 * the user first, and the visibility of each button follows the selected application.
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
using DetailType = Alsaren.vCloud.Protocol.Infrastructures.DetailType;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class ProbeApplicationSettingPageViewModel : ModalPageViewModel, IProbeApplicationSettingPageViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly IRemoteManagementManager _remoteManagementManager;
        private readonly IUIManager _uiManager;
        private readonly TerminalDetail _terminalDetail;
        /// <summary>
        /// Limits copied from the last received setting info in UpdateProbeApplications. Both stay
        /// 0 until the first Get finishes, so before then OnAddApplication rejects every addition:
        /// 0 + 1 &gt; 0.
        /// </summary>
        private int _maxNumberForApplication;
        private int _maxNumberForApplicationOfUserDefine;
        /// <summary>
        /// Starts true and is only ever set false, by OnTerminalDisconnected. After a disconnect,
        /// CanExecute returns false for the rest of the page's life.
        /// </summary>
        private bool _isConnected = true;
        /// <summary>
        /// Created on the first request and reused for every later one. Its StateChanged event
        /// drives OnTaskStateChanged, and DoDispose detaches the handler and drops the reference.
        /// </summary>
        private ExecuteProbeApplicationSettingTask _executeProbeApplicationSettingTask;
        private ProbeViewModel _selectedProbe;
        /// <summary>
        /// Backing field for DefaultApplication. The SelectedProbe setter writes it directly, which
        /// skips the IsPreferred toggling done by the property setter.
        /// </summary>
        private ApplicationViewModel _defaultApplication;

        public ObservableCollection<ProbeViewModel> Probes { get; }

        public ProbeViewModel SelectedProbe
        {
            get => _selectedProbe;
            set
            {
                // Assigning the probe that is already selected does nothing: no prompt and no
                // notification.
                if (_selectedProbe != value)
                {
                    // CanSwitchProbe may show a confirmation. On Yes it resets the current probe's
                    // edits before the switch goes ahead.
                    if (CanSwitchProbe())
                    {
                        if (_selectedProbe != null)
                        {
                            _selectedProbe.IsSelected = false;
                        }

                        // The handler is detached from the old probe so that
                        // OnSelectedApplicationChanged only ever reacts to the probe currently
                        // held in _selectedProbe.
                        if (_selectedProbe != null)
                        {
                            _selectedProbe.SelectedApplicationChanged -= OnSelectedApplicationChanged;
                        }

                        _selectedProbe = value;
                        // Assigned to the field rather than through DefaultApplication, because
                        // this only reads the probe's existing preferred application and must not
                        // change any IsPreferred flag.
                        _defaultApplication = _selectedProbe?.Applications.FirstOrDefault(a => a.IsPreferred);
                        OnPropertyChanged(() => DefaultApplication);
                        AddApplicationCommand.OnCanExecuteChanged();

                        if (_selectedProbe != null)
                        {
                            _selectedProbe.SelectedApplicationChanged += OnSelectedApplicationChanged;
                            // Subscribed before the assignment. If assigning raises
                            // SelectedApplicationChanged, the button visibility is then computed
                            // for the new probe's default application.
                            _selectedProbe.SelectedApplication = _defaultApplication;
                        }
                    }
                    else
                    {
                        // The switch was refused. This undoes the selection marks so that the list
                        // again shows the current probe as the selected one.
                        if (value != null)
                        {
                            value.IsSelected = false;
                        }

                        if (_selectedProbe != null)
                        {
                            _selectedProbe.IsSelected = true;
                        }
                    }

                    // Raised in both branches. After a refused switch, bound controls re-read the
                    // unchanged value and drop the selection the user tried to make.
                    OnPropertyChanged(() => SelectedProbe);
                }
            }
        }

        public ApplicationViewModel DefaultApplication
        {
            get => _defaultApplication;
            set
            {
                // Moves the IsPreferred flag: the old default loses it and the new one gains it.
                // No property-change notification is raised here.
                if (_defaultApplication != value)
                {
                    if (_defaultApplication != null)
                    {
                        _defaultApplication.IsPreferred = false;
                    }

                    _defaultApplication = value;
                    if (_defaultApplication != null)
                    {
                        _defaultApplication.IsPreferred = true;
                    }
                }
            }
        }

        /// <summary>
        /// The commands are private; the view reaches them only through the Commands list built in
        /// InitializeCommands.
        /// </summary>
        private ButtonCommand AddApplicationCommand { get; set; }

        private ButtonCommand SetDefaultApplicationCommand { get; set; }

        private ButtonCommand HideApplicationCommand { get; set; }

        private ButtonCommand DeleteApplicationCommand { get; set; }

        private ButtonCommand SaveCommand { get; set; }

        private ButtonCommand SaveAndExitCommand { get; set; }

        private ButtonCommand DisplayApplicationCommand { get; set; }

        private ButtonCommand RefreshCommand { get; set; }

        public IEnumerable<ButtonCommand> Commands { get; private set; }

        public bool IsSaveAndExit { get; private set; }

        /// <summary>
        /// InitializeCommands must run before Initialize, because the task callbacks and
        /// OnTerminalDisconnected read the command properties.
        /// </summary>
        public ProbeApplicationSettingPageViewModel(TerminalDetail terminalDetail)
        {
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            _remoteManagementManager.TerminalDisconnect += OnTerminalDisconnected;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _terminalDetail = terminalDetail;
            Probes = new ObservableCollection<ProbeViewModel>();
            InitializeCommands();
            Initialize();
        }

        /// <summary>
        /// Sets button visibility from the new selection. For example, a hidden user-defined
        /// application shows Display and Delete, and hides Hide and SetDefault. The handler is
        /// attached only to a non-null _selectedProbe, so SelectedProbe is set while it runs.
        /// </summary>
        private void OnSelectedApplicationChanged(object sender, EventArgs e)
        {
            if (SelectedProbe.SelectedApplication != null)
            {
                // Whichever application becomes selected starts outside edit mode.
                SelectedProbe.SelectedApplication.InEditMode = false;
            }

            DisplayApplicationCommand.IsVisible = SelectedProbe.SelectedApplication != null && SelectedProbe.SelectedApplication.IsHidden;
            HideApplicationCommand.IsVisible = SelectedProbe.SelectedApplication != null && !SelectedProbe.SelectedApplication.IsHidden &&
                                               !SelectedProbe.SelectedApplication.IsPreferred && !SelectedProbe.IsNewAddedApplication(SelectedProbe.SelectedApplication);
            DeleteApplicationCommand.IsVisible = SelectedProbe.SelectedApplication != null && SelectedProbe.SelectedApplication.IsUserDefined;
            SetDefaultApplicationCommand.IsVisible = SelectedProbe.SelectedApplication != null && !SelectedProbe.SelectedApplication.IsHidden && !SelectedProbe.SelectedApplication.IsPreferred;
        }

        /// <summary>
        /// The flag and the hint are set on the raising thread; command state changes are
        /// marshalled to the UI thread. Refresh stays enabled, but its CanExecute check now fails.
        /// </summary>
        private void OnTerminalDisconnected(object sender, DisconnectArgs e)
        {
            _isConnected = false;
            _uiManager.ShowHintMessage(nameof(DetailType.AbnormalDisconnect));
            _platformManager.MainDispatcher.Invoke(() =>
            {
                IsBusy = false;
                AddApplicationCommand.IsEnabled = false;
                HideApplicationCommand.IsEnabled = false;
                DisplayApplicationCommand.IsEnabled = false;
                DeleteApplicationCommand.IsEnabled = false;
                SetDefaultApplicationCommand.IsEnabled = false;
                SaveCommand.IsEnabled = false;
                SaveAndExitCommand.IsEnabled = false;
            });
        }

        /// <summary>
        /// The order of the list sets the order of the buttons. CloseCommand comes from the base
        /// class and is only relabelled here.
        /// </summary>
        private void InitializeCommands()
        {
            CloseCommand.Description = "Cancel";
            AddApplicationCommand = new ButtonCommand(OnAddApplication, "AddApplication", CanAddApplication);
            HideApplicationCommand = new ButtonCommand(OnHideApplication, "HideApplication") {IsVisible = false};
            DisplayApplicationCommand = new ButtonCommand(OnDisplayApplication, "DisplayApplication") {IsVisible = false};
            DeleteApplicationCommand = new ButtonCommand(OnDeleteApplication, "Delete");
            SetDefaultApplicationCommand = new ButtonCommand(OnSetDefaultApplication, "SetDefaultApplication");
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
            SaveCommand = new ButtonCommand(OnSave, "Save");
            SaveAndExitCommand = new ButtonCommand(OnSaveAndExit, "SaveAndExit");
            Commands = new List<ButtonCommand> {AddApplicationCommand, HideApplicationCommand, DisplayApplicationCommand, DeleteApplicationCommand, SetDefaultApplicationCommand, RefreshCommand, SaveCommand, SaveAndExitCommand, CloseCommand};
        }

        /// <summary>
        /// After confirmation this re-runs the Get request. UpdateProbeApplications then refreshes
        /// existing probes in place through ProbeViewModel.Update.
        /// </summary>
        private void OnRefresh(object obj)
        {
            if (CanExecute())
            {
                MessageBoxResult result = _uiManager.ShowMessageBox("Warning", "RefreshProbeApplicationHintMsg",
                    MessageBoxButtonEnum.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    Initialize();
                }
            }
        }

        /// <summary>
        /// Cancels only when a task exists and is still in progress; otherwise nothing is sent.
        /// </summary>
        public async Task CancelCurrentTask()
        {
            if (CanExecute() && _executeProbeApplicationSettingTask != null && _executeProbeApplicationSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)
            {
                await _executeProbeApplicationSettingTask.Cancel();
            }
        }

        public async Task Exit()
        {
            try
            {
                // Sends Exit when this is not a save-and-exit, or when a save-and-exit is still in
                // progress. The page is disposed whether or not Exit was sent.
                if (CanExecute() && (!IsSaveAndExit || (IsSaveAndExit && _executeProbeApplicationSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)))
                {
                    await ExecuteProbeApplicationSettingCommand(RemoteControlSettingType.Exit, string.Empty);
                }

                Dispose();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Close ProbeApplicationSettingPage error: {e}");
            }
        }

        private void OnDisplayApplication(object obj)
        {
            SelectedProbe.SelectedApplication.IsHidden = false;
            DisplayApplicationCommand.IsVisible = false;
            HideApplicationCommand.IsVisible = true;
            SetDefaultApplicationCommand.IsVisible = true;
        }

        /// <summary>
        /// Returns true at once when no probe is selected, or when the probe has no application
        /// changes and no modified setting entries. Otherwise it asks the user, and on Yes discards
        /// the probe's edits through Reset.
        /// </summary>
        private bool CanSwitchProbe()
        {
            if (SelectedProbe == null)
            {
                return true;
            }

            if (!SelectedProbe.IsApplicationChanged() && !SelectedProbe.GetModifiedSettingInfo().Applications.Any())
            {
                return true;
            }

            // Answering No keeps the current probe. The SelectedProbe setter then restores the
            // selection marks.
            MessageBoxResult result = _uiManager.ShowMessageBox("Warning", "SwitchProbeConfirmMsg", MessageBoxButtonEnum.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                SelectedProbe.Reset();
                return true;
            }

            return false;
        }

        private async void OnSaveAndExit(object obj)
        {
            // The flag is set before saving so that Exit and OnTaskStateChanged can tell this path
            // apart. OnTaskStateChanged clears it, and so does a failed validation in Save.
            IsSaveAndExit = true;
            await Save(RemoteControlSettingType.UpdateAndExit);
        }

        private bool SelectedApplicationIsNull()
        {
            return SelectedProbe.SelectedApplication != null;
        }

        /// <summary>
        /// Disabled until a probe is selected; beyond that the probe decides. Its state is
        /// refreshed by explicit OnCanExecuteChanged calls after selection, add, delete and a
        /// finished task.
        /// </summary>
        private bool CanAddApplication(object arg)
        {
            if (SelectedProbe == null)
            {
                return false;
            }

            return SelectedProbe.CanAddUserDefinedApplication();
        }

        private async void OnSave(object obj)
        {
            IsSaveAndExit = false;
            await Save(RemoteControlSettingType.Update);
        }

        /// <summary>
        /// Sends only the selected probe. That is its modified settings plus all of its
        /// user-defined applications, serialized to XML as one ProbeApplicationSettingInfo, with
        /// the active probe and application naming the current selection. IsBusy is cleared later
        /// by OnTaskStateChanged.
        /// </summary>
        private async Task Save(RemoteControlSettingType actionType)
        {
            try
            {
                if (SelectedProbe != null && CanExecute())
                {
                    // A save needs a visible selected application, because that application is
                    // sent as ActiveApplication.
                    if (SelectedProbe.SelectedApplication == null || SelectedProbe.SelectedApplication.IsHidden)
                    {
                        _uiManager.ShowHintMessage("InvalidSelectedApplicationMsg");
                        IsSaveAndExit = false;
                        return;
                    }

                    IsBusy = true;
                    ProbeSettingInfo modifiedProbeSettingInfo = SelectedProbe.GetModifiedSettingInfo();
                    if (modifiedProbeSettingInfo != null)
                    {
                        // User-defined application entries are appended after the modified
                        // built-in entries in the same Applications list.
                        modifiedProbeSettingInfo.Applications.AddRange(SelectedProbe.GetUserDefinedApplicationSettingInfos());
                        List<ProbeSettingInfo> probeSettingInfos = new List<ProbeSettingInfo> {modifiedProbeSettingInfo};
                        ProbeApplicationSettingInfo modifiedSettingInfo = new ProbeApplicationSettingInfo {Probes = probeSettingInfos, ActiveProbe = SelectedProbe?.Name, ActiveApplication = SelectedProbe.SelectedApplication?.Id};

                        string content;
                        using (MemoryStream stream = new MemoryStream())
                        {
                            XmlSerializer xml = new XmlSerializer(modifiedSettingInfo.GetType());
                            xml.Serialize(stream, modifiedSettingInfo);
                            // The stream is rewound so that the reader starts at the beginning of
                            // the XML written above.
                            stream.Position = 0;
                            StreamReader sr = new StreamReader(stream);
                            content = sr.ReadToEnd();
                            sr.Dispose();
                        }

                        await ExecuteProbeApplicationSettingCommand(actionType, content);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Save probe and application setting error:{e}");
            }
        }

        /// <summary>
        /// Deletes only after a Yes confirmation. The button itself is shown only for user-defined
        /// applications.
        /// </summary>
        private void OnDeleteApplication(object obj)
        {
            if (SelectedProbe?.SelectedApplication == null)
            {
                return;
            }

            MessageBoxResult result = _uiManager.ShowMessageBox("Warning", "DeleteApplicationConfirmMsg", MessageBoxButtonEnum.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                SelectedProbe?.RemoveApplication(SelectedProbe.SelectedApplication);
                // If removing the application also cleared the selection, the first visible
                // application is selected instead, or null if none is left.
                if (SelectedProbe.SelectedApplication == null)
                {
                    SelectedProbe.SelectedApplication = SelectedProbe?.Applications.FirstOrDefault(a => !a.IsHidden);
                }

                AddApplicationCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// The DefaultApplication setter moves IsPreferred to the selected application. Hide and
        /// SetDefault are then hidden, matching the rule in OnSelectedApplicationChanged for a
        /// preferred application.
        /// </summary>
        private void OnSetDefaultApplication(object obj)
        {
            DefaultApplication = SelectedProbe.SelectedApplication;
            HideApplicationCommand.IsVisible = false;
            SetDefaultApplicationCommand.IsVisible = false;
        }

        /// <summary>
        /// Only the flag changes here. The hidden state is sent with the next save and blocks
        /// saving while this application is selected.
        /// </summary>
        private void OnHideApplication(object obj)
        {
            SelectedProbe.SelectedApplication.IsHidden = true;
            DisplayApplicationCommand.IsVisible = true;
            HideApplicationCommand.IsVisible = false;
            SetDefaultApplicationCommand.IsVisible = false;
        }

        private void OnAddApplication(object obj)
        {
            // Both limits are checked against the count after adding one more. For example, with
            // MaxNumberForApplication 10 and 10 visible applications, 10 + 1 > 10 and the add is
            // rejected, even if user-defined slots remain.
            int userDefinedAppCount = SelectedProbe.Applications.Count(a => a.IsUserDefined);
            int visibleAppCount = SelectedProbe.Applications.Count(a => !a.IsHidden);

            if (userDefinedAppCount + 1 > _maxNumberForApplicationOfUserDefine || visibleAppCount + 1 > _maxNumberForApplication)
            {
                _uiManager.ShowHintMessage("ApplicationMoreThanLimitCount");
                return;
            }

            SelectedProbe.AddUserDefinedApplication(_maxNumberForApplicationOfUserDefine);
            AddApplicationCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Fire-and-forget start of the Get request. The busy flag set here is cleared when
        /// OnTaskStateChanged receives a result.
        /// </summary>
        private async void Initialize()
        {
            IsBusy = true;
            await ExecuteProbeApplicationSettingCommand(RemoteControlSettingType.Get, string.Empty);
        }

        private async Task ExecuteProbeApplicationSettingCommand(RemoteControlSettingType actionType, string args)
        {
            try
            {
                // The first call creates the task and attaches the handler. Later calls retarget
                // the same task with the new action and payload, so exactly one handler stays
                // attached.
                if (_executeProbeApplicationSettingTask == null)
                {
                    _executeProbeApplicationSettingTask = new ExecuteProbeApplicationSettingTask(_terminalDetail, actionType, args);
                    _executeProbeApplicationSettingTask.StateChanged += OnTaskStateChanged;
                }
                else
                {
                    _executeProbeApplicationSettingTask.Update(actionType, args);
                }

                await _executeProbeApplicationSettingTask.Excute();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so awaiting callers such as Save and Exit
                // continue normally.
                Logger.WriteLineError($"ExecuteProbeApplicationSettingCommand error: {e}");
            }
        }

        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Intermediate progress updates are ignored; only a non-progressing status is
                // handled below.
                if (_executeProbeApplicationSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)
                {
                    return;
                }

                // Every detail other than a Get success or an UpdateAndExit success is shown to
                // the user as a hint named after the detail type, including the outcomes of Update
                // and Exit.
                if (_executeProbeApplicationSettingTask.TaskStatus.DetailType != DetailType.GetProbeApplicationSettingSuccess && _executeProbeApplicationSettingTask.TaskStatus.DetailType != DetailType.UpdateAndExitProbeApplicationSettingSuccess)
                {
                    _uiManager.ShowHintMessage(_executeProbeApplicationSettingTask.TaskStatus.DetailType.ToString());
                }

                if (_executeProbeApplicationSettingTask.TaskStatus.TaskStatus == TaskStatus.Finished)
                {
                    // Lets the selected probe adopt its saved state as the new baseline, then
                    // re-evaluates AddApplication on the UI thread.
                    SelectedProbe?.UpdateAfterSettingSuccess();
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        AddApplicationCommand.OnCanExecuteChanged();
                    });
                    
                    if (_executeProbeApplicationSettingTask.ProbeApplicationSettingInfo != null)
                    {
                        // When the terminal reports no probes at all, every button except Cancel
                        // is hidden, since there is nothing to edit.
                        if (!_executeProbeApplicationSettingTask.ProbeApplicationSettingInfo.Probes.Any())
                        {
                            HideCommands();
                        }

                        UpdateProbeApplications();
                    }

                    // A successful save-and-exit asks the host to close the page and then releases
                    // this view model.
                    if (_executeProbeApplicationSettingTask.TaskStatus.DetailType == DetailType.UpdateAndExitProbeApplicationSettingSuccess)
                    {
                        OnClosedRequest();
                        Dispose();
                    }
                }

                // Cleared for every non-progressing status, whether it finished or not.
                IsBusy = false;
                IsSaveAndExit = false;
            }
            catch (Exception exception)
            {
                Logger.WriteLineInfo($"Update probe and application setting errro:{exception}");
            }
        }

        /// <summary>
        /// Hides eight of the nine buttons in Commands; only CloseCommand stays visible.
        /// </summary>
        private void HideCommands()
        {
            AddApplicationCommand.IsVisible = false;
            HideApplicationCommand.IsVisible = false;
            DisplayApplicationCommand.IsVisible = false;
            DeleteApplicationCommand.IsVisible = false;
            SetDefaultApplicationCommand.IsVisible = false;
            RefreshCommand.IsVisible = false;
            SaveCommand.IsVisible = false;
            SaveAndExitCommand.IsVisible = false;
        }

        /// <summary>
        /// Merges the received probes into Probes by name: it removes probes no longer reported,
        /// adds new ones and updates existing ones in place. It then reselects the active probe and
        /// application from the response. Collection changes run on the UI thread.
        /// </summary>
        private void UpdateProbeApplications()
        {
            try
            {
                ProbeApplicationSettingInfo probeApplicationSettingInfo = _executeProbeApplicationSettingTask.ProbeApplicationSettingInfo;
                if (probeApplicationSettingInfo == null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        Probes.Clear();
                    });
                }
                else
                {
                    _maxNumberForApplication = probeApplicationSettingInfo.MaxNumberForApplication;
                    _maxNumberForApplicationOfUserDefine = probeApplicationSettingInfo.MaxNumberForApplicationOfUserDefine;
                    List<ProbeSettingInfo> probes = _executeProbeApplicationSettingTask.ProbeApplicationSettingInfo.Probes;
                    // ToList takes a snapshot so that Probes is not modified while it is still
                    // being enumerated.
                    IEnumerable<ProbeViewModel> removedProbes = Probes.Where(a => probes.All(p => p.Name != a.Name)).ToList();
                    foreach (ProbeViewModel removedProbe in removedProbes)
                    {
                        _platformManager.MainDispatcher.Invoke(() => { Probes.Remove(removedProbe); });
                    }

                    foreach (ProbeSettingInfo probeInfo in probes)
                    {
                        ProbeViewModel existedProbe = Probes.FirstOrDefault(m => m.Name == probeInfo.Name);
                        if (existedProbe == null)
                        {
                            _platformManager.MainDispatcher.Invoke(() => { Probes.Add(new ProbeViewModel(probeInfo)); });
                        }
                        else
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                existedProbe.Update(probeInfo);
                            });
                        }
                    }

                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // Goes through the SelectedProbe setter, so switching away from a probe
                        // with unsaved edits still prompts through CanSwitchProbe.
                        SelectedProbe = Probes.FirstOrDefault(a => a.Name == probeApplicationSettingInfo.ActiveProbe);
                        SelectedProbe.SelectedApplication = SelectedProbe?.Applications.FirstOrDefault(a => a.Id == probeApplicationSettingInfo.ActiveApplication);
                    });
                    // Re-applies the preferred application through the setter. When it equals the
                    // current default, nothing changes.
                    DefaultApplication = SelectedProbe?.Applications.FirstOrDefault(a => a.IsPreferred);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update probes and applications error in ProbeApplicationSettingPageViewModel:{e}");
            }
        }

        /// <summary>
        /// Detaches from the remote manager and the task so that neither can call back into this
        /// disposed page.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            _remoteManagementManager.TerminalDisconnect -= OnTerminalDisconnected;
            if (_executeProbeApplicationSettingTask != null)
            {
                _executeProbeApplicationSettingTask.StateChanged -= OnTaskStateChanged;
                _executeProbeApplicationSettingTask = null;
            }
        }

        private bool CanExecute()
        {
            // CheckServerStatus runs first and shows a ServerDisconnected hint each time it fails.
            // The terminal flag is checked only when the server is connected.
            return CheckServerStatus() && _isConnected;
        }

        private bool CheckServerStatus()
        {
            // The client manager is looked up on every call rather than cached in a field.
            IvCloudClientManager vCloudManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            if (!vCloudManager.IsConnected)
            {
                _uiManager.ShowHintMessage("ServerDisconnected");
                return false;
            }

            return true;
        }
    }
}
