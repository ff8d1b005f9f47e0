/*
 * Backs the modal dialog that creates or edits one work order. Each patient field writes straight
 * into the wrapped model and raises change notification, and organization, terminal, doctor and
 * package choices are written into the model as they change. Choosing an organization, including
 * the initial one set by the constructor, starts an asynchronous load of that site's doctors and
 * exam packages, then fills the terminal list and default selections. Submit requires a last name,
 * then creates the model if the dialog was opened without one or updates it otherwise, and closes
 * only when that call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Protocol.Infrastructures;
using WorkOrder = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder;

namespace Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels
{
    internal class WorkOrderViewModel : ModalPageViewModel
    {
        public string PatientId
        {
            get
            {
                return _workOrder.IdentityCardId;                
            }

            set
            {
                // An equal value is ignored, so rebinding the same text raises no notification;
                // the same pattern holds for the other patient fields.
                if (_workOrder.IdentityCardId != value)
                {
                    _workOrder.IdentityCardId = value;
                    
                    OnPropertyChanged(() => PatientId);
                }
            }
        }

        public string FirstName
        {
            get
            {
                return _workOrder.FirstName;
            }

            set
            {
                if (_workOrder.FirstName != value)
                {
                    _workOrder.FirstName = value;

                    OnPropertyChanged(() => FirstName);
                }
            }
        }

        public string LastName
        {
            get
            {
                return _workOrder.LastName;
            }

            set
            {
                if (_workOrder.LastName != value)
                {
                    _workOrder.LastName = value;

                    OnPropertyChanged(() => LastName);
                }
            }
        }

        public DateTime Birthday
        {
            get
            {
                // An unset birthday (DateTime.MinValue) is shown as today, so a new record opens
                // on today's date with an age of 0.
                if (_workOrder.Birthday == DateTime.MinValue)
                {
                    return DateTime.Today;
                }
                return _workOrder.Birthday;
            }

            set
            {
                if (_workOrder.Birthday != value)
                {
                    _workOrder.Birthday = value;

                    // Age is recomputed from the stored birthday as whole days divided by 365 with
                    // integer division; a birthday 10,000 days before today gives 27. Age has no
                    // public setter, so it is notified here by hand.
                    OnPropertyChanged(() => Birthday);
                    //修改一個屬性連帶修改另外一個
                    Age = (DateTime.Today - Birthday).Days/365;
                    OnPropertyChanged(() => Age);
                }
            }
        }

        public int Age { get; private set; }

        /// <summary>
        /// Each get builds a new list in this fixed order.
        /// </summary>
        public IReadOnlyList<GenderType> GenderTypes => new List<GenderType>()
        {
            GenderType.Male,
            GenderType.Uknown,
            GenderType.Female
        };

        public GenderType GenderType
        {
            get
            {
                return _workOrder.GenderType;
            }

            set
            {
                if (_workOrder.GenderType != value)
                {
                    _workOrder.GenderType = value;

                    OnPropertyChanged(() => GenderType);
                }
            }
        }


        public bool ShowFirstName { get; }

        public IReadOnlyList<OrganizationInfo> Organizations { get; }
        
        #region ctor
        public WorkOrderViewModel(Managers.Interfaces.Data.WorkOrder workOrder = null)
        {
            Packages = new List<ExamPackageOptionViewModel>();
            _workOrderManager = AppManager.Instance.GetManager<IWorkOrderManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            Organizations = _accountManager.Organizations.ToList();
            var language = AppManager.Instance.GetManager<ISystemManager>().GetValue<string>("Language", null);
            // The first name field is shown only for English, matching the list row's name format.
            ShowFirstName = string.Compare("English", language, StringComparison.OrdinalIgnoreCase) == 0;

            // No model means a new record, and _isNew routes Submit to CreateAsync instead of
            // UpdateAsync.
            if (workOrder == null)
            {
                workOrder = new Managers.Interfaces.Data.WorkOrder();
                _isNew = true;
            }

            // _workOrder must be assigned before SelectedOrganization is set below. That setter
            // writes OrganizationId into it and starts the load that reads its packages, terminal
            // and doctor.
            _workOrder = workOrder;
            Age = (DateTime.Today - Birthday).Days/365;

            var org = Organizations.FirstOrDefault(x => x.Id == _workOrder.OrganizationId);
            // Keeps the model's organization if it is in the account's list, otherwise picks the
            // first. With no organizations the selection stays null, no load starts, and
            // OrganizationId is left as it was.
            SelectedOrganization = org ?? Organizations.FirstOrDefault();
            MedicalHistories = new MedicalHistoriesViewModel(_workOrder);
        }

        public MedicalHistoriesViewModel MedicalHistories { get; }
        #endregion
        
        #region Selected Contexts

        /// <summary>
        /// This is async void and runs again on every organization change; it loads doctors, then
        /// packages, then devices, and only then picks the selections, so they come from the new
        /// lists. A load whose site is no longer selected when a request returns stops there, so
        /// it does not overwrite the lists of the site selected since.
        /// </summary>
        private async void LoadAvailableDataByOrganizationId(string orgId)
        {
            try
            {
                IsBusy = true;

                // doctors
                var vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
                var doctorsTask = vCloudClientManager.WorkOrderSystem.GetAvailableDoctors(orgId);
                var doctors = await doctorsTask;
                if (orgId != SelectedOrganization?.Id)
                    return;
                Doctors = doctors.ToList();

                OnPropertyChanged(() => Doctors);

                // packages
                var examPackagesTask = vCloudClientManager.WorkOrderSystem.GetAvailableExamPackagesAsync(orgId);
                var examPackages = await examPackagesTask;
                if (orgId != SelectedOrganization?.Id)
                    return;

                var newPackages = new List<ExamPackageOptionViewModel>();
                // Handlers are detached from the previous options first, so an outdated option can
                // no longer add or remove packages on the model.
                foreach (var item in Packages)
                {
                    item.IsSelectedChanged -= OnPackageOptionIsSelectedChanged;
                };
                foreach (var package in examPackages)
                {
                    // IsSelected is set in the initializer, before the handler is attached below,
                    // so marking packages already on the model does not call AddPackage again.
                    var newPackage = new ExamPackageOptionViewModel(package)
                    {
                        IsSelected = _workOrder.Packages.Any(x=>x.Id ==package.Id)
                    };

                    newPackage.IsSelectedChanged += OnPackageOptionIsSelectedChanged;
                    newPackages.Add(newPackage);
                }
                Packages = newPackages;
                OnPropertyChanged(() => Packages);

                // terminals
                Terminals = _accountManager.Terminals.Where(x => x.OrganizationId == SelectedOrganization.Id).ToList();
                OnPropertyChanged(() => Terminals);

                
                // Terminal and doctor keep the model's current ids when those appear in the new
                // lists, otherwise fall back to the first entry, and their setters write the
                // chosen ids back. With an empty list the selection becomes null and the model's
                // id is left unchanged.
                var terminal = Terminals.FirstOrDefault(x => x.Id == _workOrder.TerminalId);
                SelectedTerminal = terminal ?? Terminals.FirstOrDefault();
                
                var doctor = Doctors.FirstOrDefault(x => x.Id == _workOrder.DoctorId);
                SelectedDoctor = doctor ?? Doctors.FirstOrDefault();

            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadAvailableExamPackage with organiztion id {orgId}, ex: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnPackageOptionIsSelectedChanged(object sender, Managers.Interfaces.Data.ExamPackage examPackage)
        {
            if (sender is ExamPackageOptionViewModel packageOption)
            {
                if (packageOption.IsSelected)
                {
                    // Toggling an option adds or removes its package on the model directly, so the
                    // model's package list is what Submit sends.
                    _workOrder.AddPackage(examPackage);
                }
                else
                {
                    _workOrder.RemovePackage(examPackage.Id);
                }
            }
        }

        public IList<ExamPackageOptionViewModel> Packages { get; set;}

        public Managers.Interfaces.Data.OrganizationInfo SelectedOrganization
        {
            get { return _selectedOrganization; }
            set
            {
                if (_selectedOrganization != value)
                {
                    _selectedOrganization = value;
                    // A null organization still raises the notification but leaves the model and
                    // the lists as they are.
                    if (_selectedOrganization != null)
                    {
                        // 更新 _workOrder
                        _workOrder.OrganizationId = _selectedOrganization.Id;

                        LoadAvailableDataByOrganizationId(_selectedOrganization.Id);
                    }

                    OnPropertyChanged(() => SelectedOrganization);
                }
            }
        }

        public IReadOnlyList<TerminalInfo> Terminals { get; set; }

        public TerminalInfo SelectedTerminal
        {
            get { return _selectedTerminal; }
            set
            {
                if (_selectedTerminal != value)
                {
                    _selectedTerminal = value;
                    if (_selectedTerminal != null)
                    {
                        // 更新 _workOrder
                        _workOrder.TerminalId = _selectedTerminal.Id;
                        // Both the id and the description are copied; the description is what the
                        // list row's WhereFrom text shows.
                        _workOrder.TerminalDesc = _selectedTerminal.Description;
                    }

                    OnPropertyChanged(() => SelectedTerminal);
                }
            }
        }

        public IReadOnlyList<LocalUserAddress> Doctors { get; set; }

        public LocalUserAddress SelectedDoctor
        {
            get { return _selectedDoctor; }

            set
            {
                if (_selectedDoctor != value)
                {
                    _selectedDoctor = value;
                    if (_selectedDoctor != null)
                    {
                        _workOrder.DoctorId = _selectedDoctor.Id;
                    }

                    OnPropertyChanged(() => SelectedDoctor);
                }
            }
        }

        #endregion

        #region Command Methods
        protected override void OnExecuteSubmitCommand(object o)
        {
            // A missing last name only shows a hint; the dialog stays open and nothing is sent.
            if (string.IsNullOrEmpty(LastName))
            {
                AppManager.Instance.GetManager<IUIManager>()
                        .ShowHintMessage("PatientNameRequired");
            }
            else
                Submit();
        }

        private async void Submit()
        {
            try
            {
                IsBusy = true;
                if (_isNew)
                {
                    await _workOrderManager.CreateAsync(_workOrder);
                }
                else
                {
                    await _workOrderManager.UpdateAsync(_workOrder);
                }

                // Result is set and the close is requested only after the manager call returns. An
                // exception skips both, is logged, and leaves the dialog open with the user's
                // input.
                Result = ModalPageResult.Finished;

                OnClosedRequest();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"CreateOrUpateWorkOrder ex: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region Members

        private readonly IWorkOrderManager _workOrderManager;
        private readonly IAccountManager _accountManager;
        /// <summary>
        /// Fixed in the constructor from whether a model was passed in.
        /// </summary>
        private readonly bool _isNew;
        
        private readonly Managers.Interfaces.Data.WorkOrder _workOrder;
        
        private OrganizationInfo _selectedOrganization;
        private TerminalInfo _selectedTerminal;
        private LocalUserAddress _selectedDoctor;

        #endregion
    }

}
