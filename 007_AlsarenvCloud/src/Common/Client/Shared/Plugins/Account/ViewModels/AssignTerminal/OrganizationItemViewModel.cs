/*
 * A bindable list entry holding an organization name that raises change notification only when the
 * value really changes, plus a selection event and command for the entry.
 */
using System;
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    class OrganizationItemViewModel : ViewModel
    {
        private string _organizationName;


        public string OrganizationName
        {
            get => _organizationName;
            set
            {
                if (_organizationName != value)
                {
                    _organizationName = value;
                    OnPropertyChanged(nameof(OrganizationName));
                }
            }
        }

        public event EventHandler OnSelected;

        public RelayCommand SelectCommand { get; }


    }
}
