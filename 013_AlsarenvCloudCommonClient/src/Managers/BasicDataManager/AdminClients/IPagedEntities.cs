/*
 * Pairs an enumerable of IEntity items with a TotalCount that is reported separately from them.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    public interface IPagedEntities<T> where T : IEntity
    {
        int TotalCount { get; }

        IEnumerable<T> Entities { get; }
    }
}
