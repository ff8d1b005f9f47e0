/*
 * Loads pages of entities for a list view and wraps each one in a caller-chosen item type T. A
 * subclass supplies the page through GetPagedEntities. FilterData runs that call on the thread
 * pool and builds each T through a constructor that takes the entity. OnDataUpdatedSuccessfully
 * lets callers announce a save or create through DataUpdatedOrCreated.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager
{
    public abstract class BasicDataManagerBase<T> : IBasicDataManagerBase<T>
    {
        protected IClientConfigurationManager ClientConfiguration;

        private bool _isLogin;

        /// <summary>
        /// Looked up from the local server manager on every access rather than cached.
        /// </summary>
        protected AdminClient AdminClient => AppManager.Instance.GetManager<ILocalServerManager>().AdminClient;  

        public event EventHandler DataUpdatedOrCreated;

        public BasicDataManagerBase()
        {
            ClientConfiguration = AppManager.Instance.GetManager<IClientConfigurationManager>();
        }

        public void Dispose()
        {
           
        }

        protected abstract IPagedEntities<IEntity> GetPagedEntities(int pageIndex, int pageSize,
            string queryString);

        /// <summary>
        /// Returns null, not an empty list, when the subclass returns null. T needs a public
        /// constructor that accepts the single entity argument, or Activator throws.
        /// </summary>
        public async Task<IList<T>> FilterData(int pageIndex, int pageSize, string queryString)
        {
            var resultBack = new List<T>();
            return await Task.Run(() =>
            {
                var pagedEntities = GetPagedEntities(pageIndex, pageSize, queryString);
                if (pagedEntities == null)
                {
                    return null;
                }
                foreach (var entity in pagedEntities.Entities)
                {
                    resultBack.Add((T)Activator.CreateInstance(typeof(T), entity));
                }

                return resultBack;
            });
        }

        public void OnDataUpdatedSuccessfully()
        {
            DataUpdatedOrCreated?.Invoke(this,new EventArgs());
        }
    }
}
