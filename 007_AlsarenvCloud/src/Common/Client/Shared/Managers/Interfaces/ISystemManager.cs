/*
 * Declares the system manager: a read-only parameter list, the server address, port and config,
 * name-based parameter and value lookups, and calls to save, reset and add server parameters.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ISystemManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {
        event EventHandler AccountSettingLoaded;

        IReadOnlyList<IParameter> Parameters { get; }

        string ServerAddress { get; }
        int Port { get; }

        ServerAddressConfig ServerConfig { get; }

        /// <summary>
        /// T must be a class that implements IParameter, which is the element type of Parameters.
        /// </summary>
        T GetParameter<T>(string name) where T : class, IParameter;

        /// <summary>
        /// T has no constraint, and omitting defaultValue gives default(T), such as null or 0.
        /// </summary>
        T GetValue<T>(string name, T defaultValue = default(T));

        void SaveUserSetting();

        void SaveUserCommonSetting();

        void ResetSystemSetting();
        void AddServerItemParameter(IParameter parameter);
        bool IsReplaceLoginServer();
    }
}
