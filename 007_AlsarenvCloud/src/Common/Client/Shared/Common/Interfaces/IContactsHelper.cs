/*
 * Asynchronous source of contact entries; callers await GetContacts to get the whole collection at
 * once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IContactsHelper
    {
        Task<IEnumerable<ContactInfo>> GetContacts();
    }
}
