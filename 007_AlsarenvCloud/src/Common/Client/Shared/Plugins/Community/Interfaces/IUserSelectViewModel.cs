/*
 * A searchable user picker. It holds all addresses and the checked subset as observable
 * collections, with a header, a description of the selection and a confirm command. Flags switch
 * it into delete mode or group-member adding.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    public interface IUserSelectViewModel : ISearchViewModel
    {
        string HeaderDescription { get; }

        ICommand ConfirmCommand { get; }

        ObservableCollection<IAddressViewModel> Addresses { get; }

        ObservableCollection<IAddressViewModel> CheckedAddresses { get; }

        string SelectedAddressDescription { get; }

        bool IsDeleteStatus { get; set; }

        bool IsAddGroupMember { get; set; }
    }
}
