using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client;
using Alsaren.vCloud.Common.Client.Managers;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels
{
#if false // second copy: part 013's WorkOrderViewModel is built
    class WorkOrderViewModel : ModalPageViewModel
    {
        private readonly IWorkOrderManager _workOrderManager;
        private readonly IAccountManager _accountManager;
        private readonly bool _isNew;
        private readonly Managers.Interfaces.Data.WorkOrder _workOrder;

        public string PatientId
        {
            get => _workOrder.IdentityCardId;
            set
            {
                if (_workOrder.IdentityCardId != value)
                {
                    _workOrder.IdentityCardId = value;
                    OnPropertyChanged(() => PatientId);
                }
            }
        }

        public string FirstName
        {
            get => _workOrder.FirstName;
            set
            {
                if(_workOrder.FirstName != value)
                {
                    _workOrder.FirstName = value;
                    OnPropertyChanged(() => FirstName);
                }
            }
        }

        public string LastName
        {
            get => _workOrder.LastName;
            set
            {
                if (_workOrder.LastName != value)
                {
                    _workOrder.LastName = value;
                    OnPropertyChanged(() => LastName);
                }
            }
        }

        public System.DateTime Birthday
        {
            // An unset birthday, DateTime.MinValue, is shown as today. Only the display value
            // changes; the order keeps MinValue until a date is assigned.
            get => (_workOrder.Birthday == System.DateTime.MinValue) ? System.DateTime.Today : _workOrder.Birthday;
            set
            {
                if(_workOrder.Birthday != value)
                {
                    _workOrder.Birthday = value;
                    OnPropertyChanged(() => Birthday);
                    // Age is approximated with 365-day years. For example, 3652 days gives an age
                    // of 10. The constructor computes it the same way for a loaded order.
                    Age = (System.DateTime.Today - Birthday).Days / 365;
                    OnPropertyChanged(() => Age);
                }
            }
        }

        public int Age { get; private set; }

        public IReadOnlyList<GenderType> GenderTypes => new List<GenderType> { GenderType.Unassigned, GenderType.Female, GenderType.Male };

        public GenderType GenderType
        {
            get => _workOrder.GenderType;
            set
            {
                if(_workOrder.GenderType != value)
                {
                    _workOrder.GenderType = value;
                    OnPropertyChanged(() => GenderType);
                }
            }
        }


        public bool ShowFirstName { get; }

        public IReadOnlyList<Managers.Interfaces.Data.OrganizationInfo> Organizations { get; }

        private Managers.Interfaces.Data.OrganizationInfo _selectedOrganization;

        public IList<ExamPackageOptionViewModel> Packages { get; set; } = new List<ExamPackageOptionViewModel>();

        public Managers.Interfaces.Data.OrganizationInfo SelectedOrganization
        {
            get => _selectedOrganization;
            set
            {
                if (_selectedOrganization != value)
                {
                    _selectedOrganization = value;
                    // Clearing the selection to null keeps the previous OrganizationId on the
                    // order and does not reload the dependent lists.
                    if (_selectedOrganization != null)
                    {
                        _workOrder.OrganizationId = _selectedOrganization.Id;
                        LoadAvailableDataByOrganizationId(_selectedOrganization.Id);
                    }
                    OnPropertyChanged(() => SelectedOrganization);
                }
            }
        }

        private Managers.Interfaces.Data.TerminalInfo _selectedTerminal;
        private Managers.Interfaces.Data.LocalUserAddress _selectedDoctor;

        public IReadOnlyList<Managers.Interfaces.Data.TerminalInfo> Terminals { get; set; }

        public Managers.Interfaces.Data.TerminalInfo SelectedTerminal
        {
            get => _selectedTerminal;
            set
            {
                if(_selectedTerminal != value)
                {
                    _selectedTerminal = value;
                    if(_selectedTerminal != null)
                    {
                        _workOrder.TerminalId = _selectedTerminal.Id;
                        _workOrder.TerminalDesc = _selectedTerminal.Description;
                    }
                    OnPropertyChanged(() => SelectedTerminal);
                }
            }
        }

        public IReadOnlyList<Managers.Interfaces.Data.LocalUserAddress> Doctors { get; set; }

        public Managers.Interfaces.Data.LocalUserAddress SelectedDoctor
        {
            get => _selectedDoctor;
            set
            {
                if(_selectedDoctor != value)
                {
                    _selectedDoctor = value;
                    if(_selectedDoctor != null)
                    {
                        _workOrder.DoctorId = _selectedDoctor.Id;
                    }
                    OnPropertyChanged(() => SelectedDoctor);
                }
            }
        }

        public MedicalHistoriesViewModel MedicalHistories { get; }

        public WorkOrderViewModel(Managers.Interfaces.Data.WorkOrder workOrder = null)
        {
            _workOrderManager = AppManager.Instance.GetManager<IWorkOrderManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            Organizations = _accountManager.Organizations.ToList();

            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            var appLanguage = systemManager.GetValue<string>("Language", null);
            // First names are shown only when the stored language setting is "English", compared
            // without regard to case. A missing setting, which defaults to null, hides them.
            ShowFirstName = string.Compare("English", appLanguage, System.StringComparison.OrdinalIgnoreCase) == 0;

            if (workOrder == null)
            {
                workOrder = new Managers.Interfaces.Data.WorkOrder();
                _isNew = true;
            }

            _workOrder = workOrder;
            Age = (System.DateTime.Today - Birthday).Days / 365;

            var selectedOrganization = Organizations.FirstOrDefault(x => x.Id == _workOrder.OrganizationId);
            // If the order's organization is not in the account's list, the first organization is
            // used instead. This assignment writes that organization's Id back into the order and
            // starts the asynchronous load of doctors, packages and terminals.
            SelectedOrganization = selectedOrganization  ?? Organizations.FirstOrDefault();


            // MedicalHistories is created after SelectedOrganization is assigned, so it stays null
            // while that setter runs.
            MedicalHistories = new MedicalHistoriesViewModel(_workOrder);
        }

        /// <summary>
        /// This is async void, called from the SelectedOrganization setter, so callers do not wait
        /// for it. Every failure is logged and swallowed, and IsBusy is cleared in all cases.
        /// Switching organization quickly can start overlapping loads; one whose organization is no
        /// longer selected when a request returns stops there, so it does not overwrite the newer lists.
        /// </summary>
        private async void LoadAvailableDataByOrganizationId(string orgId)
        {
            try
            {
                IsBusy = true;

                var clientMgr = AppManager.Instance.GetManager<IvCloudClientManager>();
                var doctorsResult = await clientMgr.WorkOrderSystem.GetAvailableDoctors(orgId);
                if (orgId != SelectedOrganization?.Id)
                    return;
                Doctors = doctorsResult.ToList();
                OnPropertyChanged(() => Doctors);


                var packageResult = await clientMgr.WorkOrderSystem.GetAvailableExamPackagesAsync(orgId);
                if (orgId != SelectedOrganization?.Id)
                    return;
                var pageckages = new List<ExamPackageOptionViewModel>();
                foreach(var packageOption in Packages)
                {
                    // Handlers are detached from the previous options before the list is replaced,
                    // so options from an earlier organization can no longer add or remove packages
                    // on the order.
                    packageOption.IsSelectedChanged -= OnPackageOptionIsSelectedChanged;
                }
                foreach (var package in packageResult)
                {
                    // IsSelected is set in the object initializer before the handler is attached
                    // below, so pre-selecting packages already on the order raises no event and
                    // does not add them to the order a second time.
                    var packeOption = new ExamPackageOptionViewModel(package)
                    {
                        IsSelected = _workOrder.Packages.Any(x => x.Id == package.Id)
                    };
                    packeOption.IsSelectedChanged += OnPackageOptionIsSelectedChanged;
                    pageckages.Add(packeOption);
                }

                Packages = pageckages;
                OnPropertyChanged(() => Packages);


                // This needs SelectedOrganization to be assigned already. The organization setter
                // stores the field before calling this loader, so the value is set by the time
                // this line runs.
                Terminals = _accountManager.Terminals.Where(x => x.OrganizationId == SelectedOrganization.Id).ToList();
                OnPropertyChanged(() => Terminals);
                var terminal = Terminals.FirstOrDefault(x => x.Id == _workOrder.TerminalId);
                // A terminal stored on the order is kept when it belongs to the new organization.
                // Otherwise the first terminal is chosen. When the list is empty, SelectedTerminal
                // becomes null and the order's terminal fields are left unchanged.
                SelectedTerminal = terminal ?? Terminals.FirstOrDefault();


                var doctor = Doctors.FirstOrDefault(x => x.Id == _workOrder.DoctorId);
                // Doctors follow the same rule: the stored doctor if present, otherwise the first
                // one. With no doctors, the order's DoctorId stays as it was.
                SelectedDoctor = doctor ?? Doctors.FirstOrDefault();
            }
            catch(System.Exception e)
            {
                Logger.WriteLineError($"LoadAvailableExamPackage with organiztion id {orgId}, ex: {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// This keeps the order's package list in step with the option checkboxes. It ignores
        /// senders that are not package options.
        /// </summary>
        private void OnPackageOptionIsSelectedChanged(object sender, Managers.Interfaces.Data.ExamPackage examPackage)
        {
            ExamPackageOptionViewModel packageOption = null;
            if(sender is ExamPackageOptionViewModel)
            {
                packageOption = sender as ExamPackageOptionViewModel;
            }

            if(packageOption != null)
            {
                if (packageOption.IsSelected)
                {
                    _workOrder.AddPackage(examPackage);
                }
                else
                {
                    _workOrder.RemovePackage(examPackage.Id);
                }
            }
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            // Only the last name is required before saving. An empty or null value shows a hint
            // and stops the submit.
            if(string.IsNullOrEmpty(LastName))
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage("PatientNameRequired");
                return;
            }

            Submit();
        }

        /// <summary>
        /// This is async void, so a failed create or update is only logged. The page stays open and
        /// Result is not set to Submit.
        /// </summary>
        private async void Submit()
        {
            try
            {
                IsBusy = true;

                // A new order is created only when no order was passed to the constructor.
                // Otherwise the existing order is updated.
                if (_isNew)
                {
                    await _workOrderManager.CreateAsync(_workOrder);
                }
                else
                {
                    await _workOrderManager.UpdateAsync(_workOrder);
                }

                Result = ModalPageResult.Submit;
                OnClosedRequest();
            }
            catch (System.Exception ex)
            {
                Logger.WriteLineError($"CreateOrUpateWorkOrder ex: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
#endif

    public class MedicalHistoriesViewModel : ViewModel
    {

        public ButtonCommand NewCommand { get; }
        public ButtonCommand EditCommand { get; }
        public ButtonCommand DeleteCommand { get; }
        public ButtonCommand SubmitCommand { get; }
        public ButtonCommand CancelCommand { get; }

        public global::System.Collections.ObjectModel.ObservableCollection<MedicalHistoryViewModel> MedicalHistories { get; }

        private Managers.Interfaces.Data.WorkOrder _workOrder;
        private MedicalHistoryViewModel _selectedMedicalHistory;

        public MedicalHistoryViewModel SelectedMedicalHistory
        {
            get { return _selectedMedicalHistory; }
            set
            {
                if(_selectedMedicalHistory != value)
                {
                    _selectedMedicalHistory = value;
                    OnPropertyChanged(() => SelectedMedicalHistory);

                    // Edit and Delete are enabled only while a history entry is selected. Edit
                    // starts enabled, so it can open the editor with nothing selected.
                    EditCommand.IsEnabled = DeleteCommand.IsEnabled = _selectedMedicalHistory != null;
                }
            }
        }

        private bool _showTempHistoryView;
        public bool ShowTempHistoryView
        {
            get
            {
                return _showTempHistoryView;
            }
            set
            {
                if(_showTempHistoryView != value)
                {
                    _showTempHistoryView = value;
                    OnPropertyChanged(() => ShowTempHistoryView);
                }
            }
        }

        private string _tempMedicalHistory;
        public string TempMedicalHistory
        {
            get => _tempMedicalHistory;
            set
            {
                if (_tempMedicalHistory != value)
                {
                    _tempMedicalHistory = value;
                    OnPropertyChanged(() => TempMedicalHistory);
                }
            }
        }

        private string _newOrEditTitle;
        public string NewOrEditTitle
        {
            get => _newOrEditTitle;
            set
            {
                if(_newOrEditTitle != value)
                {
                    _newOrEditTitle = value;
                    OnPropertyChanged(() => NewOrEditTitle);
                }
            }
        }

        public MedicalHistoriesViewModel(Managers.Interfaces.Data.WorkOrder workOrder)
        {
            _workOrder = workOrder;

            MedicalHistories = new global::System.Collections.ObjectModel.ObservableCollection<MedicalHistoryViewModel>();
            foreach (var medical in workOrder.MedicalHistories)
            {
                MedicalHistories.Add(new MedicalHistoryViewModel(medical));
            }

            NewCommand = new ButtonCommand(OnExecuteNew, "New", null);
            EditCommand = new ButtonCommand(OnExecuteEdit, "Edit", null);
            DeleteCommand = new ButtonCommand(OnExecuteDelete, "Delete", null) { IsEnabled = false };
            SubmitCommand = new ButtonCommand(OnExecuteSubmit, "Submit", null);
            CancelCommand = new ButtonCommand(OnExecuteCancel, "Cancel", null);
        }

        private void OnExecuteCancel(object obj)
        {

            TempMedicalHistory = string.Empty;
            ShowTempHistoryView = false;

        }

        private void OnExecuteSubmit(object obj)
        {
            // The mode is chosen by comparing with the title set by New or Edit. A title that was
            // never set follows the edit path.
            if (NewOrEditTitle == "New")
            {
                var newOne = new Managers.Interfaces.Data.MedicalHistory
                {
                    Description = TempMedicalHistory
                };

                // A new entry is added both to the order and to the bound collection, so the saved
                // data and the list on screen stay the same.
                _workOrder.AddMedicalHistory(newOne);
                MedicalHistories.Add(new MedicalHistoryViewModel(newOne));
            }
            else
            {
                if (SelectedMedicalHistory != null)
                {
                    // An edit writes straight into the order's MedicalHistory through the wrapper.
                    // The editor view stays open after submitting; only Cancel closes it.
                    SelectedMedicalHistory.Content = TempMedicalHistory;
                }
            }
        }

        private void OnExecuteDelete(object obj)
        {
            if(SelectedMedicalHistory != null)
            {
                // The entry is removed from the order by Id before it is removed from the view
                // list. Selection is then cleared, which disables Edit and Delete.
                _workOrder.RemoveMedicalHistory(SelectedMedicalHistory.Id);
                MedicalHistories.Remove(SelectedMedicalHistory);
                SelectedMedicalHistory = null;
            }
        }

        private void OnExecuteEdit(object obj)
        {
            NewOrEditTitle = "Edit";
            ShowTempHistoryView = true;
        }

        private void OnExecuteNew(object o)
        {
            NewOrEditTitle = "New";
            ShowTempHistoryView = true;
        }
    }

    public class MedicalHistoryViewModel : ViewModel
    {
        /// <summary>
        /// This wraps the order's own MedicalHistory object, so changes to Content are applied to
        /// the order directly.
        /// </summary>
        private Managers.Interfaces.Data.MedicalHistory _medicalHistory;

        public string Id => _medicalHistory.Id;
        public global::System.DateTime CreateTime => _medicalHistory.CreateTime;

        public string Content
        {
            get => _medicalHistory.Description;
            set
            {
                if(_medicalHistory.Description != value)
                {
                    _medicalHistory.Description = value;
                    OnPropertyChanged(() => Content);
                }
            }
        }

        public MedicalHistoryViewModel(Managers.Interfaces.Data.MedicalHistory medicalHistory)
        {
            _medicalHistory = medicalHistory;
        }
    }

    public class ExamPackageOptionViewModel : ViewModel
    {
        private readonly Managers.Interfaces.Data.ExamPackage _examPackage;

        public event global::System.EventHandler<Managers.Interfaces.Data.ExamPackage> IsSelectedChanged;

        public string Id => _examPackage.Id;
        public string ItemsDescription { get; }

        private bool _isSelected;
        public bool IsSelected 
        { 
            get => _isSelected;
            set
            {
                if(_isSelected != value)
                {
                    _isSelected = value;
                    // This raises only IsSelectedChanged, not PropertyChanged, so the subscriber
                    // can update the order's package list.
                    OnIsSelectedChanged(_examPackage);
                }
            } 
        }

        public ExamPackageOptionViewModel(Managers.Interfaces.Data.ExamPackage examPackage)
        {
            _examPackage = examPackage;

            this.Description = examPackage.Description;

            var sb = new global::System.Text.StringBuilder();
            foreach (var item in examPackage.Items)
            {
                sb.Append(item.Description);
                sb.Append(",");
            }
            // Item descriptions are joined with commas. For example, items "A" and "B" give "A,B".
            // Only trailing commas are trimmed, and an empty item list gives an empty string.
            ItemsDescription = sb.ToString().TrimEnd(',');
        }

        protected virtual void OnIsSelectedChanged(Managers.Interfaces.Data.ExamPackage e)
        {
            IsSelectedChanged?.Invoke(this, e);
        }
    }
}
