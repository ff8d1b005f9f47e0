/*
 * Filter view model for work orders that edits an IWorkOrderFilter in place. The text properties
 * read and write the filter directly, and the constructor builds one selectable option for each
 * WorkOrderState and WorkOrderSource value. Each option reports selection changes through its
 * event, and the handlers add or remove that value in the filter's state or source list. Reset
 * runs the base reset and then raises notifications for the three text fields; disposal
 * unsubscribes from every option.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels
{
    public class WorkOrderFilterViewModel : AssignedTerminalsFilterViewModel
    {
        /// <summary>
        /// The same object is passed to the base constructor; the properties below read and write
        /// it with no local copy.
        /// </summary>
        private readonly IWorkOrderFilter _filter;
        /// <summary>
        /// These pass-through properties notify only when the value on the filter actually changes.
        /// </summary>
        public string PatientName
        {
            get { return _filter.PatientName; }
            set
            {
                if (_filter.PatientName != value)
                {
                    _filter.PatientName = value;
                    OnPropertyChanged(() => PatientName);
                }
            }
        }

        public string PatientIdentityCardId
        {
            get => _filter.PatientIdentityCardId;
            set
            {
                if (_filter.PatientIdentityCardId != value)
                {
                    _filter.PatientIdentityCardId = value;
                    OnPropertyChanged(() => PatientIdentityCardId);
                }
            }
        }

        public string SourceName
        {
            get => _filter.SourceName;
            set
            {
                if (_filter.SourceName != value)
                {
                    _filter.SourceName = value;
                    OnPropertyChanged(() => SourceName);
                }
            }
        }

        /// <summary>
        /// One option for each enum value, in the order Enum.GetNames returns them.
        /// </summary>
        public IReadOnlyList<WorkOrderStateViewModel> StateOptions { get; }

        public IReadOnlyList<WorkOrderSourceViewModel> SourceOptions { get; }

        public WorkOrderFilterViewModel(IWorkOrderFilter filter) : base(filter)
        {
            _filter = filter;
            var stateOptions = new List<WorkOrderStateViewModel>();
            // Each name is parsed back to its value; every option starts selected without raising
            // its event, so the filter's lists are not touched here.
            foreach (var state in Enum.GetNames(typeof(WorkOrderState)))
            {
                var stateOption = new WorkOrderStateViewModel((WorkOrderState)Enum.Parse(typeof(WorkOrderState), state));
                stateOption.IsSelectedChanged += OnStateIsSelectedChanged;
                stateOptions.Add(stateOption);
            }

            StateOptions = stateOptions;
            var sourceOptions = new List<WorkOrderSourceViewModel>();
            foreach (var source in Enum.GetNames(typeof(WorkOrderSource)))
            {
                var sourceOption = new WorkOrderSourceViewModel((WorkOrderSource)Enum.Parse(typeof(WorkOrderSource), source));
                sourceOption.IsSelectedChanged += OnSourceIsSelectedChanged;
                sourceOptions.Add(sourceOption);
            }
            SourceOptions = sourceOptions;
        }

        /// <summary>
        /// Adds the source when its option becomes selected and removes it otherwise, checking
        /// Contains first so the list never holds duplicates. A sender that isn't a
        /// WorkOrderSourceViewModel takes the remove path.
        /// </summary>
        private void OnSourceIsSelectedChanged(object sender, WorkOrderSource workOrderSource)
        {
            if (sender is WorkOrderSourceViewModel option && option.IsSelected)
            {
                if (!_filter.WorkOrderSources.Contains(workOrderSource))
                {
                    _filter.WorkOrderSources.Add(workOrderSource);
                }
            }
            else
            {
                if (_filter.WorkOrderSources.Contains(workOrderSource))
                {
                    _filter.WorkOrderSources.Remove(workOrderSource);
                }
            }
        }

        /// <summary>
        /// Follows the same add and remove rule for states, including the remove path for an
        /// unexpected sender.
        /// </summary>
        private void OnStateIsSelectedChanged(object sender, WorkOrderState workOrderState)
        {
            if (sender is WorkOrderStateViewModel option && option.IsSelected)
            {
                if (!_filter.WorkOrderStates.Contains(workOrderState))
                {
                    _filter.WorkOrderStates.Add(workOrderState);
                }
            }
            else
            {
                if (_filter.WorkOrderStates.Contains(workOrderState))
                {
                    _filter.WorkOrderStates.Remove(workOrderState);
                }
            }
        }

        /// <summary>
        /// Raised after the base reset so bindings re-read the three text values from the filter.
        /// </summary>
        protected override void OnExecuteResetCommand(object o)
        {
            base.OnExecuteResetCommand(o);
            OnPropertyChanged(() => PatientName);
            OnPropertyChanged(() => PatientIdentityCardId);
            OnPropertyChanged(() => SourceName);
        }

        /// <summary>
        /// Detaches both handlers from every option so the options no longer call into this
        /// instance.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            foreach (var stateOption in StateOptions)
            {
                stateOption.IsSelectedChanged -= OnStateIsSelectedChanged;
            }
            foreach (var sourceOption in SourceOptions)
            {
                sourceOption.IsSelectedChanged -= OnSourceIsSelectedChanged;
            }
        }
    }
}
