using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    /// <summary>
    /// Search bar of a list page: holds the typed text and runs the page's search when the
    /// search command fires. Pages that filter as the user types listen to SearchBarText changes.
    /// </summary>
    public class PrimarySearchBarViewModel : ViewModel
    {
        private string _searchBarText = string.Empty;

        public string SearchBarText
        {
            get => _searchBarText;
            set
            {
                if (_searchBarText != value)
                {
                    _searchBarText = value;
                    OnPropertyChanged(() => SearchBarText);
                }
            }
        }

        public ICommand SearchCommand { get; }

        public PrimarySearchBarViewModel(Action search)
        {
            SearchCommand = new RelayCommand(search);
        }
    }
}
