/*
 * Plain mutable holder for a contact: id, name, phone numbers, friend flag and a user address.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ContactInfo
    {
        public string ContactId { get; set; }

        public string ContactName { get; set; }

        public IEnumerable<string> PhoneList { get; set; }

        public bool IsFriend { get; set; }

        public LocalUserAddress UserAddress { get; set; }

        public ContactInfo()
        {
        }
    }
}
