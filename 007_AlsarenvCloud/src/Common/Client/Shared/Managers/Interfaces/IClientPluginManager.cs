/*
 * Declares an internal manager that exposes the available client plugins and a collection of
 * shared targets.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface IClientPluginManager : IClientManager
    {
        /// <summary>
        /// A read-only enumerable, so callers cannot change the plugin set through it.
        /// </summary>
        IEnumerable<IClientPlugin> AvailablePlugins { get; }

        /// <summary>
        /// 根据提供的功能项，获取其支持的分享目标集合
        /// </summary>
        ISharedTargetCollection GetSharedTargets { get; }
    }
}
