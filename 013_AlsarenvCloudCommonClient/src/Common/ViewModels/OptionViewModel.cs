/*
 * Wraps filter option models in selectable view models. Each one copies the description and id
 * from its model and writes selection changes back to it. The concrete subclasses per option kind
 * only pass their model on to the base.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    public abstract class OptionViewModel<T> : ViewModel where T : IFilterOption
    {
        protected T Model;
        /// <summary>
        /// Every option starts selected, whatever the model's own flag says. The model is written
        /// only when this value actually changes.
        /// </summary>
        private bool _isSelected = true;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                    // Notification is raised before the model is synced. An override of
                    // OnSelectedChanged must call the base, or the model's IsSelected falls out of
                    // step.
                    OnSelectedChanged();
                }
            }
        }
        public string Id { get; set; }

        protected OptionViewModel(T model)
        {
            Model = model;
            // Description is inherited from ViewModel.
            Description = model.Description;
            Id = model.Id;
        }

        protected virtual void OnSelectedChanged()
        {
            Model.IsSelected = IsSelected;
        }
    }
    public class OrganizationOptionViewModel : OptionViewModel<OrgainzationOption>
    {
        public OrganizationOptionViewModel(OrgainzationOption model) : base(model)
        {
        }

    }
    public class TerminalOptionViewModel : OptionViewModel<TerminalOption>
    {
        public TerminalOptionViewModel(TerminalOption model)
            : base(model)
        {
        }
    }
    public class PositiveOptionViewModel : OptionViewModel<PositiveOption>
    {
        public PositiveOptionViewModel(PositiveOption model)
            : base(model)
        {
        }
    }

    public class HospitalOptionViewModel : OptionViewModel<HospitalOption>
    {
        public HospitalOptionViewModel(HospitalOption model)
            : base(model)
        {
        }
    }

    public class DoctorOptionViewModel : OptionViewModel<DoctorOption>
    {
        public DoctorOptionViewModel(DoctorOption model) : base(model)
        {
            Id = model.Id;
        }
    }
}
