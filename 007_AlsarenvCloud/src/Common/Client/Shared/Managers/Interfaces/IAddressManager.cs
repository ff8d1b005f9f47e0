using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// 支持通讯功能的目标类型管理器,例如联系人
    /// </summary>
    public interface IAddressManager<T> : IClientManager
        where T : IAddress
    {
        /// <summary>
        /// 目标类型集合发生变化时产生的事件
        /// </summary>
        event EventHandler<CollectionChangedArgs<T>> AddressCollectionChanged;
    }
}
