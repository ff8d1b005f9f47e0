/*
 * Declares the local server manager: an AdminClient, an event raised when the local server starts,
 * and a management login call.
 */
using System;

using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ILocalServerManager : IClientManager
    {
        event EventHandler LocalServerStarted;

        AdminClient AdminClient { get; }

        /// <summary>
        /// Synchronous and returns nothing, so no login result is passed back through this call.
        /// </summary>
        void LoginManagement();
    }
}
