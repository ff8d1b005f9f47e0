/*
 * Keeps display plugins in a lazily created singleton, keyed by string. It registers or replaces
 * plugins, removes them, looks them up and selects a current one. Selecting one stores its name,
 * then the plugin, whose setter raises CurrentDisplayPluginChanged. Unregistering the current
 * plugin leaves CurrentDisplayPlugin and its name as they were.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Interfaces;

namespace DisplayPlugin.Managers.DisplayPlugin
{
    public class DisplayPluginManager : IDisplayPluginManager
    {
        /// <summary>
        /// Every assignment raises the change event, even when the same plugin is selected again.
        /// </summary>
        public object CurrentDisplayPlugin
        {
            get => _currentDisplayPlugin;
            private set
            {
                _currentDisplayPlugin = value;
                OnCurrentDisplayPluginChanged();
            }
        }
        /// <summary>
        /// 使用Displayer的module
        /// </summary>
        public IReadOnlyList<object> DisplayPlugins => _displayPlugins.Values.ToList();

        /// <summary>
        /// 目前正在使用的Displayer名稱
        /// 我們每次只能被一個Displayer給用
        /// </summary>
        public string CurrentDisplayPluginName { get; private set; }

        public event EventHandler CurrentDisplayPluginChanged;

        private readonly Dictionary<string, object> _displayPlugins;
        private object _currentDisplayPlugin;
        private static DisplayPluginManager _displayPluginManager;

        /// <summary>
        /// Created on the first read of Instance; the constructor is private, so this is the only
        /// way to get one.
        /// </summary>
        public static DisplayPluginManager Instance => _displayPluginManager ?? (_displayPluginManager = new DisplayPluginManager());

        private DisplayPluginManager()
        {
          _displayPlugins = new Dictionary<string, object>();
        }

        /// <summary>
        /// A null or empty key is ignored. An existing key is overwritten, so the last registration
        /// wins. A null plugin value is stored as given.
        /// </summary>
        public void RegisterDisplayPlugin(string key, object iDisplayPlugin)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            if (_displayPlugins.ContainsKey(key))
            {
                _displayPlugins[key] = iDisplayPlugin;

                return;
            }

            _displayPlugins.Add(key, iDisplayPlugin);
        }

        /// <summary>
        /// Removing an unknown or empty key does nothing.
        /// </summary>
        public void UnRegisterDisplayPlugin(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            if (_displayPlugins.ContainsKey(key))
            {
                _displayPlugins.Remove(key);
            }
        }

        /// <summary>
        /// Returns null for a null or empty name and for an unregistered one.
        /// </summary>
        public object GetDisplayPlugin(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            return _displayPlugins.TryGetValue(typeName, out var iDisplayPlugin) ? iDisplayPlugin : null;
        }

        /// <summary>
        /// 取得當下所有的Displayer
        /// </summary>
        /// <returns></returns>
        public object GetDisplayPlugins()
        {
            // Returns a new array of the plugins, typed as object, so callers must cast it.
            return _displayPlugins.Values.ToArray();
        }

        /// <summary>
        /// An unknown name changes nothing and raises no event. A null name makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public void SetCurrentDisplayPlugin(string typeName)
        {
            if (!_displayPlugins.ContainsKey(typeName))
            {
                return;
            }

            // The name is set before the plugin because the plugin setter raises the event, so
            // handlers already see the new name.
            CurrentDisplayPluginName = typeName;
            CurrentDisplayPlugin = _displayPlugins[typeName];
        }

        private void OnCurrentDisplayPluginChanged()
        {
            CurrentDisplayPluginChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {

        }
    }
}
