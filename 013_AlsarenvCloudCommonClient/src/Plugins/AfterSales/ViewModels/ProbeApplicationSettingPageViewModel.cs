/*
 * Loads, edits and writes back the probe and application settings of one remote terminal for a
 * modal page. The constructor subscribes to terminal disconnects, builds the buttons and calls
 * Initialize, which sends a Get request through one ExecuteProbeApplicationSettingTask that later
 * requests reuse. OnTaskStateChanged reacts when that task finishes, and UpdateProbeApplications
 * merges the returned probes into Probes on the main dispatcher. Save serializes the selected
 * probe's changes to XML and sends Update or UpdateAndExit through the same task. Exit sends an
 * Exit request unless a save-and-exit has already finished, and then disposes the view model,
 * which unhooks both event subscriptions.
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
    /// <summary>
    /// Keeps the selected probe, its preferred application and the visibility of each button in
    /// step. Every remote request goes through the single task field, so Get, Update and Exit
    /// replies all arrive at OnTaskStateChanged.
    /// </summary>
    public class ProbeApplicationSettingPageViewModel : ModalPageViewModel, IProbeApplicationSettingPageViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly IRemoteManagementManager _remoteManagementManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Identifies the terminal that every settings request is sent to.
        /// </summary>
        private readonly TerminalDetail _terminalDetail;

        /// <summary>
        /// Limit on non-hidden applications, copied from each reply. It is zero until the first
        /// reply arrives, so OnAddApplication rejects every add before then (0 + 1 &gt; 0).
        /// </summary>
        private int _maxNumberForApplication;

        /// <summary>
        /// Limit on user-defined applications, copied from each reply and also passed to
        /// AddUserDefinedApplication.
        /// </summary>
        private int _maxNumberForApplicationOfUserDefine;

        /// <summary>
        /// Starts true and is set false on a terminal disconnect. Nothing here sets it back, so
        /// after a disconnect CanExecute fails for the rest of the page's life.
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// Created on the first request and reused for later ones through Update. It is set to null
        /// on dispose.
        /// </summary>
        private ExecuteProbeApplicationSettingTask _executeProbeApplicationSettingTask;

        private ProbeViewModel _selectedProbe;

        /// <summary>
        /// Mirrors the application of SelectedProbe that is flagged IsPreferred.
        /// </summary>
        private ApplicationViewModel _defaultApplication;

        public ObservableCollection<ProbeViewModel> Probes { get; }

        public ProbeViewModel SelectedProbe
        {
            get
            {
                return _selectedProbe;
            }
            set
            {
                if (_selectedProbe != value)
                {
                    // A switch away from a probe with unsaved edits needs the user's confirmation.
                    // When the switch is refused, the else branch restores the IsSelected flags so
                    // that the list still shows the old probe as selected.
                    if (CanSwitchProbe())
                    {
                        if (_selectedProbe != null)
                        {
                            _selectedProbe.IsSelected = false;
                        }
                        if (_selectedProbe != null)
                        {
                            // Unhooks the old probe so that its selection changes no longer drive
                            // this page's buttons.
                            _selectedProbe.SelectedApplicationChanged -= OnSelectedApplicationChanged;
                        }

                        _selectedProbe = value;
                        // Sets the field directly rather than through DefaultApplication, so no
                        // IsPreferred flags change. It only reads the flag the probe already
                        // carries, which is why the change has to be raised by hand on the next
                        // line.
                        this._defaultApplication = _selectedProbe?.Applications.FirstOrDefault(a => a.IsPreferred);
                        OnPropertyChanged(() => DefaultApplication);
                        AddApplicationCommand.OnCanExecuteChanged();
                        if (_selectedProbe != null)
                        {
                            // Subscribes before assigning SelectedApplication, so that the
                            // assignment reaches OnSelectedApplicationChanged and the button
                            // visibility is recomputed for the new probe.
                            _selectedProbe.SelectedApplicationChanged += OnSelectedApplicationChanged;
                            _selectedProbe.SelectedApplication = _defaultApplication;
                        }
                    }
                    else
                    {
                        if (value != null)
                        {
                            value.IsSelected = false;
                        }
                        if (_selectedProbe != null)
                        {
                            _selectedProbe.IsSelected = true;
                        }
                    }
                    // Raised even when the switch is refused, so that a bound selector reads back
                    // the unchanged probe.
                    OnPropertyChanged(() => SelectedProbe);
                }
            }
        }

        public ApplicationViewModel DefaultApplication
        {
            get
            {
                return _defaultApplication;
            }
            // Moves the IsPreferred flag: it clears the flag on the previous default and sets it
            // on the new one, so the flag follows this field.
            set
            {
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

        ButtonCommand AddApplicationCommand { get; set; }

        ButtonCommand SetDefaultApplicationCommand { get; set; }

        ButtonCommand HideApplicationCommand { get; set; }

        ButtonCommand DeleteApplicationCommand { get; set; }

        ButtonCommand SaveCommand { get; set; }

        ButtonCommand SaveAndExitCommand { get; set; }

        ButtonCommand DisplayApplicationCommand { get; set; }

        ButtonCommand RefreshCommand { get; set; }

        /// <summary>
        /// Exposes the page's buttons in display order, with Close last.
        /// </summary>
        public IEnumerable<ButtonCommand> Commands { get; private set; }

        /// <summary>
        /// True from a Save-and-Exit click until the task leaves InProcess. Exit reads it to decide
        /// whether an Exit request is still needed.
        /// </summary>
        public bool IsSaveAndExit { get; private set; }

        /// <summary>
        /// The subscriptions come before Initialize, whose Get request starts at once. Initialize
        /// is async void, so the constructor returns before any reply arrives.
        /// </summary>
        public ProbeApplicationSettingPageViewModel(TerminalDetail terminalDetail)
        {
            _isConnected = true;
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
        /// Recomputes which buttons apply to the newly selected application. For a hidden,
        /// user-defined application, Display and Delete become visible while Hide and SetDefault
        /// become invisible. Hide is also unavailable for the preferred application and for one
        /// that was just added.
        /// </summary>
        private void OnSelectedApplicationChanged(object sender, EventArgs e)
        {
            if (SelectedProbe.SelectedApplication != null)
            {
                // A newly selected application always starts out of edit mode.
                SelectedProbe.SelectedApplication.InEditMode = false;
            }

            DisplayApplicationCommand.IsVisible = SelectedProbe.SelectedApplication != null && SelectedProbe.SelectedApplication.IsHidden;
            HideApplicationCommand.IsVisible = SelectedProbe.SelectedApplication != null && !SelectedProbe.SelectedApplication.IsHidden
                           && !SelectedProbe.SelectedApplication.IsPreferred && !SelectedProbe.IsNewAddedApplication(SelectedProbe.SelectedApplication);
            DeleteApplicationCommand.IsVisible = SelectedProbe.SelectedApplication != null && SelectedProbe.SelectedApplication.IsUserDefined;
            SetDefaultApplicationCommand.IsVisible = SelectedProbe.SelectedApplication != null && !SelectedProbe.SelectedApplication.IsHidden
                                                                && !SelectedProbe.SelectedApplication.IsPreferred;
        }

        /// <summary>
        /// Shows the disconnect hint, then changes the busy state and the button flags inside
        /// MainDispatcher.Invoke. Refresh and Close stay enabled, but Refresh still fails its
        /// CanExecute check because _isConnected is now false.
        /// </summary>
        private void OnTerminalDisconnected(object sender, DisconnectArgs e)
        {
            _isConnected = false;
            _uiManager.ShowHintMessage(DetailType.TerminalDisconnected.ToString());
            _platformManager.MainDispatcher.Invoke(() =>
            {
                IsBusy = false;
                this.AddApplicationCommand.IsEnabled = false;
                HideApplicationCommand.IsEnabled = false;
                DisplayApplicationCommand.IsEnabled = false;
                DeleteApplicationCommand.IsEnabled = false;
                SetDefaultApplicationCommand.IsEnabled = false;
                SaveCommand.IsEnabled = false;
                SaveAndExitCommand.IsEnabled = false;
            });
        }

        /// <summary>
        /// Only AddApplication gets an enable predicate, CanAddApplication. Hide and Display start
        /// invisible until an application is selected.
        /// </summary>
        private void InitializeCommands()
        {
            CloseCommand.Description = "Cancel";
            AddApplicationCommand = new ButtonCommand(OnAddApplication, "AddApplication", CanAddApplication);
            HideApplicationCommand = new ButtonCommand(OnHideApplication, "HideApplication") {IsVisible = false};
            DisplayApplicationCommand = new ButtonCommand(OnDisplayApplication, "DisplayApplication") { IsVisible = false };
            DeleteApplicationCommand = new ButtonCommand(OnDeleteApplication, "Delete");
            SetDefaultApplicationCommand = new ButtonCommand(OnSetDefaultApplication, "SetDefaultApplication");
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
            SaveCommand = new ButtonCommand(OnSave, "Save");
            SaveAndExitCommand = new ButtonCommand(OnSaveAndExit, "SaveAndExit");
            Commands = new List<ButtonCommand> { AddApplicationCommand, HideApplicationCommand, DisplayApplicationCommand, DeleteApplicationCommand,
                SetDefaultApplicationCommand, RefreshCommand, SaveCommand, SaveAndExitCommand, CloseCommand };
        }

        /// <summary>
        /// Re-sends the Get request after the user confirms. The reply reaches
        /// UpdateProbeApplications through OnTaskStateChanged.
        /// </summary>
        private void OnRefresh(object obj)
        {
            if (this.CanExecute() && _uiManager.ShowMessageBox("Warning", "RefreshProbeApplicationHintMsg", MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                Initialize();
            }
        }

        /// <summary>
        /// Cancels only while a request is actually running. With no task yet, or a finished one,
        /// nothing is sent.
        /// </summary>
        public async Task CancelCurrentTask()
        {
            if (CanExecute() && _executeProbeApplicationSettingTask != null
                && _executeProbeApplicationSettingTask.TaskStatus.TaskStatus == TaskStatus.InProcess)
            {
                await _executeProbeApplicationSettingTask.Cancel();
            }
        }

        /// <summary>
        /// Sends Exit unless IsSaveAndExit is true and the task is no longer InProcess. Dispose
        /// runs whether or not Exit was sent, and also when CanExecute fails.
        /// </summary>
        public async Task Exit()
        {
            try
            {
                if (CanExecute())
                {
                    if (!IsSaveAndExit || (IsSaveAndExit && _executeProbeApplicationSettingTask.TaskStatus.TaskStatus == TaskStatus.InProcess))
                    {
                        await this.ExecuteProbeApplicationSettingCommand(RemoteControlSettingType.Exit, String.Empty);
                    }
                }
                this.Dispose();

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Close ProbeApplicationSettingPage error: {ex}");
            }
        }

        /// <summary>
        /// A shown application may be hidden again or made the default, so both of those buttons
        /// come back.
        /// </summary>
        private void OnDisplayApplication(object obj)
        {
            this.SelectedProbe.SelectedApplication.IsHidden = false;
            this.DisplayApplicationCommand.IsVisible = false;
            this.HideApplicationCommand.IsVisible = true;
            this.SetDefaultApplicationCommand.IsVisible = true;
        }

        /// <summary>
        /// Returns true without asking when no probe is selected, or when the probe has neither
        /// application changes nor modified setting entries. Otherwise the user must confirm, and a
        /// Yes discards the probe's edits through Reset before the switch.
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
            if (_uiManager.ShowMessageBox("Warning", "SwitchProbeConfirmMsg", MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                SelectedProbe.Reset();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The flag is set before awaiting, so that Exit and OnTaskStateChanged see it while the
        /// UpdateAndExit request runs.
        /// </summary>
        private async void OnSaveAndExit(object obj)
        {
            this.IsSaveAndExit = true;
            await Save(RemoteControlSettingType.UpdateAndExit);
        }

        /// <summary>
        /// Returns true when an application is selected, despite its name.
        /// </summary>
        private bool SelectedApplicationIsNull()
        {
            return SelectedProbe.SelectedApplication != null;
        }

        /// <summary>
        /// Without a probe nothing can be added; otherwise the probe decides. This is re-queried
        /// through OnCanExecuteChanged after a probe switch, an add, a delete and a successful
        /// reply.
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
            this.IsSaveAndExit = false;
            await Save(RemoteControlSettingType.Update);
        }

        /// <summary>
        /// Sends the selected probe's modified and user-defined applications as one XML argument.
        /// Saving is refused when the selected application is missing or hidden.
        /// </summary>
        private async Task Save(RemoteControlSettingType actionType)
        {
            try
            {
                if (SelectedProbe == null || !CanExecute())
                {
                    return;
                }
                if (SelectedProbe.SelectedApplication == null || SelectedProbe.SelectedApplication.IsHidden)
                {
                    _uiManager.ShowHintMessage("InvalidSelectedApplicationMsg");
                    // Clearing the flag on a refused save means a later Exit still sends its own
                    // Exit request.
                    IsSaveAndExit = false;
                    return;
                }

                // IsBusy is cleared in OnTaskStateChanged once the task leaves InProcess.
                base.IsBusy = true;
                var settingInfo = SelectedProbe.GetModifiedSettingInfo();
                if (settingInfo != null)
                {
                    // User-defined applications are appended to the modified entries, so both
                    // travel in the same probe entry.
                    settingInfo.Applications.AddRange(SelectedProbe.GetUserDefinedApplicationSettingInfos());
                    var probeApplicationSetting = new List<ProbeSettingInfo>
                    {
                        settingInfo
                    };
                    // Only the selected probe is sent, together with its name as the active probe
                    // and the selected application's Id as the active application.
                    var probeApplicationSettingInfo = new ProbeApplicationSettingInfo
                    {
                        Probes = probeApplicationSetting,
                        ActiveProbe = this.SelectedProbe?.Name,
                        ActiveApplication = this.SelectedProbe.SelectedApplication?.Id
                    };

                    string args;
                    using (var stream = new MemoryStream())
                    {
                        var xmlSer = new XmlSerializer(probeApplicationSettingInfo.GetType());
                        xmlSer.Serialize(stream, probeApplicationSettingInfo);
                        // Rewinds the stream after serializing; without this, ReadToEnd would
                        // start at the end and return an empty argument.
                        stream.Position = 0;
                        var sr = new StreamReader(stream);
                        args = sr.ReadToEnd();

                        sr.Dispose();
                    }

                    await this.ExecuteProbeApplicationSettingCommand(actionType, args);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Save probe and application setting error:{ex}");
            }
        }

        /// <summary>
        /// After a confirmed removal, if the probe no longer has a selected application, selection
        /// falls back to the first non-hidden one. The add availability is then re-checked because
        /// the user-defined count has dropped.
        /// </summary>
        private void OnDeleteApplication(object obj)
        {
            if (SelectedProbe?.SelectedApplication == null)
            {
                return;
            }
            if (_uiManager.ShowMessageBox("Warning", "DeleteApplicationConfirmMsg", MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                this.SelectedProbe?.RemoveApplication(SelectedProbe.SelectedApplication);
                if (SelectedProbe.SelectedApplication == null)
                {
                    this.SelectedProbe.SelectedApplication = this.SelectedProbe?.Applications.FirstOrDefault(a => !a.IsHidden);
                }
                AddApplicationCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// The DefaultApplication setter moves the IsPreferred flag. The preferred application can
        /// be neither hidden nor set as default again, which matches the rules in
        /// OnSelectedApplicationChanged.
        /// </summary>
        private void OnSetDefaultApplication(object obj)
        {
            this.DefaultApplication = this.SelectedProbe.SelectedApplication;
            this.HideApplicationCommand.IsVisible = false;
            this.SetDefaultApplicationCommand.IsVisible = false;
        }

        /// <summary>
        /// A hidden application cannot be the default, so only the Display button stays offered.
        /// </summary>
        private void OnHideApplication(object obj)
        {
            SelectedProbe.SelectedApplication.IsHidden = true;
            this.DisplayApplicationCommand.IsVisible = true;
            this.HideApplicationCommand.IsVisible = false;
            this.SetDefaultApplicationCommand.IsVisible = false;
        }

        /// <summary>
        /// Both limits are checked against the count after the add. For example, with limits of 3
        /// user-defined and 8 displayed, 3 existing user-defined applications give 4 &gt; 3 and the
        /// add is rejected. Likewise, 2 user-defined with 8 displayed give 9 &gt; 8 and it is
        /// rejected too.
        /// </summary>
        private void OnAddApplication(object obj)
        {
            var countOfManualApplication = SelectedProbe.Applications.Count(a => a.IsUserDefined);
            var countOfAllDisplayApplications= SelectedProbe.Applications.Count(a => !a.IsHidden);
            if (countOfManualApplication + 1 > _maxNumberForApplicationOfUserDefine || countOfAllDisplayApplications + 1 > _maxNumberForApplication)
            {
                _uiManager.ShowHintMessage("ApplicationMoreThanLimitCount");
                return;
            }
            SelectedProbe.AddUserDefinedApplication(this._maxNumberForApplicationOfUserDefine);
            AddApplicationCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Marks the page busy and requests the current settings. Errors are logged inside
        /// ExecuteProbeApplicationSettingCommand, and IsBusy clears when OnTaskStateChanged sees
        /// the task finish.
        /// </summary>
        private async void Initialize()
        {
            base.IsBusy = true;
            await ExecuteProbeApplicationSettingCommand(RemoteControlSettingType.Get, String.Empty);
        }

        /// <summary>
        /// The first call creates the task and hooks StateChanged. Later calls reuse it through
        /// Update, so only one handler is ever attached to it.
        /// </summary>
        private async Task ExecuteProbeApplicationSettingCommand(RemoteControlSettingType actionType, string args)
        {
            try
            {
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
            catch (Exception ex)
            {
                Logger.WriteLineError($"ExecuteProbeApplicationSettingCommand error: {ex}");
            }
        }

        /// <summary>
        /// Ignores InProcess updates. For any other status, it shows a hint for the detail type
        /// unless the type is NoNeedUpdateProbe or ExitProbe.
        /// </summary>
        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (_executeProbeApplicationSettingTask.TaskStatus.TaskStatus == TaskStatus.InProcess)
                {
                    return;
                }

                if (_executeProbeApplicationSettingTask.TaskStatus.DetailType != DetailType.NoNeedUpdateProbe &&
                    _executeProbeApplicationSettingTask.TaskStatus.DetailType != DetailType.ExitProbe)
                {
                    _uiManager.ShowHintMessage(_executeProbeApplicationSettingTask.TaskStatus.DetailType.ToString());
                }

                // Only a successful reply updates the probes. An empty probe list hides every
                // button except Close, but the merge still runs and clears Probes.
                if (_executeProbeApplicationSettingTask.TaskStatus.TaskStatus == TaskStatus.Success)
                {
                    SelectedProbe?.UpdateAfterSettingSuccess();
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        this.AddApplicationCommand.OnCanExecuteChanged();
                    });                   

                    if (_executeProbeApplicationSettingTask.ProbeApplicationSettingInfo != null)
                    {
                        if (!_executeProbeApplicationSettingTask.ProbeApplicationSettingInfo.Probes.Any())
                        {
                            this.HideCommands();
                        }
                        UpdateProbeApplications();
                    }

                    // An ExitProbe detail means the terminal has accepted the exit, so the page is
                    // closed and disposed here.
                    if (_executeProbeApplicationSettingTask.TaskStatus.DetailType == DetailType.ExitProbe)
                    {
                        OnClosedRequest();
                        this.Dispose();
                    }
                }

                // Runs for every finished status, including failure and cancellation, so the page
                // never stays busy after a reply.
                this.IsBusy = false;
                this.IsSaveAndExit = false;

            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Update probe and application setting errro:{ex}");
            }
        }

        /// <summary>
        /// Close is not in this list, so it remains the only visible button.
        /// </summary>
        private void HideCommands()
        {
            this.AddApplicationCommand.IsVisible = false;
            this.HideApplicationCommand.IsVisible = false;
            this.DisplayApplicationCommand.IsVisible = false;
            this.DeleteApplicationCommand.IsVisible = false;
            this.SetDefaultApplicationCommand.IsVisible = false;
            this.RefreshCommand.IsVisible = false;
            this.SaveCommand.IsVisible = false;
            this.SaveAndExitCommand.IsVisible = false;
        }

        /// <summary>
        /// Merges the reply into Probes by Name, with each collection change made through
        /// MainDispatcher.Invoke. For example, existing A and B with a reply of B and C removes A,
        /// updates B in place and adds C. It then selects the reply's active probe by name and its
        /// active application by Id.
        /// </summary>
        private void UpdateProbeApplications()
        {
            try
            {
                var probeApplicationSettingInfo = _executeProbeApplicationSettingTask.ProbeApplicationSettingInfo;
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
                    var probes = _executeProbeApplicationSettingTask.ProbeApplicationSettingInfo.Probes;
                    var removedProbes = Probes.Where(a => probes.All(p => p.Name != a.Name)).ToList();
                    foreach (var removedProbe in removedProbes)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            Probes.Remove(removedProbe);
                        });
                    }

                    foreach (var probeInfo in probes)
                    {
                        var existedProbe = Probes.FirstOrDefault(m => m.Name == probeInfo.Name);
                        if (existedProbe == null)
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                Probes.Add(new ProbeViewModel(probeInfo));
                            });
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
                        // Goes through the SelectedProbe setter, so a switch to a different probe
                        // with pending edits can still prompt the user.
                        this.SelectedProbe = Probes.FirstOrDefault(a => a.Name == probeApplicationSettingInfo.ActiveProbe);
                        this.SelectedProbe.SelectedApplication = this.SelectedProbe?.Applications.FirstOrDefault(a => a.Id == probeApplicationSettingInfo.ActiveApplication);
                    });                    
                    // When the active probe is the same instance, the SelectedProbe setter returns
                    // early and leaves _defaultApplication untouched. This line refreshes it from
                    // the IsPreferred flags after the probe's Update.
                    this.DefaultApplication = this.SelectedProbe?.Applications.FirstOrDefault(a => a.IsPreferred);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Update probes and applications error in ProbeApplicationSettingPageViewModel:{ex}");
            }
        }

        /// <summary>
        /// Unhooks both subscriptions and drops the task, so that late disconnects and state
        /// changes no longer reach a disposed page.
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

        /// <summary>
        /// The server is checked first, and its failure shows a hint. A disconnected terminal fails
        /// silently here, because its hint was already shown on disconnect.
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
    }
}
