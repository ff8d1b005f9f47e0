/*
 * Builds the rows for assigning devices to one user. It loads the first page of devices from
 * offset 0 and the user's current terminal ids, then marks each row checked if the user already
 * has that device. It also keeps the user's ids that no row shows. Loading runs through the main
 * dispatcher and ends by raising DataUpdated and change notices. OnSubmit sends either the checked
 * feature ids, or the checked device ids plus the unlisted ones.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels.AssignTerminal;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels.AssignUser;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels
{
    /// <summary>
    /// Assigns devices (or features, when the title is "AssignFeature") to one user; checked items,
    /// with the user's devices that the dialog does not list, form the full new assignment.
    /// </summary>
    public class AssignDependenciesDialogViewModel : BasicDataManagementDialogBase, IAssignDependenciesDialogViewModel
    {
        private string _userId;
        private bool _isSelecteAll;
        private IUserManagementManger _userManager;
        private IPlatformManager _platformManager;
        private IDeviceManagementManager _deviceManager;
        /// <summary>
        /// Starts as an empty array, so the Concat in OnSubmit works even when loading failed or
        /// was skipped.
        /// </summary>
        private string[] _unlistedTerminalIds = new string[0];

        public ObservableCollection<DependenciesDto> Dependencies { get; private set; }
        
        public event EventHandler DataUpdated;

        public bool IsAssignFeature
        {
            get => DialogTitle == "AssignFeature";
        }

        /// <summary>
        /// The Count check matters because All returns true for an empty list. With zero rows the
        /// header reads false, not true.
        /// </summary>
        public bool IsSelectAll
        {
            get
            {
                return Dependencies.All(c => c.IsChecked) && Dependencies.Count != 0;
            }
            set
            {
                // Both branches set IsChecked on every row. Each row raises its own notice, and
                // then the collection and header are re-announced.
                if (value)
                {
                    foreach (var terminal in Dependencies)
                    {
                        terminal.IsChecked = true;
                    }
                }
                else
                {
                    foreach (var terminal in Dependencies)
                    {
                        terminal.IsChecked = false;
                    }
                }
                OnPropertyChanged(() => Dependencies);
                OnPropertyChanged(() => IsSelectAll);
            }
        }

        /// <summary>
        /// DependenciesDto does not notify this class when a single row is toggled, so this method
        /// lets callers re-evaluate IsSelectAll after such a change.
        /// </summary>
        public void RaiseSelectedAllPropertyChanged()
        {
            OnPropertyChanged(() => IsSelectAll);
        }

        public string Name { get; set; }

        /// <summary>
        /// Only this many devices, starting at offset 0, are loaded. Assigned devices past this
        /// page are carried through _unlistedTerminalIds.
        /// </summary>
        private int _pageSize = 50;

        /// <summary>
        /// Read once per instance, when the field initializer runs before the constructor body.
        /// </summary>
        private bool _isInspectioVersion = AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion;

        public AssignDependenciesDialogViewModel(string userId, string name)
            : base(false)
        {
            _userId = userId;
            Name = name;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _userManager = AppManager.Instance.GetManager<IUserManagementManger>();
            _deviceManager = AppManager.Instance.GetManager<IDeviceManagementManager>();
            Initialize();
        }

        /// <summary>
        /// DialogTitle is read through IsAssignFeature when the dispatched delegate runs, not
        /// during construction, and the constructor never sets it. The dispatcher is used so the
        /// ObservableCollection is filled on the main thread.
        /// </summary>
        private async void Initialize()
        {
            Dependencies = new ObservableCollection<DependenciesDto>();
            await Task.Run(async () =>
            {
                _platformManager.MainDispatcher.Invoke(async () =>
                {
                    try
                    {
                    // In feature mode no rows are added here. Only DataUpdated and the property
                    // notices are raised.
                    if (!IsAssignFeature)
                    {
                        var queryData = (await _deviceManager.FilterData(0, _pageSize, string.Empty)).ToList();
                        // In the inspection version, only devices whose CreateTime is at or after
                        // the cutoff in this line are kept.
                        var devices = !_isInspectioVersion ? queryData : queryData.Where(f => f.CreateTime >= new DateTime(2019, 11, 4));
                        var currentUserDevices = await _userManager.FindUserInfoWithExtend(_userId);
                        if (devices == null) return;
                        
                        foreach (var terminal in devices)
                        {
                            try
                            {
                                // A row starts checked when the user's TerminalIds contains its
                                // id. An exception while building one row is logged, and the loop
                                // continues with the next device.
                                Dependencies.Add(new DependenciesDto(terminal, currentUserDevices.TerminalIds.Any(d => d == terminal.Id)));
                            }
                            catch (Exception e)
                            {
                                Logger.WriteLineError(string.Format("Assign terminal errot happen{0}", e));
                            }
                        }
                        // For example, the user owns A, B and C, and the page lists A and D, so
                        // the unlisted ids are B and C. If the user unchecks A and checks D,
                        // submit sends D, B and C.
                        _unlistedTerminalIds = currentUserDevices.TerminalIds.Where(id => !Dependencies.Any(d => d.Id == id)).ToArray();
                    }
                    DataUpdated?.Invoke(this, new EventArgs());
                    OnPropertyChanged(() => Dependencies);
                    OnPropertyChanged(() => IsSelectAll);
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError(string.Format("Load dependencies error happen{0}", e));
                    }
                });
            });
        }

        protected override void OnSubmit(object obj)
        {
            if (IsAssignFeature)
            {
                // Sends only the ids that are checked now. The dialog completes only when the
                // manager returns true.
                if (_userManager.AssignUserApplicationId(_userId, Dependencies.ToList().Where(c => c.IsChecked).Select(c => c.Id)))
                {
                    UiManager.ShowHintMessage("AssignFeatureSuccessfully");
                    OnExecuteSubmitCommand(obj);
                }
            }
            else
            {
                // AssignUserDevices is called only when at least one row differs from its starting
                // state. If nothing changed, or the call returns false, the dialog closes through
                // OnClosedRequest and no hint is shown.
                if (Dependencies.Any(c => c.IsChanged) && _userManager.AssignUserDevices(_userId, Dependencies.ToList().Where(c => c.IsChecked).Select(c => c.Id).Concat(_unlistedTerminalIds)))
                {
                    UiManager.ShowHintMessage("AssignDeviceSuccessfully");
                    var terminals = "";
                    // Every listed row's name is logged, checked or not, joined with no separator.
                    foreach (var terminal in Dependencies)
                    {
                        terminals += terminal.Name;
                    }
                    Logger.WriteUserOperationLog("Assign terminals named " + terminals + " to user " + Name);
                    OnExecuteSubmitCommand(obj);
                }
                else
                {
                    OnClosedRequest();
                }
            }
        }
    }

    /// <summary>
    /// A single checkable row. It remembers its starting state so the dialog can tell whether
    /// anything was edited.
    /// </summary>
    public class DependenciesDto : ViewModel
    {
        private bool _isChecked;

        private bool _initialIsChecked;

        public string Name
        {
            get; set;
        }

        public string Id
        {
            get; set;
        }

        /// <summary>
        /// Compares the current state with the state at construction, so toggling a row twice makes
        /// IsChanged false again.
        /// </summary>
        public bool IsChanged
        {
            get => !_initialIsChecked.Equals(IsChecked);
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnPropertyChanged(() => IsChecked);
            }
        }

        public string TranslatedName
        {
            get => IUS.Common.Utilities.TranslateHelper.Translate(Name);
        }

        /// <summary>
        /// IsChecked is set through the property, which raises its notice. The same value is then
        /// stored as the baseline.
        /// </summary>
        public DependenciesDto(TerminalModel terminal, bool isChecked)
        {
            Name = terminal.Name;
            Id = terminal.Id;
            IsChecked = isChecked;
            _initialIsChecked = isChecked;
        }
    }
}
