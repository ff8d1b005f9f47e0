/*
 * Drives the work order list page. It loads records from the work order manager into an observable
 * list of row view models, keeps the manager's selected work order in step with the row the user
 * picks, and opens a dialog to create a work order or edit the selected one. Clicking the menu
 * item shows the page and loads the latest records; Search forces a reload, SearchMore appends,
 * and Delete asks for confirmation before deleting through the manager and removing the row.
 * Records created elsewhere arrive through the manager's event and are inserted at the top until
 * disposal unsubscribes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels
{
    /// 預約掛號系統
    public class WorkOrderSystemViewModel : Common.ViewModels.MainMenuItemViewModel
    {
        /// <summary>
        /// The rows shown on the page. A latest search rebuilds them, SearchMore and new-record
        /// events add to them, and Delete removes from them.
        /// </summary>
        public ObservableCollection<WorkOrderRecordViewModel> WorkOrders { get; private set; } 

        public WorkOrderRecordViewModel SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }

            set
            {
                // Setting the same row again is ignored, so there is no redundant manager write or
                // notification.
                if (_selectedWorkOrder != value)
                {
                    // Edit and Delete read the selection back from the manager, not from this
                    // field, so the manager write below is what they act on. Clearing the row sets
                    // the manager's selection to null.
                    _selectedWorkOrder = value;

                    // update to system manager, for other plug-ins
                    _workOrderManager.SelectedWorkOrder = _selectedWorkOrder?.Model;

                    OnPropertyChanged(() => SelectedWorkOrder);
                }
            }
        }

        public WorkOrderFilterViewModel Filter { get; }

        public ButtonCommand SearchCommand { get; }

        public ButtonCommand SearchMoreCommand { get; }

        public ButtonCommand NewCommand { get; }

        public ButtonCommand EditCommand { get; }

        public ButtonCommand DeleteCommand { get; }

        public WorkOrderSystemViewModel() : base()
        {
            PluginType = Managers.PluginType.WorkOrderStystem;
            Description = PluginType.ToString();
            WorkOrders = new ObservableCollection<WorkOrderRecordViewModel>();
            
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _workOrderManager = AppManager.Instance.GetManager<IWorkOrderManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            // The filter view model wraps the manager's own filter object and is disposed in
            // DoDispose.
            Filter = new WorkOrderFilterViewModel(_workOrderManager.WorkOrderFilter);

            // 新增指令
            NewCommand = new ButtonCommand(OnExecuteNewCommand, "New");

            // 搜尋指令
            SearchCommand = new ButtonCommand(OnExecuteSearch, "Search");

            // 搜尋更多指令
            SearchMoreCommand = new ButtonCommand(OnExecuteSearchMore, "SearchMore");

            // 編輯指令
            EditCommand = new ButtonCommand(OnExecuteEdit, "Edit");

            // 刪除指令
            DeleteCommand = new ButtonCommand(OnExecuteDelete, "Delete");

            // 預約掛號新增事件
            _workOrderManager.NewWorkOrderCreated += OnNewWorkOrderCreated;
        }

        private void OnNewWorkOrderCreated(object sender, Managers.Interfaces.Data.WorkOrder workOrder)
        {
            var workOrderRecord = new WorkOrderRecordViewModel(workOrder);
            // Index 0 puts a newly created record at the top of the list rather than after the
            // loaded ones.
            WorkOrders.Insert(0, workOrderRecord);
        }

        private void OnExecuteDelete(object obj)
        {
            DeleteWorkOrder();
        }

        /// <summary>
        /// Because this is async void, the try/catch is the only place its errors surface: they are
        /// logged, and IsBusy is reset in finally on every path.
        /// </summary>
        private async void DeleteWorkOrder()
        {
            try
            {
                IsBusy = true;

                var workorder = CheckWorkOrderSelected();
                if (workorder != null)
                {
                    var result = _uiManager.ShowMessageBox("Warning", "DeleteWorkOrderConfirm",
                       MessageBoxButtonEnum.YesNo);

                    // Only a Yes answer proceeds. The row is removed only after DeleteAsync
                    // completes, so a failing delete throws into the catch and leaves the list
                    // unchanged.
                    if (result == MessageBoxResult.Yes)
                    {
                        await _workOrderManager.DeleteAsync(workorder.Id);

                        // The row is found by Id. If it is no longer in the list, nothing is
                        // removed.
                        var item = WorkOrders.FirstOrDefault(x => x.Id == workorder.Id);
                        if (item != null)
                        {
                            WorkOrders.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnExecuteEdit(object obj)
        {
            try
            {
                IsBusy = true;

                var workOrder = CheckWorkOrderSelected();
                if (workOrder != null)
                {
                    // Passing the existing model makes the dialog update it through UpdateAsync
                    // instead of creating a new work order.
                    await _uiManager.ShowPageAsync<IWorkOrderPageViewModel>(new WorkOrderViewModel(workOrder), false, true);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"{nameof(OnExecuteEdit)} workorder ex :{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private Managers.Interfaces.Data.WorkOrder CheckWorkOrderSelected()
        {
            var workOrder = _workOrderManager.SelectedWorkOrder;
            // With nothing selected, the user is warned and null is returned; Edit and Delete
            // treat null as "do nothing".
            if (workOrder == null)
            {
                _uiManager.ShowMessageBox("Warning", "SelectOneWorkOrder", MessageBoxButtonEnum.YesNo);
            }

            return workOrder;
        }

        private async void OnExecuteNewCommand(object o)
        {
            try
            {
                IsBusy = true;

                // A dialog built without a model starts a new work order, which it submits through
                // CreateAsync.
                await _uiManager.ShowPageAsync<IWorkOrderPageViewModel>(new WorkOrderViewModel(), false, true);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"{nameof(OnExecuteNewCommand)} workorder ex :{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override async void OnClickMenuItem(object o)
        {
            try
            {
                await _uiManager.ShowPageAsync<IWorkOrderSystemPageViewModel>(this, true, true);

                // Opening from the menu passes false for force, while the Search button passes
                // true.
                SearchLatestWorkOrders(false);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"{nameof(OnClickMenuItem)} workorder ex :{ex}");
            }
        }

        private void OnExecuteSearchMore(object o)
        {
            SearchMoreWorkOrders();
        }

        private async void SearchLatestWorkOrders(bool force)
        {
            try
            {
                // The busy flag is set through the main dispatcher, so the change is made on the
                // UI thread.
                _platformManager.MainDispatcher.Invoke(()=>
                {
                    IsBusy = true;
                });

                await _workOrderManager.GetLatestWorkOrdersAsync(force);

                // The rows are cleared only after the fetch succeeds, so a failed fetch keeps the
                // old rows. The manager's list is copied with ToList before iterating.
                WorkOrders.Clear();
                foreach (var workOrder in _workOrderManager.WorkOrders.ToList())
                {
                    var examRecord = new WorkOrderRecordViewModel(workOrder);
                    WorkOrders.Add(examRecord);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetMoreExamReocords failed, ex:{ex}");
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(()=>
                {
                    IsBusy = false;
                });            
            }
        }

        private async void SearchMoreWorkOrders()
        {
            try
            {
                _platformManager.MainDispatcher.Invoke(()=>
                {
                    IsBusy = true;
                });

                await _workOrderManager.GetMoreWorkOrdersAsync();

                // Unlike the latest search, nothing is cleared here: every entry in the manager's
                // list after the fetch is appended as a new row.
                foreach (var workOrder in _workOrderManager.WorkOrders.ToList())
                {
                    var examRecord = new WorkOrderRecordViewModel(workOrder);
                    WorkOrders.Add(examRecord);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetMoreExamReocords failed, ex:{ex}");
            }
            finally
            {
                _platformManager.MainDispatcher.Invoke(()=>
                {
                    IsBusy = false;
                });            
            }
        }

        private void OnExecuteSearch(object o)
        {
            SearchLatestWorkOrders(true);
        }

        /// <summary>
        /// Dispose all resources
        /// </summary>
        protected override void DoDispose()
        {
            Filter.Dispose();
            // Detaches from the manager's event so this view model no longer adds rows after
            // disposal.
            _workOrderManager.NewWorkOrderCreated -= OnNewWorkOrderCreated;
        }
        
        #region Members
        /// <summary>
        /// All three managers are fetched once in the constructor from the app-wide AppManager.
        /// </summary>
        private readonly IWorkOrderManager _workOrderManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
        private WorkOrderRecordViewModel _selectedWorkOrder;
        #endregion
    }
}
