/*
 * Asynchronously returns the available contacts as a sequence of ContactInfo entries.
 */
#region using

using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using System.Threading.Tasks;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public interface IContactsHelper
    {
        Task<IEnumerable<ContactInfo>> GetContacts();
    }
}
