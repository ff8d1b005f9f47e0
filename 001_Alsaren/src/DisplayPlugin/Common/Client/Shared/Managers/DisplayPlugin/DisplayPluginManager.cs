/*
 * Process-wide registry of display plugins keyed by string, which also tracks the plugin currently
 * in use. Plugins are stored as plain objects in a dictionary. Registering, unregistering and
 * lookup ignore null or empty keys. Selecting a plugin by key sets both the current name and the
 * current plugin, then raises CurrentDisplayPluginChanged. The single instance is created on first
 * access to Instance.
 */
using DisplayPlugin.Common.Client.Shared.Common.Interfaces;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DisplayPlugin.Common.Client.Shared.Managers.DisplayPlugin
{
    public class DisplayPluginManager : IDisplayPluginManager
    {
        /// <summary>
        /// Registered plugins by key. Values are untyped, so callers cast them to the plugin type
        /// they expect.
        /// </summary>
        private readonly Dictionary<string, object> _displayPlugins = new Dictionary<string, object>();
        private object _currentDisplayPlugin;

        /// <summary>
        /// 當前使用的DisplayPlugin
        /// </summary>
        public object CurrentDisplayPlugin
        {
            get => _currentDisplayPlugin;
            // Setting always raises CurrentDisplayPluginChanged, even when the same plugin is
            // assigned again.
            private set
            {
                _currentDisplayPlugin = value;
                OnCurrentDisplayPluginChanged();
            }
        }

        /// <summary>
        /// 已註冊的DisplayPlugin清單
        /// </summary>
        public IReadOnlyList<object> DisplayPlugins => _displayPlugins.Values.ToList();

        /// <summary>
        /// 當前使用的DisplayPlugin的名稱
        /// </summary>
        public string CurrentDisplayPluginName { get; private set; }

        private static DisplayPluginManager _displayPluginManager;

        public static DisplayPluginManager Instance
        {
            // Creates the single instance on the first read and returns that same instance
            // afterwards.
            get { return _displayPluginManager = _displayPluginManager ?? new DisplayPluginManager(); }
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain the manager.
        /// </summary>
        private DisplayPluginManager()
        {
        }

        /// <summary>
        /// 註冊新的DisplayPlugin
        /// </summary>
        /// <param name="key">待註冊的DisplayPlugin的key</param>
        /// <param name="iDisplayPlugin">待註冊的DisplayPlugin</param>
        public void RegisterDisplayPlugin(string key, object iDisplayPlugin)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // An existing key has its plugin replaced, so registering a key twice keeps only the
            // last plugin; a null plugin is stored as given.
            if (_displayPlugins.ContainsKey(key))
            {
                _displayPlugins[key] = iDisplayPlugin;
            }
            else
            {
                _displayPlugins.Add(key, iDisplayPlugin);
            }
        }

        /// <summary>
        /// 移除已註冊的DisplayPlugin
        /// </summary>
        /// <param name="key">待移除的DisplayPlugin的key</param>
        public void UnRegisterDisplayPlugin(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // Removing the key of the current plugin leaves CurrentDisplayPlugin and
            // CurrentDisplayPluginName unchanged.
            if (_displayPlugins.ContainsKey(key))
            {
                _displayPlugins.Remove(key);
            }
        }

        /// <summary>
        /// 查詢特定名稱的DisplayPlugin並回傳
        /// </summary>
        /// <param name="typeName">DisplayPlugin名稱</param>
        /// <returns>指定名稱的DisplayPlugin</returns>
        public object GetDisplayPlugin(string typeName)
        {
            // Returns null for a null, empty or unknown name instead of throwing.
            if (!string.IsNullOrEmpty(typeName) && _displayPlugins.TryGetValue(typeName, out var plugin))
            {
                return plugin;
            }

            return null;
        }

        /// <summary>
        /// 查詢已註冊的DisplayPlugin清單
        /// </summary>
        /// <returns>已註冊的DisplayPlugin 物件陣列</returns>
        public object GetDisplayPlugins()
        {
            // Returns a snapshot array typed as object, so later registrations do not change it.
            return _displayPlugins.Values.ToArray();
        }

        public void SetCurrentDisplayPlugin(string typeName)
        {
            // An unknown name leaves the current plugin unchanged and raises no event; a null name
            // throws from ContainsKey.
            if (_displayPlugins.ContainsKey(typeName))
            {
                // The name is set before the plugin, so handlers of the change event see both
                // values updated.
                CurrentDisplayPluginName = typeName;
                CurrentDisplayPlugin = _displayPlugins[typeName];
            }
        }


        private void OnCurrentDisplayPluginChanged()
        {
            CurrentDisplayPluginChanged?.Invoke(this, EventArgs.Empty);
        }
        public event EventHandler CurrentDisplayPluginChanged;
        public void Dispose()
        {

        }
    }
}
