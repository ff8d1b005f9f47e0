/*
 * A client manager over addresses of type T; it raises CollectionChangedArgs<T> when its address
 * collection changes.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IAddressManager<T> : IClientManager where T : IAddress
    {
        event EventHandler<CollectionChangedArgs<T>> AddressCollectionChanged;
    }
}
