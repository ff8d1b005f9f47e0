/*
 * Base class for managers of an address collection of type T. Its constructor resolves the local
 * data manager and the vCloud client manager from AppManager, and subclasses call
 * OnAddressCollectionChanged to raise AddressCollectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.VNCS
{
    public abstract class AddressManagerBase<T> : ClientManager where T : IAddress
    {
        #region Events
        public event EventHandler<CollectionChangedArgs<T>> AddressCollectionChanged;

        #endregion

        #region Properties
        protected IvCloudClientManager VCloudClientManager { get; }
        protected ILocalDataManager LocalDataManager { get; } 
        #endregion

        protected AddressManagerBase() : base()
        {
            LocalDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        protected virtual void OnAddressCollectionChanged(IEnumerable<T> addedAddress, IEnumerable<T> removedAddress)
        {
            // The method takes added addresses first, but the event arguments are constructed with
            // the removed addresses first and the added addresses second.
            AddressCollectionChanged?.Invoke(this, new CollectionChangedArgs<T>(removedAddress, addedAddress));
        }
    }
}
