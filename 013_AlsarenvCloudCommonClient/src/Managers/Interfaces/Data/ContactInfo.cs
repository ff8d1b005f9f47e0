/*
 * Mutable contact record with id, name, phone numbers, a friend flag, and a LocalUserAddress that
 * stays null unless set.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ContactInfo
    {
        public string ContactId { get; set; }

        public string ContactName { get; set; }

        public IEnumerable<string> PhoneList { get; set; }

        public bool IsFriend { get; set; }

        public LocalUserAddress UserAddress { get; set; }

    }
}
