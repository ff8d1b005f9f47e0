/*
 * Holds one selectable option's display name and selection flag for the selector view models. Each
 * property raises a change notification only when the value actually differs, and the multi-select
 * view models listen for the IsSelected notification to rebuild their joined selection.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public class ItemViewModel : ViewModel
    {
        private string _name;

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

        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        public ItemViewModel(string name)
        {
            // Assigns the field directly, so construction raises no notification.
            _name = name;
        }
    }
}
