/*
 * Selectable option for one work order state, used by the work order filter. It starts selected
 * and raises IsSelectedChanged, carrying its state, whenever IsSelected actually changes.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels
{
    public class WorkOrderStateViewModel : ViewModel
    {
        public event EventHandler<WorkOrderState> IsSelectedChanged;
        public WorkOrderStateViewModel(WorkOrderState state)
        {
            State = state;
            // Set on the field so construction raises no event.
            _isSelected = true;
        }

        private bool _isSelected;

        public WorkOrderState State { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged(State);
                }
            }
        }

        /// <summary>
        /// Raises only the custom event; no PropertyChanged is sent for IsSelected.
        /// </summary>
        protected virtual void OnIsSelectedChanged(WorkOrderState e)
        {
            IsSelectedChanged?.Invoke(this, e);
        }
    }
}
