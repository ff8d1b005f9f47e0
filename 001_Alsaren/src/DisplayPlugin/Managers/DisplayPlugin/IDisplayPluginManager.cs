/*
 * Lists how display plugins are registered by key, looked up, listed and chosen as current, and
 * how callers learn of a change. Plugins are typed as object.
 */
using System;
using System.Collections.Generic;

namespace DisplayPlugin.Managers.DisplayPlugin
{
    public interface IDisplayPluginManager
    {
        string CurrentDisplayPluginName { get; }

        IReadOnlyList<object> DisplayPlugins { get; }

        object GetDisplayPlugin(string typeName);

        object GetDisplayPlugins();

        void RegisterDisplayPlugin(string key, object iDisplayPlugin);

        void UnRegisterDisplayPlugin(string key);

        void SetCurrentDisplayPlugin(string typeName);

        event EventHandler CurrentDisplayPluginChanged;
    }
}
