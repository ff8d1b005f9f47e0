using DisplayPlugin.Common.Client.Shared.Common.Interfaces;
using DisplayPlugin.Common.Cleint.Shared.Managers.Interfaces.Data;
using System;
using System.Collections.Generic;

namespace DisplayPlugin.Common.Client.Shared.Managers.DisplayPlugin
{
    /// <summary>
    /// Registry of display plug-ins held as plain objects, so callers cast to the plug-in type they
    /// expect.
    /// </summary>
    public interface IDisplayPluginManager
    {
        /// <summary>
        /// 當前使用的DisplayPlugin的名稱
        /// </summary>
        string CurrentDisplayPluginName { get; }

        /// <summary>
        /// 已註冊的DisplayPlugin清單
        /// </summary>
        IReadOnlyList<object> DisplayPlugins { get; }

        /// <summary>
        /// 查詢特定名稱的DisplayPlugin並回傳
        /// </summary>
        /// <param name="typeName">DisplayPlugin名稱</param>
        /// <returns>指定名稱的DisplayPlugin</returns>
        object GetDisplayPlugin(string typeName);

        /// <summary>
        /// 查詢已註冊的DisplayPlugin清單
        /// </summary>
        /// <returns>已註冊的DisplayPlugin 物件陣列</returns>
        object GetDisplayPlugins();

        /// <summary>
        /// 註冊新的DisplayPlugin
        /// </summary>
        /// <param name="iDisplayPlugin">待註冊的DisplayPlugin</param>
        /// <param name="key">待註冊的DisplayPlugin的key</param>
        void RegisterDisplayPlugin(string key, object iDisplayPlugin);

        /// <summary>
        /// 移除已註冊的DisplayPlugin
        /// </summary>
        /// <param name="key">待移除的DisplayPlugin的key</param>
        void UnRegisterDisplayPlugin(string key);

        /// <summary>
        /// Selects the registered plug-in with this name and raises CurrentDisplayPluginChanged.
        /// </summary>
        void SetCurrentDisplayPlugin(string typeName);

        /// <summary>
        /// Raised whenever the current display plug-in is assigned.
        /// </summary>
        event EventHandler CurrentDisplayPluginChanged;
    }
}
