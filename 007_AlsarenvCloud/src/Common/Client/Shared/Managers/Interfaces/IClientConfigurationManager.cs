/*
 * Declares client configuration: flags for the kind of version, the account name, local server
 * state with start and expiry events, a license check, all-in-one mode with a server address
 * setter, account lock handling, and a first-login flag.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IClientConfigurationManager : IClientManager
    {
        bool IsAllInOneVersion { get; }

        string AccountName { get; set; }

        bool HasServerManagementPermission { get; }

        /// <summary>
        /// IsLocalServerStarted is settable. ServerStarted is a parameterless Action event rather
        /// than an EventHandler, so its handlers receive no sender or arguments.
        /// </summary>
        bool IsLocalServerStarted { get; set; }

        bool IsCloudVersion { get; }

        bool IsInspectionVersion { get; }

        bool IsCartSystemVersion { get; }

        /// <summary>
        /// 当本地服务器启动完成时发生
        /// </summary>
        event Action ServerStarted;

        /// <summary>
        /// 当本地服务器使用受限产生的事件
        /// </summary>
        event EventHandler<string> ServerExpired;

        /// <summary>
        /// 检查当前系统版本的授权信息
        /// </summary>
        void CheckLicense();

        #region 一体机模式

        AllInOneClientMode AllInOneClientMode { get; set; }
        void SetSeverAddress(string serverIp);

        #endregion

        #region AccountLock操作

        void LoadAccountLockInfo();

        void InvokeCurrentAccountLock(string accountId, string accountName, bool createNew);

        event EventHandler<string> AccountLockChanged;

        #endregion

        bool IsFirstLogin { get; set; }
    }
}
