/*
 * View model behind the assigned-terminals filter panel. It keeps pickable organization, terminal,
 * lower-hospital and doctor options, plus keyword, paging and time-range values that live in the
 * injected IAssignedTerminalsFilter. Options arrive from the filter's collection-changed events,
 * from the screenshot-record event of the AssignTerminal manager, and from SetFilterInfos, which
 * loads hospitals from the current account and experts from the remote-diagnosis manager. Every
 * option's IsSelected change leads to a SetSelected* method that rebuilds a "；"-joined summary
 * string and the matching select-all flag. That rebuild only happens for the StandAlone login
 * source and while _raiseOptionPropertyChanged is true.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    public class AssignedTerminalsFilterViewModel : ViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Summary of the selected organization descriptions, joined with "；" by
        /// SetSelectedOrganizations; the next two fields do the same for terminals and
        /// positive/negative.
        /// </summary>
        private string _selectedOrganizations;
        private string _selectedTerminals;
        private string _selectedPositiveOrNegative;
        private bool _selectAllTerminals;
        private bool _selectAllOrganizations;
        private bool _selectBothPositiveAndNegative;
        /// <summary>
        /// Guard read by every SetSelected* method; the select-all setters clear it while they flip
        /// each option, so per-option change events do not rebuild the summary once per item.
        /// </summary>
        private bool _raiseOptionPropertyChanged;
        private string _searchOrganizationText;
        private string _searchTerminalText;
        private string _searchOptionText;
        private string _selectedHospitals;
        private bool _selectedAllHospitals;
        private string _selectedDoctors;
        private bool _positiveFilterVisibility;
        public DataStatisticsType _dataStatisticsType;
        public readonly IExamRecordManager _examRecordManager;
        private bool _selectedAllDoctors;
        private List<OrganizationInfo> OldOrganizationInfos; //用来保存上一个机构的信息
        /// <summary>
        /// Organizations currently offered through Filter.OrganizationOptionsChanged;
        /// OnScreenshotRecordChanged keeps any option listed here even when it has no screenshot
        /// records.
        /// </summary>
        private readonly List<OrgainzationOption> _filterOrganizationOptions = new List<OrgainzationOption>();

        /// <summary>
        /// Raised by OnExecuteResetCommand with index 0 so a listener can move its
        /// positive/negative choice back to the first entry.
        /// </summary>
        public event EventHandler<int> OnSelectedPositiveItemIndexChage;

        /// <summary>
        /// The constructor sets this to false and copies it to the exam record manager; the setter
        /// itself only stores the value and notifies.
        /// </summary>
        public bool PositiveFilterVisibility
        {
            get => _positiveFilterVisibility;
            set
            {
                if (_positiveFilterVisibility != value)
                {
                    _positiveFilterVisibility = value;
                    OnPropertyChanged(() => PositiveFilterVisibility);
                }
            }
        }

        /// <summary>
        /// Backing store for Keyword, StartIndex, StartTime and EndTime; those properties read and
        /// write straight through to it.
        /// </summary>
        protected IAssignedTerminalsFilter Filter { get; }

        /// <summary>
        /// The Keyword, StartIndex and StartTime setters compare against the value stored in
        /// Filter, so assigning an unchanged value raises no notification.
        /// </summary>
        public string Keyword
        {
            get => Filter.Keyword;
            set
            {
                if (Filter.Keyword != value)
                {
                    Filter.Keyword = value;
                    OnPropertyChanged(() => Keyword);
                }
            }
        }

        public int StartIndex
        {
            get => Filter.StartIndex;
            set
            {
                if (Filter.StartIndex != value)
                {
                    Filter.StartIndex = value;
                    OnPropertyChanged(() => StartIndex);
                }
            }
        }

        public DateTime StartTime
        {
            get => Filter.StartTime;
            set
            {
                if (Filter.StartTime != value)
                {
                    Filter.StartTime = value;
                    OnPropertyChanged(() => StartTime);
                }
            }
        }

        /// <summary>
        /// The stored end time is pushed to the last second of the day given.
        /// </summary>
        public DateTime EndTime
        {
            get => Filter.EndTime;
            set
            {
                if (Filter.EndTime != value)
                {
                    // The offset is added to whatever time the value carries: a midnight value
                    // becomes 23:59:59 of that day. The comparison above is made against this
                    // extended value, so assigning the same midnight date again still writes and
                    // notifies.
                    Filter.EndTime = value.AddHours(23).AddMinutes(59).AddSeconds(59);
                    OnPropertyChanged(() => EndTime);
                }
            }
        }

        //机构
        public ObservableCollection<OrganizationOptionViewModel> OrganizationOptions { get; }

        /// <summary>
        /// Holds the same instances as OrganizationOptions, narrowed by SearchOrganizationText, so
        /// ticking an item here changes the underlying option. Every add and remove path updates
        /// both lists.
        /// </summary>
        public ObservableCollection<OrganizationOptionViewModel> FilteredOrganizationOptions { get; }

        public ObservableCollection<TerminalOptionViewModel> FilteredTerminalOptions { get; }

        public ObservableCollection<PositiveInfo> FilteredPositiveOptions { get; }

        protected ObservableCollection<PositiveOptionViewModel> PositiveOptions { get; }

        /// <summary>
        /// Unlike the properties above, these summary setters notify on every assignment, even when
        /// the text is unchanged.
        /// </summary>
        public string SelectedOrganizations
        {
            get => _selectedOrganizations;
            set
            {
                _selectedOrganizations = value;
                OnPropertyChanged(() => SelectedOrganizations);
            }
        }

        public ObservableCollection<TerminalOptionViewModel> TerminalOptions { get; }

        public string SelectedTerminals
        {
            get => _selectedTerminals;
            set
            {
                _selectedTerminals = value;
                OnPropertyChanged(() => SelectedTerminals);
            }
        }

        public string SelectedPositiveOrNegative
        {
            get => _selectedPositiveOrNegative;
            set
            {
                _selectedPositiveOrNegative = value;
                OnPropertyChanged(() => SelectedPositiveOrNegative);
            }
        }

        public string SelectedHospitals
        {
            get => _selectedHospitals;
            set
            {
                _selectedHospitals = value;
                OnPropertyChanged(() => SelectedHospitals);
            }
        }

        public string SelectedDoctors
        {
            get => _selectedDoctors;
            set
            {
                _selectedDoctors = value;
                OnPropertyChanged(() => SelectedDoctors);
            }
        }

        public ButtonCommand ResetCommand { get; }
        /// <summary>
        /// Closing only hides the panel by clearing IsVisible; the filter values stay as they are.
        /// </summary>
        public ICommand CloseFilterCommand { get; }


        /// <summary>
        /// Select-all pushes its value onto every terminal in TerminalOptions, including ones
        /// hidden by the current search text.
        /// </summary>
        public bool SelectAllTerminals
        {
            get => _selectAllTerminals;
            set
            {
                if (_selectAllTerminals != value)
                {
                    // With the guard off, each option's IsSelected change still reaches
                    // TerminalPropertyChanged, but SetSelectedTerminals returns at once. After the
                    // loop, one call rebuilds the summary.
                    _raiseOptionPropertyChanged = false;
                    _selectAllTerminals = value;

                    foreach (TerminalOptionViewModel option in TerminalOptions)
                        option.IsSelected = value;


                    OnPropertyChanged(() => SelectAllTerminals);
                    _raiseOptionPropertyChanged = true;
                    SetSelectedTerminals();
                }
            }
        }

        /// <summary>
        /// Same pattern as SelectAllTerminals, but applied to every organization. It then rebuilds
        /// both the organization and the terminal summaries.
        /// </summary>
        public bool SelectAllOrganizations
        {
            get => _selectAllOrganizations;
            set
            {
                if (_selectAllOrganizations != value)
                {
                    _raiseOptionPropertyChanged = false;
                    _selectAllOrganizations = value;

                    foreach (OrganizationOptionViewModel option in OrganizationOptions)
                        option.IsSelected = value;


                    OnPropertyChanged(() => SelectAllOrganizations);
                    _raiseOptionPropertyChanged = true;
                    SetSelectedOrganizations();
                    SetSelectedTerminals();
                }
            }
        }

        /// <summary>
        /// Same pattern for the lower hospitals loaded by SetFilterInfos.
        /// </summary>
        public bool SelectedAllHospitals
        {
            get => _selectedAllHospitals;
            set
            {
                if (_selectedAllHospitals != value)
                {
                    _raiseOptionPropertyChanged = false;
                    _selectedAllHospitals = value;

                    foreach (HospitalOptionViewModel option in LowerHospitalOptions)
                        option.IsSelected = value;


                    OnPropertyChanged(() => SelectedAllHospitals);
                    _raiseOptionPropertyChanged = true;
                    SetSelectedHospitals();
                }
            }
        }

        /// <summary>
        ///     全选专家
        /// </summary>
        public bool SelectedAllDoctors
        {
            get => _selectedAllDoctors;
            set
            {
                if (_selectedAllDoctors != value)
                {
                    // Same pattern for the experts in DoctorOption.
                    _raiseOptionPropertyChanged = false;
                    _selectedAllDoctors = value;
                    foreach (DoctorOptionViewModel option in DoctorOption)
                        option.IsSelected = value;


                    OnPropertyChanged(() => SelectedAllDoctors);
                    _raiseOptionPropertyChanged = true;
                    SetSelectedDoctors();
                }
            }
        }

        /// <summary>
        /// Case-insensitive substring search on Description. For example, " Ab " becomes "ab" and
        /// matches "Lab A". Empty or whitespace text becomes "", which every description contains,
        /// so the full list comes back.
        /// </summary>
        public string SearchOrganizationText
        {
            get => _searchOrganizationText;
            set
            {
                if (_searchOrganizationText != value)
                {
                    _searchOrganizationText = value;
                    string searchStr = string.IsNullOrWhiteSpace(_searchOrganizationText)
                        ? ""
                        : _searchOrganizationText.Trim().ToLower();
                    IEnumerable<OrganizationOptionViewModel> collections = OrganizationOptions.Where(c =>
                        c.Description.ToLower().Contains(searchStr));
                    // The filtered list is rebuilt in the same order as OrganizationOptions rather
                    // than edited in place.
                    FilteredOrganizationOptions.Clear();

                    foreach (OrganizationOptionViewModel item in collections)
                        FilteredOrganizationOptions.Add(item);


                    OnPropertyChanged(() => FilteredOrganizationOptions);
                    OnPropertyChanged(() => SearchOrganizationText);
                }
            }
        }

        /// <summary>
        /// Same search logic as SearchOrganizationText, applied to TerminalOptions and
        /// FilteredTerminalOptions.
        /// </summary>
        public string SearchTerminalText
        {
            get => _searchTerminalText;
            set
            {
                if (_searchTerminalText != value)
                {
                    _searchTerminalText = value;
                    string searchStr = string.IsNullOrWhiteSpace(_searchTerminalText)
                        ? ""
                        : _searchTerminalText.Trim().ToLower();
                    IEnumerable<TerminalOptionViewModel> collections = TerminalOptions.Where(c =>
                        c.Description.ToLower().Contains(searchStr));
                    FilteredTerminalOptions.Clear();

                    foreach (TerminalOptionViewModel item in collections)
                        FilteredTerminalOptions.Add(item);


                    OnPropertyChanged(() => FilteredTerminalOptions);
                    OnPropertyChanged(() => SearchTerminalText);
                }
            }
        }

        /// <summary>
        /// Wraps the public field _dataStatisticsType; a direct write to that field raises no
        /// notification.
        /// </summary>
        public DataStatisticsType DataStatisticsType
        {
            get => _dataStatisticsType;
            set
            {
                if (_dataStatisticsType != value)
                {
                    _dataStatisticsType = value;
                    OnPropertyChanged(() => DataStatisticsType);
                }
            }
        }

        //下级医院
        public ObservableCollection<HospitalOptionViewModel> LowerHospitalOptions { get; }

        //可以会诊的所有专家
        public ObservableCollection<DoctorOptionViewModel> DoctorOption { get; }

        #region 外部接口

        /// <summary>
        /// The constructor resolves the managers through AppManager, creates every option
        /// collection, subscribes to the filter and screenshot events, and then calls
        /// filter.Reset().
        /// </summary>
        public AssignedTerminalsFilterViewModel(IAssignedTerminalsFilter filter)
        {
            // Set before _examRecordManager is fetched; the assignment on the next line then
            // copies this value to the manager.
            PositiveFilterVisibility = false;
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _examRecordManager.PositiveFilterVisibility = PositiveFilterVisibility;
            // Starts true so selection changes made after construction rebuild the summaries.
            _raiseOptionPropertyChanged = true;
            Filter = filter;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            ResetCommand = new ButtonCommand(OnExecuteResetCommand, "Reset");
            CloseFilterCommand = new RelayCommand(() => { IsVisible = false; });
            OrganizationOptions = new ObservableCollection<OrganizationOptionViewModel>();
            TerminalOptions = new ObservableCollection<TerminalOptionViewModel>();
            PositiveOptions = new ObservableCollection<PositiveOptionViewModel>();
            LowerHospitalOptions = new ObservableCollection<HospitalOptionViewModel>();
            DoctorOption = new ObservableCollection<DoctorOptionViewModel>();

            FilteredOrganizationOptions = new ObservableCollection<OrganizationOptionViewModel>();
            FilteredTerminalOptions = new ObservableCollection<TerminalOptionViewModel>();
            FilteredPositiveOptions = new ObservableCollection<PositiveInfo>();


            // The handlers are attached before filter.Reset(), so any option changes that Reset
            // reports are already handled.
            Filter.OrganizationOptionsChanged += OnOrganizationOptionsChanged;
            Filter.TerminalOptionsChanged += OnTerminalOptionsChanged;
            _vCloudClientManager.AssignTerminal.ScreenshotRecordChanged += OnScreenshotRecordChanged;
            filter.Reset();
        }

        /// <summary>
        /// Keeps OrganizationOptions in step with the organizations that have screenshot records:
        /// options that were in the previous result but not the new one are dropped unless the filter
        /// still offers them, new ones are added. The lists are changed on the main dispatcher.
        /// </summary>
        private void OnScreenshotRecordChanged(object sender, EventArgs e)
        {
            try
            {
                // The organization lookup runs on the calling thread; only the collection changes
                // below are marshalled to the main dispatcher.
                List<OrganizationInfo> newOrganizationInfos = _vCloudClientManager.FindScreenshotOrganization();
                _platformManager.MainDispatcher.Invoke(new Action(() =>
                {
                    // On the first call there is no previous result, so nothing is removed and
                    // every organization returned is added. Example: previous {1,2}, new {2,3},
                    // none offered by the filter, so option 1 is removed and option 3 is added.
                    if (OldOrganizationInfos != null)
                        foreach (OrganizationInfo oldOrganizationInfo in OldOrganizationInfos)
                        {
                            OrganizationOptionViewModel item = OrganizationOptions.FirstOrDefault(x => x.Id == oldOrganizationInfo.Id);
                            OrganizationInfo newItem = newOrganizationInfos.FirstOrDefault(x => x.Id == oldOrganizationInfo.Id);
                            // Removal also needs the option to still be in the list, so one already
                            // removed through OnOrganizationOptionsChanged is skipped, and the
                            // organization not to be offered by the filter.
                            if (item != null && newItem == null &&
                                !_filterOrganizationOptions.Any(x => x.Id == oldOrganizationInfo.Id))
                            {
                                item.PropertyChanged -= OrganizationPropertyChanged;
                                OrganizationOptions.Remove(item);
                                FilteredOrganizationOptions.Remove(item);
                            }
                        }

                    // Organizations are matched by Id, so one already present, from either source,
                    // is not added twice.
                    foreach (OrganizationInfo organizationInfo in newOrganizationInfos)
                    {
                        OrganizationOptionViewModel item =
                            OrganizationOptions.FirstOrDefault(x => x.Id == organizationInfo.Id);
                        if (item == null)
                        {
                            OrganizationOptionViewModel target =
                                new OrganizationOptionViewModel(new OrgainzationOption(organizationInfo));
                            target.PropertyChanged += OrganizationPropertyChanged;
                            // A "NotSet" description is replaced by its translated text; other
                            // descriptions are shown as they are.
                            if (target.Description == "NotSet") target.Description = TranslateHelper.Translate(target.Description);
                            OrganizationOptions.Add(target);
                            FilteredOrganizationOptions.Add(target);
                        }
                    }

                    // Stored so the next call knows which options this method added and may
                    // remove.
                    OldOrganizationInfos = newOrganizationInfos;
                }));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"AssignedTerminalsFilterViewModel OnScreenshotRecordChanged() error:{ex}");
            }
        }

        #endregion
        
        /// <summary>
        ///     设置筛选框中的可筛选项
        /// </summary>
        public async void SetFilterInfos()
        {
            // This is async void, so callers cannot await it or see its errors; any exception
            // here, including from the expert request, is logged and swallowed.
            try
            {
                // 设置筛选医院
                IEnumerable<HospitalInfo> lowerHospitalInfos =
                    AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.HospitalInfo.LowerHospitals;

                // The account manager is looked up a second time for the hospital Id, which is
                // sent with the experts request.
                string hospitalId = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.HospitalInfo
                    .Id;
                // The experts are awaited before any option is added, so hospitals and doctors
                // appear together.
                IEnumerable<UserProfile> doctorInfos =
                    await _vCloudClientManager.RemoteDiagnosis.GetExpertsAsync(hospitalId);

                // Options are appended to the existing collections without clearing them first.
                foreach (HospitalInfo hospitalInfo in lowerHospitalInfos)
                {
                    HospitalOptionViewModel hospitalOption = new HospitalOptionViewModel(
                        new HospitalOption(hospitalInfo))
                    {
                        Id = hospitalInfo.Id
                    };

                    // Each option is wired to rebuild SelectedHospitals whenever its IsSelected
                    // changes.
                    hospitalOption.PropertyChanged += Hospital_PropertyChanged;
                    if (hospitalOption.Description == "NotSet")
                        hospitalOption.Description = TranslateHelper.Translate(hospitalOption.Description);
                    LowerHospitalOptions.Add(hospitalOption);
                }

                // 设置筛选专家
                foreach (UserProfile doctorInfo in doctorInfos)
                {
                    DoctorOptionViewModel doctorOptionViewModel = new DoctorOptionViewModel(
                        new DoctorOption(doctorInfo))
                    {
                        Id = doctorInfo.Id
                    };

                    doctorOptionViewModel.PropertyChanged += Doctor_PropertyChanged;
                    if (doctorOptionViewModel.Description == "NotSet")
                        doctorOptionViewModel.Description = TranslateHelper.Translate(doctorOptionViewModel.Description);
                    DoctorOption.Add(doctorOptionViewModel);
                }

                // The select-all setters only act when the value changes. The backing fields start
                // false, so a first call selects every hospital and doctor option and builds both
                // summaries.
                SelectedAllHospitals = true;
                SelectedAllDoctors = true;
            }
            catch (Exception e)
            {
                Logger.WriteLineError("AssignedTerminalsFilterViewModel.SetFilterInfos()" + e);
            }
        }

        private void Doctor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof yields just "IsSelected", so comparing with the hospital type's member still
            // matches a doctor option's IsSelected change.
            if (e.PropertyName == nameof(HospitalOptionViewModel.IsSelected)) SetSelectedDoctors();
        }

        private void Hospital_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(HospitalOptionViewModel.IsSelected)) SetSelectedHospitals();
        }


        /// <summary>
        /// The wrapped properties read from Filter, so after Filter.Reset() each one is notified
        /// explicitly to refresh bindings. Option selections and search texts are not touched here.
        /// </summary>
        protected virtual void OnExecuteResetCommand(object o)
        {
            Filter.Reset();
            OnPropertyChanged(() => Keyword);
            OnPropertyChanged(() => StartTime);
            OnPropertyChanged(() => EndTime);
            OnPropertyChanged(() => StartIndex);
            OnSelectedPositiveItemIndexChage?.Invoke(this, 0);
        }

        #region UI作为容器时的相关表现

        /// <summary>
        /// Removals are handled before additions. Each item is processed in its own synchronous
        /// dispatcher call, and options are matched by Id.
        /// </summary>
        private void OnTerminalOptionsChanged(object sender, CollectionChangedArgs<TerminalOption> args)
        {
            try
            {
                if (args.RemovedItems != null)
                {
                    foreach (TerminalOption item in args.RemovedItems)
                        _platformManager.MainDispatcher.Invoke(new Action(() =>
                        {
                            TerminalOptionViewModel target = TerminalOptions.FirstOrDefault(x => x.Id == item.Id);
                            if (target != null)
                            {
                                target.PropertyChanged -= TerminalPropertyChanged;
                                TerminalOptions.Remove(target);
                                FilteredTerminalOptions.Remove(target);
                            }
                        }));
                }

                if (args.AddedItems != null)
                {
                    foreach (TerminalOption item in args.AddedItems)
                        _platformManager.MainDispatcher.Invoke(new Action(() =>
                        {
                            TerminalOptionViewModel target = TerminalOptions.FirstOrDefault(x => x.Id == item.Id);
                            // An added terminal whose Id is already listed is ignored, so the
                            // existing option keeps its selection.
                            if (target == null)
                            {
                                target = new TerminalOptionViewModel(item);
                                target.PropertyChanged += TerminalPropertyChanged;
                                TerminalOptions.Add(target);
                                FilteredTerminalOptions.Add(target);
                            }
                        }));
                }

                // Called on the thread that raised the event, after all dispatcher calls above
                // have completed.
                SetSelectedTerminals();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"AssignedTerminalsFilterViewModel.OnTerminalOptionsChanged() error{e}");
            }
        }

        /// <summary>
        /// Mirrors OnTerminalOptionsChanged, but also records the offered organizations in
        /// _filterOrganizationOptions and then reconciles them with the screenshot organizations.
        /// </summary>
        private void OnOrganizationOptionsChanged(object sender, CollectionChangedArgs<OrgainzationOption> args)
        {
            try
            {
                if (args.RemovedItems != null)
                {
                    foreach (OrgainzationOption item in args.RemovedItems)
                        _platformManager.MainDispatcher.Invoke(new Action(() =>
                        {
                            // RemoveAll drops every entry with this Id, including ones added more
                            // than once by repeated add events.
                            _filterOrganizationOptions.RemoveAll(x => x.Id == item.Id);
                            OrganizationOptionViewModel target = OrganizationOptions.FirstOrDefault(x => x.Id == item.Id);
                            if (target != null)
                            {
                                target.PropertyChanged -= OrganizationPropertyChanged;
                                OrganizationOptions.Remove(target);
                                FilteredOrganizationOptions.Remove(target);
                            }
                        }));
                }

                if (args.AddedItems != null)
                {
                    foreach (OrgainzationOption item in args.AddedItems)
                        _platformManager.MainDispatcher.Invoke(new Action(() =>
                        {
                            // Added before the list check, so the offer is recorded even when the
                            // option already exists through the screenshot path.
                            _filterOrganizationOptions.Add(item);
                            OrganizationOptionViewModel target = OrganizationOptions.FirstOrDefault(x => x.Id == item.Id);
                            if (target == null)
                            {
                                target = new OrganizationOptionViewModel(item);
                                target.PropertyChanged += OrganizationPropertyChanged;
                                if (target.Description == "NotSet") target.Description = TranslateHelper.Translate(target.Description);
                                OrganizationOptions.Add(target);
                                FilteredOrganizationOptions.Add(target);
                            }
                        }));
                }

                // Re-merges the screenshot organizations after the filter change. An organization
                // the filter just removed, but which still has screenshot records, is therefore
                // added back.
                OnScreenshotRecordChanged(null, EventArgs.Empty);
                // The summary is rebuilt on the main dispatcher, after all collection changes have
                // been queued and run.
                _platformManager.MainDispatcher.Invoke(new Action(SetSelectedOrganizations));
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"AssignedTerminalsFilterViewModel. OnOrganizationOptionsChanged() error{e}");
            }
        }

        private void OrganizationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(OrganizationOptionViewModel.IsSelected)) SetSelectedOrganizations();
        }

        /// <summary>
        /// Builds the joined description text of the selected options. For example, selected "A"
        /// and "B" give "A；B", and none selected gives "".
        /// </summary>
        private void SetSelectedOrganizations()
        {
            try
            {
                if (_platformManager.LoginSource == LoginSource.StandAlone && _raiseOptionPropertyChanged)
                {
                    IEnumerable<string> orgValues = OrganizationOptions.Where(o => o.IsSelected)
                        .Select(o => o.Description);
                    SelectedOrganizations = string.Join("；", orgValues);

                    if (OrganizationOptions.Count > 0)
                    {
                        // The field is written directly instead of through the setter, which would
                        // push the value back onto every option. With no options, the flag keeps
                        // its previous value.
                        _selectAllOrganizations = OrganizationOptions.All(o => o.IsSelected);
                        OnPropertyChanged(() => SelectAllOrganizations);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"AssignedTerminalsFilterViewModel. SetSelectedOrganizations() error{e}");
            }
        }

        /// <summary>
        /// Same steps as SetSelectedOrganizations, applied to TerminalOptions and
        /// SelectAllTerminals.
        /// </summary>
        private void SetSelectedTerminals()
        {
            try
            {
                if (_platformManager.LoginSource == LoginSource.StandAlone && _raiseOptionPropertyChanged)
                {
                    IEnumerable<string> termValues = TerminalOptions.Where(o => o.IsSelected).Select(o => o.Description);
                    SelectedTerminals = string.Join("；", termValues);

                    if (TerminalOptions.Count > 0)
                    {
                        _selectAllTerminals = TerminalOptions.All(t => t.IsSelected);
                        OnPropertyChanged(() => SelectAllTerminals);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"AssignedTerminalsFilterViewModel. SetSelectedTerminals() error{e}");
            }
        }

        /// <summary>
        /// Same steps for the lower hospitals and the SelectedAllHospitals flag.
        /// </summary>
        private void SetSelectedHospitals()
        {
            try
            {
                if (_platformManager.LoginSource == LoginSource.StandAlone && _raiseOptionPropertyChanged)
                {
                    IEnumerable<string> values =
                        LowerHospitalOptions.Where(o => o.IsSelected).Select(o => o.Description);
                    SelectedHospitals = string.Join("；", values);
                    if (LowerHospitalOptions.Count > 0)
                    {
                        _selectedAllHospitals = LowerHospitalOptions.All(o => o.IsSelected);
                        OnPropertyChanged(() => SelectedAllHospitals);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError("AssignedTerminalsFilterViewModel.SetSelectedHospitals(),error:" + e);
            }
        }

        /// <summary>
        /// Same steps for the experts and the SelectedAllDoctors flag.
        /// </summary>
        private void SetSelectedDoctors()
        {
            try
            {
                if (_platformManager.LoginSource == LoginSource.StandAlone && _raiseOptionPropertyChanged)
                {
                    IEnumerable<string> values = DoctorOption.Where(o => o.IsSelected).Select(o => o.Description);
                    SelectedDoctors = string.Join("；", values);
                    if (DoctorOption.Count > 0)
                    {
                        _selectedAllDoctors = DoctorOption.All(o => o.IsSelected);
                        OnPropertyChanged(() => SelectedAllDoctors);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError("AssignedTerminalsFilterViewModel.SetSelectedDoctors(),error:" + e);
            }
        }

        private void TerminalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TerminalOptionViewModel.IsSelected)) SetSelectedTerminals();
        }

        /// <summary>
        /// Only the two filter handlers are detached, and only for the StandAlone login source.
        /// </summary>
        protected override void DoDispose()
        {
            if (_platformManager.LoginSource == LoginSource.StandAlone)
            {
                Filter.OrganizationOptionsChanged -= OnOrganizationOptionsChanged;
                Filter.TerminalOptionsChanged -= OnTerminalOptionsChanged;
            }
        }

        #endregion
    }
}
