using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    /// <summary>
    /// A page of tabs: the tabs in order and the selected one, which is also marked Active.
    /// </summary>
    public abstract class TabControlViewModel : BasePageViewModel
    {
        private TabItemViewModel _selectedTabItem;

        public ObservableCollection<TabItemViewModel> TabItems { get; } = new ObservableCollection<TabItemViewModel>();

        public TabItemViewModel SelectedTabItem
        {
            get => _selectedTabItem;
            set
            {
                if (_selectedTabItem != value)
                {
                    if (_selectedTabItem != null)
                    {
                        _selectedTabItem.Active = false;
                    }

                    _selectedTabItem = value;
                    if (_selectedTabItem != null)
                    {
                        _selectedTabItem.Active = true;
                    }

                    OnPropertyChanged(() => SelectedTabItem);
                    OnPropertyChanged(() => SelectedIndex);
                }
            }
        }

        public int SelectedIndex => _selectedTabItem == null ? -1 : TabItems.IndexOf(_selectedTabItem);
    }
}
