/*
 * Lets the user pick an existing organization or describe a new one, and reports the choice
 * through OrganizationSelected before closing. The list passed in is kept unchanged in
 * _organizationInfos, and Organizations holds the subset that matches the search text. An entry
 * with an empty Id is treated as not yet created: choosing it opens the add form prefilled with
 * its values. Confirming the form validates it and sends out a new OrganizationInfo with no Id.
 * Every path that makes a selection raises the event first and then requests the page to close.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Xamarin.Forms;
using System;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    internal class SelectOrganizationPageViewModel : BasePageViewModel, ISelectOrganizationPageViewModel
    {
        private string _searchBarText;
        /// <summary>
        /// Source list used for every search and for the duplicate checks; it is never reassigned
        /// after construction.
        /// </summary>
        private readonly List<OrganizationInfo> _organizationInfos;
        private OrganizationInfo _selectOrganization;
        private bool _isAddOrganizationViewVisible;
        private string _newOrganizationName;
        private string _newOrganizationDescription;
        private List<OrganizationInfo> _organizations;

        public OrganizationInfo SelectOrganization
        {
            get => _selectOrganization;
            set
            {
                if (_selectOrganization != value)
                {
                    _selectOrganization = value;
                    OnPropertyChanged(nameof(SelectOrganization));
                }
            }
        }

        public string NewOrganizationName
        {
            get => _newOrganizationName;
            set
            {
                if (_newOrganizationName != value)
                {
                    _newOrganizationName = value;
                    OnPropertyChanged(nameof(NewOrganizationName));
                }
            }
        }

        public string NewOrganizationDescription
        {
            get => _newOrganizationDescription;
            set
            {
                if (_newOrganizationDescription != value)
                {
                    _newOrganizationDescription = value;
                    OnPropertyChanged(nameof(NewOrganizationDescription));
                }
            }
        }

        public string SearchBarText
        {
            get => _searchBarText;
            set
            {
                if (_searchBarText != value)
                {
                    _searchBarText = value;
                    OnPropertyChanged(nameof(SearchBarText));
                    OnSearch();
                }
            }
        }

        public List<OrganizationInfo> Organizations
        {
            get => _organizations;
            set
            {
                if (_organizations != value)
                {
                    _organizations = value;
                    OnPropertyChanged(nameof(Organizations));
                }
            }
        }

        public bool IsAddOrganizationViewVisible
        {
            get => _isAddOrganizationViewVisible;
            set
            {
                if (_isAddOrganizationViewVisible != value)
                {
                    _isAddOrganizationViewVisible = value;
                    OnPropertyChanged(nameof(IsAddOrganizationViewVisible));
                }
            }
        }

        public PrimarySearchBarViewModel SearchViewModel { get; }

        public event EventHandler<OrganizationInfo> OrganizationSelected;

        public ButtonCommand SeletedCommand { get; }

        public ButtonCommand ChangeVisibleCommand { get; }

        public ButtonCommand ConfirmCommand { get; }

        public SelectOrganizationPageViewModel(List<OrganizationInfo> organizations)
        {
            _organizationInfos = organizations;
            Organizations = organizations;
            SeletedCommand = new ButtonCommand(OnSeletedCommand);
            ChangeVisibleCommand = new ButtonCommand(OnChangeVisibleCommand);
            ConfirmCommand = new ButtonCommand(OnConfirmCommand);
            SearchViewModel = new PrimarySearchBarViewModel(OnSearch);
            SearchViewModel.PropertyChanged += OnSearchTextPropertyChanged;
        }

        /// <summary>
        /// Expects the bound OrganizationInfo as the parameter. A real organization (non-empty Id)
        /// is reported at once; an uncreated one goes through OnChangeVisibleCommand, which copies
        /// its values into the form and clears the selection.
        /// </summary>
        private void OnSeletedCommand(object obj)
        {
            SelectOrganization = (OrganizationInfo)obj;

            if (string.IsNullOrEmpty(SelectOrganization.Id))
            {
                OnChangeVisibleCommand(obj);
            }
            else
                OnOrganizationSelected();
        }

        private void OnSearchTextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SearchBarText))
            {
                OnSearch();
            }
        }

        /// <summary>
        /// A case-sensitive substring filter on DisplayName over the full source list, so clearing
        /// the search text restores every entry.
        /// </summary>
        private void OnSearch()
        {
            string keyword = SearchViewModel.SearchBarText;

            Organizations = new List<OrganizationInfo>(_organizationInfos.Where(x => x.DisplayName.Contains(keyword)));
        }

        /// <summary>
        /// Shared by the toggle button and the selection path. A pending entry's name and
        /// description are copied in before the selection is cleared, so the form opens prefilled
        /// and nothing stays selected.
        /// </summary>
        private void OnChangeVisibleCommand(object obj)
        {
            if (SelectOrganization != null)
            {
                if (string.IsNullOrEmpty(SelectOrganization.Id))
                {
                    NewOrganizationName = SelectOrganization.OrganizationName;
                    NewOrganizationDescription = SelectOrganization.Description;
                }
                SelectOrganization = null;
            }
            IsAddOrganizationViewVisible = !IsAddOrganizationViewVisible;
        }

        /// <summary>
        /// Checks run in order: name present, then description present, then no created
        /// organization (non-empty Id) with the same name, then none with the same description. The
        /// first failure shows its hint and stops. The comparisons are exact and case-sensitive,
        /// and pending entries with an empty Id are not checked.
        /// </summary>
        private void OnConfirmCommand(object obj)
        {
            IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
            if (string.IsNullOrEmpty(NewOrganizationName))
            {
                uiManager.ShowHintMessage("OrganizationMessage");
            }
            else if (string.IsNullOrEmpty(NewOrganizationDescription))
            {
                uiManager.ShowHintMessage("OrganizationDescriptionMessage");
            }
            else if (_organizationInfos.FirstOrDefault(x => !string.IsNullOrEmpty(x.Id) && x.OrganizationName == NewOrganizationName) != null)
            {
                uiManager.ShowHintMessage("ExistOrganizationName");
            }
            else if (_organizationInfos.FirstOrDefault(x => !string.IsNullOrEmpty(x.Id) && x.Description == NewOrganizationDescription) != null)
            {
                uiManager.ShowHintMessage("ExistOrganizationDescription");
            }
            else
            {
                if (IsAddOrganizationViewVisible)
                {
                    IsAddOrganizationViewVisible = !IsAddOrganizationViewVisible;
                }
                // The new organization has no Id. A receiver can use that to tell it must still be
                // created, just as an empty-Id entry is handled when it is chosen.
                SelectOrganization = new OrganizationInfo() { OrganizationName = NewOrganizationName, Description = NewOrganizationDescription };
                OnOrganizationSelected();
            }
        }

        /// <summary>
        /// Raises the event before closing, so handlers see SelectOrganization while the page is
        /// still open. A null handler list is skipped, but the page still closes.
        /// </summary>
        private void OnOrganizationSelected()
        {
            OrganizationSelected?.Invoke(this, SelectOrganization);
            OnClosedRequest();
        }
    }
}
