/*
 * Abstract base for address-book managers over items of type T. The constructor resolves the local
 * data manager and the cloud client manager from the application-wide manager registry. Derived
 * classes call OnAddressCollectionChanged to raise one event that carries both the added and the
 * removed items.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    /// <summary>
    /// 通讯录基类
    /// </summary>
    public abstract class AddressManagerBase<T> : ClientManager where T : IAddress
    {
        protected IvCloudClientManager VCloudClientManager { get; }

        protected ILocalDataManager LocalDataManager { get; }

        protected AddressManagerBase()
        {
             LocalDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        public event EventHandler<CollectionChangedArgs<T>> AddressCollectionChanged;
        protected virtual void OnAddressCollectionChanged(IEnumerable<T> addedAddress, IEnumerable<T> removedAddress)
        {
            // CollectionChangedArgs takes the removed items first and the added items second, the
            // reverse of this method's parameter order, so keep that order when editing.
            AddressCollectionChanged?.Invoke(this, new CollectionChangedArgs<T>(removedAddress, addedAddress));
        }
    }
}
