/*
 * Wraps one work order model as a read-only list row. Most fields pass straight through, and two
 * display strings are built: a patient name that depends on the configured language, and an origin
 * label that joins the organization and terminal descriptions.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels
{
    /// <summary>
    /// Workorder record view model. 
    /// </summary>
    public class WorkOrderRecordViewModel : ViewModel
    {
        /// <summary>
        /// The wrapped model is held by reference and never replaced. Each getter reads its current
        /// field values, but this class raises no change notification when they change.
        /// </summary>
        private readonly Managers.Interfaces.Data.WorkOrder _workOrder;

        /// 身份證
        public string IdentityCardId => _workOrder.IdentityCardId; 

        /// 看診時間
        public global::System.DateTime AppointmentTime => _workOrder.AppointmentTime; 

        /// 號碼
        public int Number => _workOrder.Number; 

        /// 掛號來源
        public Protocol.Infrastructures.WorkOrderSource Source => _workOrder.Source; 

        /// 掛號狀態
        public Protocol.Infrastructures.WorkOrderState State => _workOrder.State;

        /// 病人姓名
        public string PatientName
        {
            get
            {
                var language = AppManager.Instance.GetManager<ISystemManager>().GetValue<string>("Language", null);
                // The first name is shown only when the "Language" setting equals "English",
                // ignoring case; for example FirstName "Ann" with LastName "Lee" gives "Ann Lee".
                // Any other language, or a missing setting, shows the last name alone.
                if (string.Compare("English", language, global::System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (!string.IsNullOrEmpty(_workOrder.FirstName))
                    {
                        return $"{_workOrder.FirstName} {_workOrder.LastName}";
                    }
                    else
                    {
                        // An empty first name falls back to the last name alone. A null last name
                        // becomes an empty string, so the binding never receives null.
                        return _workOrder.LastName ?? "";
                    }
                }
                else
                {
                    return _workOrder.LastName ?? "";
                }
            }
        }

        /// 掛號來源
        public string WhereFrom => $"{_workOrder.OrganizationDesc} - {_workOrder.TerminalDesc}"; 

        // Id
        public string Id => _workOrder.Id;

        /// <summary>
        /// Exposes the wrapped instance so the list page can hand it to the work order manager as
        /// the current selection.
        /// </summary>
        public Managers.Interfaces.Data.WorkOrder Model => _workOrder;

        public WorkOrderRecordViewModel(Managers.Interfaces.Data.WorkOrder workOrder)
        {
            _workOrder = workOrder;

        }        
    }
}
