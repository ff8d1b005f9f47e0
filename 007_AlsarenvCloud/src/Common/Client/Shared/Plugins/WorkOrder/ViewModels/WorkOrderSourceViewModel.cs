/*
 * Selectable option for one work order source, used by the work order filter. It starts selected
 * and raises IsSelectedChanged, carrying its source, whenever IsSelected actually changes.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels
{
    public class WorkOrderSourceViewModel : ViewModel
    {
        public event EventHandler<WorkOrderSource> IsSelectedChanged;
        
        public WorkOrderSourceViewModel(WorkOrderSource source)
        {
            Source = source;
            // Set on the field so construction raises no event.
            _isSelected = true;
        }

        private bool _isSelected;
        

        public WorkOrderSource Source { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged(Source);
                }
            }
        }

        /// <summary>
        /// Raises only the custom event; no PropertyChanged is sent for IsSelected.
        /// </summary>
        protected virtual void OnIsSelectedChanged(WorkOrderSource e)
        {
            IsSelectedChanged?.Invoke(this, e);
        }
    }
}
