/*
 * Declares a disposable client manager that exposes an AdminClient, a LocalServerStarted event
 * without event data, and LoginManagement.
 */
using System;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface ILocalServerManager : IClientManager, IDisposable
    {
        event EventHandler LocalServerStarted;
        AdminClient AdminClient { get; }
        void LoginManagement();
    }
}
