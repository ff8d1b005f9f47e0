/*
 * Keeps one static list of client plugins, forwarding the list's change callbacks as
 * PluginCollectionChanged, and tracks which plugin is active. The static constructor always adds
 * MyPlugin and adds SystemSettingPlugin only for PersonalComputer logins. Other plugins come from
 * creator functions registered per PluginType. SychronizePlugins uses those creators to add or
 * remove plugins, so a type must be registered before it is synchronized. ClearCache and Dispose
 * tear plugins down, and ClearCache keeps the two built-in plugins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    internal static class ClientPluginContainer
    {
        private static readonly NotificationList<IClientPlugin> _availablePlugins;

        private static readonly Dictionary<PluginType, Func<IClientPlugin>> _clientPluginCreators;

        private static IClientPlugin _activePlugin;

        public static event EventHandler<CollectionChangedArgs<IClientPlugin>> PluginCollectionChanged;

        public static IEnumerable<IClientPlugin> AvailablePlugins => _availablePlugins;

        /// <summary>
        /// Switching deactivates the previous plugin before activating the new one. Assigning the
        /// current plugin again, or null when nothing is active, does nothing.
        /// </summary>
        public static IClientPlugin ActivePlugin
        {
            get { return _activePlugin; }
            set
            {
                if (_activePlugin != value)
                {
                    //Deactivate old plugin
                    if (_activePlugin != null)
                    {
                        _activePlugin.Active = false;
                    }
                    //Revise plugin reference,and activate new plugin
                    _activePlugin = value;
                    if (_activePlugin != null)
                    {
                        _activePlugin.Active = true;
                    }
                }
            }
        }

        static ClientPluginContainer()
        {
            _clientPluginCreators = new Dictionary<PluginType, Func<IClientPlugin>>();
            _availablePlugins = new NotificationList<IClientPlugin>(OnPluginCollectionChangedCallback);

            _availablePlugins.Add(new MyPlugin());
            var _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                _availablePlugins.Add(new SystemSettingPlugin());
            }
        }

        private static void OnPluginCollectionChangedCallback(object sender, CollectionChangedArgs<IClientPlugin> e)
        {
            PluginCollectionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Each PluginType may be registered only once; a second registration throws
        /// DuplicateNameException.
        /// </summary>
        public static void RegisterClientPluginCreator(PluginType featureName, Func<IClientPlugin> pluginCreator)
        {
            if (_clientPluginCreators.ContainsKey(featureName))
            {
                throw new DuplicateNameException($"Client plugin {featureName} has existed.");
            }
            _clientPluginCreators.Add(featureName, pluginCreator);
        }

        //Dynamically refresh available client plugins
        public static void SychronizePlugins(IEnumerable<PluginType> addedPluginTypes, IEnumerable<PluginType> removedPluginTypes)
        {
            // Lookups use this snapshot taken before any change. A type listed in both arguments
            // that was not already present is therefore added and then not found for removal. A
            // type with no registered creator throws NullReferenceException in either loop,
            // leaving changes already made in place.
            var availablePluginList = _availablePlugins.ToList();
            using (_availablePlugins.LockOnCollectionChanged())
            {
                foreach (var pluginType in addedPluginTypes)
                {
                    if (!_clientPluginCreators.ContainsKey(pluginType))
                    {
                        throw new NullReferenceException("Can not find plugin creator");
                    }
                    var plugin = availablePluginList.FirstOrDefault(x => x.Type == pluginType);
                    // Types already present are skipped, so adding the same type again creates no
                    // duplicate.
                    if (plugin == null)
                    {
                        Func<IClientPlugin> clientPluginCreator = _clientPluginCreators[pluginType];
                        _availablePlugins.Add(clientPluginCreator());
                    }
                }

                foreach (var pluginType in removedPluginTypes)
                {
                    if (!_clientPluginCreators.ContainsKey(pluginType))
                    {
                        throw new NullReferenceException("Can not find plugin creator");
                    }
                    var plugin = availablePluginList.FirstOrDefault(x => x.Type == pluginType);
                    if (plugin != null)
                    {
                        // The plugin is taken out of the list before it is disposed.
                        _availablePlugins.Remove(plugin);
                        plugin.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Each plugin's dispose failure is logged so the remaining plugins are still disposed. The
        /// plugin list itself is not emptied; only the creator registry is cleared, so types must
        /// be registered again after this call.
        /// </summary>
        public static void Dispose()
        {
            //Dispose all loaded plugins.
            foreach (var plugin in _availablePlugins)
            {
                try
                {
                    plugin.Dispose();
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Plugin {plugin.Type} dispose exception : {e}");
                }
               
            }
            _clientPluginCreators.Clear();
        }

        public static void ClearCache()
        {
            var count = _availablePlugins.Count;
            // Walks backwards so removing an item does not shift the items still to be visited.
            // MyPlugin is reset and SystemSettingPlugin is left as it is; every other plugin is
            // disposed and removed.
            for (var i = count - 1; i >= 0; i--)
            {
                var plugin = _availablePlugins[i];
                //重置个人账户信息
                if (plugin is MyPlugin)
                {
                    ((MyPlugin) plugin).Reset();
                    continue;
                }
                //设置不会更新
                if (plugin is SystemSettingPlugin)
                {
                    continue;
                }
                plugin.Dispose();
                _availablePlugins.Remove(plugin);
            }
        }
    }
}
