/*
 * Top-level client contract for the cloud service. It handles the connection, login and logout for
 * accounts and visitors, account registration and password recovery. Each feature area, such as
 * message center, community, report, live, training, after-sales and carotid, is exposed as a
 * property. Events report relogin progress, a replaced connection, a password change, a failed
 * visitor relogin and the scan-login state.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IvCloudClientManager : IClientManager
    {
        event EventHandler AccountRelogining;
        event EventHandler AccountRelogin;
        event EventHandler ConnectionReplaced;
        event EventHandler<string> AccountPasswordChanged;
        event EventHandler<LoginStatus> VisitorReloginFail;
        event EventHandler<bool> ScanLoginState;
        bool IsConnected { get; }
        /// <summary>
        ///   设置下次连接准备使用的网络。
        /// </summary>
        ServerNetWork NetworkType { get; set; }
        IUpgrader Upgrader { get; }
        IMessageCenter MessageCenter { get; }
        IRemedical Remedical { get; }
        IRemoteDiagnosis RemoteDiagnosis { get;}
        ICommunity Community { get; }
        IAccount Account { get; }
        IReport Report { get; }
        IShare Share { get; }
        ILive Live { get; }
        IAssignTerminal AssignTerminal { get; }
        IWorkOrderSystem WorkOrderSystem { get; }
        ITraining Training { get; }
        ITeaching Teaching { get; }
        ILiveTalking LiveTalking { get; }
        IAfterSales AfterSales { get; }
        ICarotid Carotid { get; }
        IDataStatistics DataStatistics { get; }
        IAIDiagnosis AIDiagnosis { get; }
        /// <summary>
        /// Synchronous; the result comes back as a LoginStatus rather than an exception.
        /// </summary>
        LoginStatus Login(string accountName, string password, LoginSource loginSource, string clientId, bool isOffine = false);
        Task<LogoffStatus> LogoutAsync(bool needKeepConnection = false);
        /// <summary>
        /// Registration takes two calls: SendVerifyCode for the registInfo first, then
        /// RegistAccount with the code received.
        /// </summary>
        RegistAccountStatus SendVerifyCode(string registInfo, RegistInfoCategory registInfoCategory, string clientLanguage);
        RegistAccountStatus RegistAccount(string registInfo, string verifyCode, string userName, string password, RegistInfoCategory category);
        void StartBackgroundKeeper();
        LoginStatus VisitorLogin(LoginSource loginSource, string visitorAccountId = "" , string sessionId = "");
        Task<LogoffStatus> VisitorLogoutAsync(bool needKeepConnection = false);
        /// <summary>
        /// Recovery follows the same order as registration: send a verify code first, then call
        /// RecoverPassword with it.
        /// </summary>
        RecoverPasswordStatus SendRecoverPasswordVerifyCode(string registInfo, RegistInfoCategory registInfoCategory, string clientLanguage);
        RecoverPasswordStatus RecoverPassword(string registInfo, string verifyCode, string password, RegistInfoCategory category);
        /// <summary>
        /// This overload takes no verify code or category, only the registration info and the new
        /// password.
        /// </summary>
        RecoverPasswordStatus RecoverPassword(string registInfo, string password);
        bool RunVideoManagement();
        Task ClearDownloadFileCacheAsync();
        ClientLeaf Leaf { get;  set; }
        /// <summary>
        /// Resets the client leaf under a lock, unlike assigning Leaf directly through its setter.
        /// </summary>
        void ResetClientLeafWithLock();
        bool ScanLogin(string uniqueCode, LoginSource loginSource, string additionalInformation);
    }
}
