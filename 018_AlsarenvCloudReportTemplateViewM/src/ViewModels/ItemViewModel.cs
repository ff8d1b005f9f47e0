/*
 * Wraps one selectable option string with change notification for its Name and IsSelected flag;
 * the selector view models in this folder build one per option and listen for IsSelected changes
 * to rebuild their selection.
 */
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class ItemViewModel : Alsaren.IUS.Common.Client.ViewModels.ViewModel
    {
        private string _name;
        private bool _isSelected;

        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Notifies only on a real change, so re-selecting an already selected item does
                // not reach the selectors' listeners.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        public ItemViewModel(string name)
        {
            _name = name;
        }
    }
}
