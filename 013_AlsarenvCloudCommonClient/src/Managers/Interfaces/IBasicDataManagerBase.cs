using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the system basic data manager interface
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IBasicDataManagerBase<T>:IClientManager
    {     
        /// <summary>
        /// 无限滚动加载分页数据
        /// </summary>
        /// <param name="pageIndex">pageIndex</param>
        /// <param name="pageSize">pageSize</param>
        /// <param name="queryString">queryString</param>
        /// <returns>IList<T></returns>
        Task<IList<T>> FilterData(int pageIndex, int pageSize, string queryString);

        /// <summary>
        /// New or Updated Data and EventHandler
        /// </summary>
        event EventHandler DataUpdatedOrCreated;

        /// <summary>
        /// UpdateData
        /// </summary>
        void OnDataUpdatedSuccessfully();
    }
}
