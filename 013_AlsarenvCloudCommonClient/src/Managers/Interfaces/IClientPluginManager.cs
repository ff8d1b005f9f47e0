/*
 * Declares an internal contract that exposes the available client plugins and a shared-target
 * collection.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the system plugin manager
    /// </summary>
    interface IClientPluginManager : IClientManager
    {
        /// <summary>
        /// A read-only sequence, so this interface offers no way to add plugins.
        /// </summary>
        IEnumerable<IClientPlugin> AvailablePlugins { get; }

        ISharedTargetCollection GetSharedTargets { get; }
     
    }

}
