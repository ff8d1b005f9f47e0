/*
 * An address book entry shown for selection, with icon bytes, names and id. Its read-only Checked
 * flag changes only through the separate check and uncheck commands. GetAddress returns the
 * underlying IAddress.
 */
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    public interface IAddressViewModel
    {
        byte[] Icon { get; }

        string DisplayName { get; }

        string Id { get; }

        string Name { get; }

        bool Checked { get; }

        ICommand CheckedCommand { get; }

        ICommand UnCheckedCommand { get; }

        bool HasBeenAdded { get; set; }

        IAddress GetAddress();
        bool HasGroup { get; set; }
    }
}
