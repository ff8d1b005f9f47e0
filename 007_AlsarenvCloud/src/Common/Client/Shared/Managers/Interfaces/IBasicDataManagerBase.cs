/*
 * Declares a manager that returns pages of T filtered by a query string and raises an event when
 * data is updated or created.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IBasicDataManagerBase<T> : IClientManager
    {
        /// <summary>
        /// pageIndex and pageSize select the page, and queryString filters the results.
        /// </summary>
        Task<IList<T>> FilterData(int pageIndex, int pageSize, string queryString);


        event EventHandler DataUpdatedOrCreated;
        void OnDataUpdatedSuccessfully();
    }
}
