using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Plugins.Account;
using Alsaren.vCloud.Common.Client.Plugins.System;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers
{
    /// <summary>
    /// Client function features container
    /// </summary>
    public static class ClientPluginContainer
    {
        /// <summary>
        /// List the collection of available plugins.
        /// </summary>
        private static readonly NotificationList<IClientPlugin> _availablePlugins;
        private static readonly Dictionary<PluginType, Func<IClientPlugin>> _clientPluginCreators = new Dictionary<PluginType, Func<IClientPlugin>>();
        /// <summary>
        /// The plugin which user activated in the main view.
        /// Usually as a tab on the main view(not exclude for some special functions).
        /// </summary>
        private static IClientPlugin _activePlugin;

        /// <summary>
        /// Available plugins list changed event
        /// </summary>
        public static event EventHandler<CollectionChangedArgs<IClientPlugin>> PluginCollectionChanged;

        /// <summary>
        /// List of available plugin.
        /// Notify ui panel inner content by  "_availablePlugins.Add"
        /// </summary>
        public static IEnumerable<IClientPlugin> AvailablePlugins => _availablePlugins;


        /// <summary>
        /// Active plugin
        /// Notify tab ui panel selected by this.
        /// </summary>
        public static IClientPlugin ActivePlugin
        {
            get { return _activePlugin; }
            set
            {
                // Assigning the already active plugin does nothing, so Active is not toggled off
                // and on.
                if (_activePlugin != value)
                {
                    if (_activePlugin != null)
                    {
                        // The previous plugin is deactivated before the new one is activated, so
                        // at most one plugin is Active at a time.
                        _activePlugin.Active = false;
                    }

                    _activePlugin = value;
                    if (_activePlugin != null)
                    {
                        _activePlugin.Active = true;
                    }
                }
            }
        }
         
        /// <summary>
        /// Runs on first use of the container, so AppManager must already provide an
        /// IPlatformManager by then.
        /// </summary>
        static ClientPluginContainer()
        {
            _availablePlugins = new NotificationList<IClientPlugin>(OnPluginCollectionChangedCallback, 4);
            _availablePlugins.Add(new MyPlugin());

            // The settings module is added only for Standalone logins, and ClearCache keeps it in
            // place.
            if (AppManager.Instance.GetManager<IPlatformManager>().LoginSource == LoginSource.Standalone)
            {
                _availablePlugins.Add(new SystemSettingPlugin());//System setting panel
            }
        }

        private static void OnPluginCollectionChangedCallback(object sender, CollectionChangedArgs<IClientPlugin> e)
        {
            PluginCollectionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Register custom client plugin, and display it in a panel.
        /// 
        /// It can create a tab or other page in the panel.
        /// </summary>
        /// <param name="featureName">
        /// Identify plugin
        /// </param>
        /// <param name="pluginCreator">
        /// Plugin's instance
        /// </param>
        public static void RegisterClientPluginCreator(PluginType featureName, Func<IClientPlugin> pluginCreator)
        {
            // Each PluginType can be registered once; registering it again throws
            // DuplicateNameException.
            if (_clientPluginCreators.ContainsKey(featureName))
            {
                throw new DuplicateNameException(
                    $"Client plugin {featureName} has existed.");
            }

            _clientPluginCreators.Add(featureName, pluginCreator);
        }

        /// <summary>
        /// By providing the plugin type lists,
        /// this method will automaticly add or remove the client plugin which available.
        /// </summary>
        public static void SychronizePlugins(IEnumerable<PluginType> addedPluginTypes, IEnumerable<PluginType> removedPluginTypes)
        {
            // The snapshot is taken before any add or remove, so duplicate checks and removals see
            // only the plugins present on entry; a type listed twice in addedPluginTypes is
            // created twice.
            var arrayAvailablePlugins = _availablePlugins.ToList();
            // Collection change notifications are held while the lock is in scope, so the UI is
            // not notified per item during the batch.
            using (_availablePlugins.LockOnCollectionChanged())
            {
                foreach (var availablePluginType in addedPluginTypes)
                {
                    if (!_clientPluginCreators.ContainsKey(availablePluginType))
                    {
                        // An unknown type in the added list is skipped with a warning, while an
                        // unknown type in the removed list throws below.
                        Logger.WriteLineWarn(@"Can not find plugin creator");
                        continue;
                    }

                    // ShareBestCase is only added when the current language is English.
                    if (TranslateHelper.CurrentLanguage != "English" && availablePluginType == PluginType.ShareBestCase)
                        continue;

                    if ((arrayAvailablePlugins.FirstOrDefault(x => x.Type == availablePluginType)) == null)
                    {
                        _availablePlugins.Add(_clientPluginCreators[availablePluginType].Invoke());
                    }
                }

                foreach (var unavailablePluginType in removedPluginTypes)
                {
                    if (!_clientPluginCreators.ContainsKey(unavailablePluginType))
                    {
                        // Removing a type with no registered creator fails here, even if no plugin
                        // of that type is present.
                        throw new NullReferenceException(
                            @"Can not find plugin creator");
                    }

                    var pluginForRemoved = arrayAvailablePlugins.FirstOrDefault(x => x.Type == unavailablePluginType);
                    if (pluginForRemoved != null)
                    {

                        _availablePlugins.Remove(pluginForRemoved);
                        pluginForRemoved.Dispose();
                    }
                }
            }
        }

        #region User feedback
        public static void AddApplicationFeedbackViewModel()
        {
            var feedbackPlugin = _availablePlugins.ToList().FirstOrDefault(f => f.Type == PluginType.ApplicationFeedback);
            if (feedbackPlugin == null)
            {
                // Throws KeyNotFoundException if no ApplicationFeedback creator was registered,
                // for example after Dispose cleared the creators.
                _availablePlugins.Add(_clientPluginCreators[PluginType.ApplicationFeedback].Invoke());
            }
        }
        #endregion

        public static void Dispose()
        {
            // Each Dispose is guarded so one failing plugin does not stop the rest; the plugins
            // themselves stay in the collection.
            foreach (var plugin in _availablePlugins)
            {
                try
                {
                    plugin.Dispose();
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Plugin {plugin.Type} dispose exception : {ex}");
                }
            }

            // After this, RegisterClientPluginCreator must be called again before plugins can be
            // synchronized or feedback added.
            _clientPluginCreators.Clear();
        }

        public static void ClearCache()
        {
            // ON Close,
            //     1.reset Myplugin
            //     2.Dispose all other plugins except the system setting plugin
            // clear plugin from container.
            for (int i = _availablePlugins.Count - 1; i >= 0; i--)
            {
                var plugin = _availablePlugins[i];
                // MyPlugin is kept and reset rather than disposed, so the account module stays
                // present after sign-out.
                if (plugin is MyPlugin myPlugin)
                {
                    //1.reset pluin
                    myPlugin.Reset();
                }
                else if (!(plugin is SystemSettingPlugin))
                {
                    //2.Dispose all pugin
                    plugin.Dispose();
                    // Removal happens after Dispose, so a throwing Dispose leaves the plugin in
                    // the collection.
                    _availablePlugins.Remove(plugin);
                }
            }
        }
    }
}
