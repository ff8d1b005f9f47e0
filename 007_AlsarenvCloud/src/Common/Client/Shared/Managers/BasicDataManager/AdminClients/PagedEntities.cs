/*
 * Holds one page of entities together with the total count across all pages.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class PagedEntities<T>:IPagedEntities<T> where T:IEntity
    {
        public int TotalCount { get; }
        public IEnumerable<T> Entities { get; private set; }

        public PagedEntities(int totalCount, IEnumerable<T> entities)
        {
            TotalCount = totalCount;
            Entities = entities;
        }

        /// <summary>
        /// Leaves TotalCount at 0 and Entities null.
        /// </summary>
        public PagedEntities()
        {

        }
    }
}
