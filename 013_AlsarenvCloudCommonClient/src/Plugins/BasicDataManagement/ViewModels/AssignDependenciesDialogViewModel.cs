using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    /// <summary>
    /// Class AssignDependenciesDialogViewModel.
    /// </summary>
    public class AssignDependenciesDialogViewModel : BasicDataManagementDialogBase,
        IAssignDependenciesDialogViewModel
    {
        public ObservableCollection<DependenciesDto> Dependencies { get; private set; }

        /// <summary>
        /// Occurs when [data updated].
        /// </summary>
        public event EventHandler DataUpdated;

        /// <summary>
        /// The user identifier
        /// </summary>
        private string _userId;

        /// <summary>
        /// The is select all
        /// </summary>
        private bool _isSelecteAll = false;

        /// <summary>
        /// The user manager
        /// </summary>
        private IUserManagementManger _userManager;

        /// <summary>
        /// The platform manager
        /// </summary>
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// The device manager
        /// </summary>
        private IDeviceManagementManager _deviceManager;

        /// <summary>
        /// Terminals the user holds that the dialog does not list; they are kept on submit.
        /// </summary>
        private string[] _unlistedTerminalIds = new string[0];

        /// <summary>
        /// Gets a value indicating whether this instance is assign feature.
        /// </summary>
        /// <value><c>true</c> if this instance is assign feature; otherwise, <c>false</c>.</value>
        public bool IsAssignFeature => DialogTitle == "AssignFeature";

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected all.
        /// </summary>
        /// <value><c>true</c> if this instance is selected all; otherwise, <c>false</c>.</value>
        public bool IsSelectAll
        {
            // An empty list reports false, so the select-all box is never shown as ticked when
            // there is nothing to tick.
            get => Dependencies.All(c => c.IsChecked) && Dependencies.Count != 0;

            // Writing true or false ticks or unticks every row, then raises change notifications
            // for both the list and this flag so the view re-reads each row and the header box.
            set
            {
                if (value)
                {
                    foreach (var item in Dependencies)
                    {
                        item.IsChecked = true;
                    }
                }
                else
                {
                    foreach (var item in Dependencies)
                    {
                        item.IsChecked = false;
                    }
                }

                OnPropertyChanged(() => Dependencies);
                OnPropertyChanged(() => IsSelectAll);
            }
        }

        /// <summary>
        /// Raises the select all property changed.
        /// </summary>
        public void RaiseSelectedAllPropertyChanged()
        {
            // Rows do not report their own changes to this flag, so the view calls this after a
            // single row is toggled to keep the header box in step.
            OnPropertyChanged(() => IsSelectAll);
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssignDependenciesDialogViewModel"/> class.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="name">The name.</param>
        public AssignDependenciesDialogViewModel(string userId, string name) : base(false)
        {
            _userId = userId;
            Name = name;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _userManager = AppManager.Instance.GetManager<IUserManagementManger>();
            _deviceManager = AppManager.Instance.GetManager<IDeviceManagementManager>();
            Initialize();
        }

        /// <summary>
        /// The page size
        /// </summary>
        int _pageSize = 50;
        /// <summary>
        /// Read once when the instance is created; a change to the configuration later has no
        /// effect on an open dialog.
        /// </summary>
        bool _isInspectioVersion = AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion;
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private async void Initialize()
        {
            // The collection is created before the background work starts, so bindings and
            // IsSelectAll never see a null list.
            Dependencies = new ObservableCollection<DependenciesDto>();
            await Task.Run(async () =>
            {
                // Rows are added on the main dispatcher because an ObservableCollection bound to
                // the view must be changed on the UI thread.
                _platformManager.MainDispatcher.Invoke(async () =>
                {
                    try
                    {
                    // In feature mode no rows are loaded here, but the update event and change
                    // notifications below still fire.
                    if (!IsAssignFeature)
                    {
                        // Only the first page of up to 50 terminals is fetched, so scanners beyond
                        // it cannot be assigned from this dialog.
                        var terminalList = (await _deviceManager.FilterData(0, _pageSize, string.Empty)).ToList();
                        // The inspection build lists only terminals created on or after the fixed
                        // date; other builds list them all.
                        IEnumerable<Models.TerminalModel> devices = _isInspectioVersion ? terminalList.Where(g => g.CreateTime >= new DateTime(2020, 3, 16)) : terminalList;
                        var user = await _userManager.FindUserInfoWithExtend(_userId);

                        if (devices == null)
                        {
                            return;
                        }

                        foreach (var terminalViewModel in devices)
                        {
                            try
                            {
                                // A row starts ticked when the user's current terminal list
                                // already holds its id; a failure on one row is logged and the
                                // rest still load.
                                this.Dependencies.Add(new DependenciesDto(terminalViewModel,
                                    user.TerminalIds.Any(d => d == terminalViewModel.Id)));
                            }
                            catch (Exception e)
                            {
                                Logger.WriteLineError($"Assign terminal errot happen{e}");
                            }
                        }
                        _unlistedTerminalIds = user.TerminalIds.Where(id => !Dependencies.Any(d => d.Id == id)).ToArray();
                    }

                    // Raised after the rows are in place so listeners read a filled list.
                    DataUpdated?.Invoke(this, new EventArgs());
                    OnPropertyChanged(() => Dependencies);
                    OnPropertyChanged(() => IsSelectAll);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Load dependencies error happen{e}");
                    }
                });
            });
        }

        /// <summary>
        /// Called when [submit].
        /// </summary>
        /// <param name="obj">The object.</param>
        protected override void OnSubmit(object obj)
        {
            if (IsAssignFeature)
            {
                // Every ticked id is sent, not just the changed ones; the call replaces the user's
                // feature set with this list.
                var featureIds = Dependencies.ToList().Where(c => c.IsChecked).Select(c => c.Id);
                if (_userManager.AssignUserApplicationId(_userId, featureIds))
                {
                    UiManager.ShowHintMessage("AssignFeatureSuccessfully");
                    OnExecuteSubmitCommand(obj);
                }
            }
            else
            {
                // When no row differs from its loaded state, nothing is sent and the dialog just
                // closes.
                if (Dependencies.Any(c => c.IsChanged))
                {
                    // The full ticked set is sent, so unticking a row removes that terminal from
                    // the user; the user's terminals that are not listed are sent as well.
                    var terminalIds = Dependencies.ToList().Where(c => c.IsChecked).Select(c => c.Id).Concat(_unlistedTerminalIds);
                    if (_userManager.AssignUserDevices(_userId, terminalIds))
                    {
                        UiManager.ShowHintMessage("AssignDeviceSuccessfully");
                        var terminalNames = String.Empty; 
                        // The log line joins the names of every listed terminal, ticked or not,
                        // with no separator.
                        foreach (var d in Dependencies)
                        {
                            terminalNames += d.Name;
                        }

                        Logger.WriteUserOperationLog("Assign terminals named " + terminalNames + " to user " + this.Name, "");
                        OnExecuteSubmitCommand(obj);
                        return;
                    }
                }

                // Reached when nothing changed or the assignment call failed; the dialog closes
                // without a hint in both cases.
                this.OnClosedRequest();
            }
        }
    }
}
