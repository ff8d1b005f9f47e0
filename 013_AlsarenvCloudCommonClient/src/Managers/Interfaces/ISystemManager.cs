using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract for the client's settings manager. It joins the client manager lifecycle and the
    /// set of managers whose data loads before the main page is shown.
    /// </summary>
    public interface ISystemManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// Raised when the account's settings have been loaded. Values read through GetParameter or
        /// GetValue before this point may not yet reflect the account.
        /// </summary>
        event EventHandler AccountSettingLoaded;

        /// <summary>
        /// 所有配置项
        /// </summary>
        IReadOnlyList<IParameter> Parameters { get; }

        /// <summary>
        /// 获取配置项
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <returns></returns>
        T GetParameter<T>(string name) where T : class, IParameter;

        /// <summary>
        /// 获取配置值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="name"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        T GetValue<T>(string name, T defaultValue = default);

        /// <summary>
        /// 保存用户配置
        /// </summary>
        void SaveUserSetting();

        /// <summary>
        /// Saves the user's common settings. This is a separate call from SaveUserSetting, so
        /// callers pick which group of settings to write.
        /// </summary>
        void SaveUserCommonSetting();

        /// <summary>
        /// Resets the system-level settings. The user settings saved by the two methods above are a
        /// separate group.
        /// </summary>
        void ResetSystemSetting();

        /// <summary>
        /// Adds a server-supplied parameter to the set exposed by Parameters, so it can then be
        /// looked up by name like any other setting.
        /// </summary>
        void AddServerItemParameter(IParameter parameter);

        /// <summary>
        /// 执行cmd命令
        /// </summary>
        /// <param name="shell"></param>
        /// <returns></returns>
        string DoCmd(string shell);

        /// <summary>
        /// The version of the running client as a string. Callers should compare it as text unless
        /// they parse it themselves.
        /// </summary>
        string CurrentVersion { get; }
    }
}
