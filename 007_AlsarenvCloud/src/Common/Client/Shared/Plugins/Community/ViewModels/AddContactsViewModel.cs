/*
 * Empty view model that adds nothing to its ViewModel base.
 */
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    class AddContactsViewModel : ViewModel
    {
        public AddContactsViewModel()
        {
        }
    }
}
