/*
 * Declares the contract for client configuration. It covers version flags, single-login settings,
 * account and password fields, the server address, license checks and account locking. Server
 * start, server expiry and account lock changes are announced through events.
 */
using System;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Common;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    ///  基础配置模块（读取客户端的配置文件）：
    ///  包含功能：
    ///  1.切换AllInOne的模式(Workstation or UploadSystem)
    /// </summary>
    public interface IClientConfigurationManager:IClientManager
    {
        /// <summary>
        /// 是否是柔性版
        /// </summary>
        bool IsAllInOneVersion { get; }

        /// <summary>
        /// 是否启用单点登录
        /// </summary>
        bool IsSingleLogin { get; set; }

        /// <summary>
        /// 单点登录模式
        /// </summary>
        int SingleMode { get; set; }

        /// <summary>
        /// 上次登录的用户
        /// </summary>
        string AccountName { get; set; }
        bool HasServerManagementPermission { get; }

        /// <summary>
        /// Settable, unlike the version flags, so callers can record whether the local server is
        /// running.
        /// </summary>
        bool IsLocalServerStarted { get; set; }

        bool IsCloudVersion { get; }

        bool IsInspectionVersion { get; }

        bool IsCartSystemVersion { get; }

        string NewPassword { get; set; }

        event Action ServerStarted;

        /// <summary>
        /// Its only payload is a string.
        /// </summary>
        event EventHandler<string> ServerExpired;
        /// <summary>
        /// 是否是本次登录的第一次
        /// </summary>
        bool IsFirstLogin { get; set; }

        void CheckLicense();

        AllInOneClientMode AllInOneClientMode { get; set; }

        void SetSeverAddress(string serverIp);

        void LoadAccountLockInfo();

        /// <summary>
        /// Takes both the account id and name, and createNew tells the implementation whether to
        /// create a new lock.
        /// </summary>
        void InvokeCurrentAccountLock(string accountId, string accountName, bool createNew);

        event EventHandler<string> AccountLockChanged;

        /// <summary>
        /// Read-only, unlike AccountName and NewPassword, so callers cannot assign it.
        /// </summary>
        string TokenId { get; }
    }
}
