/*
 * Address item used when picking a friend. On touch it looks up the contact whose Id matches this
 * item's Id in the contacts manager and stores it in _contact.
 */
using SkiaSharp;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using System.Linq;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ChooseFriendsAddressViewModel : FindUserAddressViewModel
    {
        public IContactsManager _contactsManager;
        public LocalUserAddress _contact;
        public ChooseFriendsAddressViewModel(LocalUserAddress address) : base(address)
        {

        }
        protected override void OnTouchCommandExecute(object obj)
        {

            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            // Takes the first match; when none matches, _contact is set to null.
            _contact = _contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == Id);
        }
    }
}
