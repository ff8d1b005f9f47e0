using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Root client manager: connection, login and logout, registration, password recovery, and the
    /// feature services.
    /// </summary>
    public interface IvCloudClientManager : IClientManager
    {
        /// <summary>
        /// 被顶替
        /// </summary>
        event EventHandler AccountRelogining;
        /// <summary>
        /// 登录
        /// </summary>
        event EventHandler AccountRelogin;
        /// <summary>
        /// 开始顶替另外一个客户端
        /// </summary>
        event EventHandler ConnectionReplacing;
        /// <summary>
        /// 顶另一个客户端成功
        /// </summary>
        event EventHandler ConnectionReplaced;
        /// <summary>
        /// 账户密码被更改
        /// </summary>
        event EventHandler<string> AccountPasswordChanged;

        /// <summary>
        /// 匿名账户自动登录失败
        /// </summary>
        event EventHandler<LoginStatus> VisitorReloginFail;
        /// <summary>
        /// Carries the outcome of a scan-code login as a bool.
        /// </summary>
        event EventHandler<bool> ScanLoginState;
        /// <summary>
        /// Raised when Leaf changes, for example after it is reset or set to null.
        /// </summary>
        event Action LeafChanged;
        /// <summary>
        /// Feature services are read-only, except Upgrader, which is set from outside.
        /// </summary>
        bool IsConnected { get; }
        /// <summary>
        /// Settable so the host can supply a platform-specific upgrader.
        /// </summary>
        IUpgrader Upgrader { get; set; }
        IMessageCenter MessageCenter { get; }
        /// <summary>
        /// Feature services reached through the client; each is a separate interface.
        /// </summary>
        IRemedical Remedical { get; }
        IRemoteDiagnosis RemoteDiagnosis { get; }
        ICommunity Community { get; }
        IAccount Account { get; }

        /// <summary>The server network of the signed-in account (Account.NetworkType); the default without an account.</summary>
        ServerNetWork NetworkType { get; }
        IReport Report { get; }
        IShare Share { get; }
        ILive Live { get; }
        IAssignTerminal AssignTerminal { get; }

        /// <summary>
        /// 预约单系统
        /// </summary>
        IWorkOrderSystem WorkOrderSystem { get; }
        /// <summary>
        /// Training, teaching and live-talking services.
        /// </summary>
        ITraining Training { get; }
        ITeaching Teaching { get; }
        ILiveTalking LiveTalking { get; }
        IAfterSales AfterSales { get; }
        /// <summary>
        /// Carotid imaging, statistics and AI diagnosis services.
        /// </summary>
        ICarotid Carotid { get; }
        IDataStatistics DataStatistics { get; }
        IAIDiagnosis AIDiagnosis { get; }
        /// <summary>
        /// Front page service.
        /// </summary>
        IFrontPage FrontPage { get; }

        /// <summary>
        /// Live watching and live meeting services.
        /// </summary>
        ILiveWatcher LiveWatcher { get; }
        ILiveMeeting LiveMeeting { get; }

        /// <summary>
        /// Synchronous login; tokenId, authType and verifyCode are optional and cover token,
        /// alternate-auth and two-factor flows.
        /// </summary>
        LoginStatus Login(string accountName, string password, LoginSource loginSource, string clientId, bool isOffine = false, string tokenId = "", bool authType = false, string verifyCode = "");

        /// <summary>
        /// 尝试登出账号
        /// </summary>
        /// <param name="needKeepConnection">是否需要保持长连接</param>
        Task<LogoffStatus> LogoutAsync(bool needKeepConnection = false);

        /// <summary>
        /// 请求发送验证码
        /// </summary>
        /// <param name="registInfo"></param>
        /// <param name="registInfoCategory"></param>
        /// <param name="clientLanguage"></param>
        /// <returns></returns>
        RegistAccountStatus SendVerifyCode(string registInfo, RegistInfoCategory registInfoCategory, string clientLanguage);
        /// <summary>
        /// 注册账户
        /// </summary>
        /// <param name="registInfo"></param>
        /// <param name="verifyCode"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        RegistAccountStatus RegistAccount(string registInfo, string verifyCode, string userName, string password, RegistInfoCategory category);

        /// <summary>
        /// 持久的后台保持
        /// </summary>
        void StartBackgroundKeeper();

        /// <summary>
        /// 使用匿名账户登录
        /// </summary>
        /// <param name="visitorAccountId"></param>
        /// <param name="loginSource"></param>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        LoginStatus VisitorLogin(LoginSource loginSource, string visitorAccountId = "", string sessionId = "");

        /// <summary>
        /// 尝试登出匿名账号
        /// </summary>
        /// <param name="needKeepConnection">是否需要保持长连接</param>
        Task<LogoffStatus> VisitorLogoutAsync(bool needKeepConnection = false);

        /// <summary>
        /// 请求发送验证码
        /// </summary>
        /// <param name="registInfo"></param>
        /// <param name="registInfoCategory"></param>
        /// <param name="clientLanguage"></param>
        /// <returns></returns>
        //resetpassword step one
        RecoverPasswordStatus SendRecoverPasswordVerifyCode(string registInfo, RegistInfoCategory registInfoCategory, string clientLanguage);
        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="registInfo"></param>
        /// <param name="verifyCode"></param>
        /// <param name="password"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        //resetpassword step two
        RecoverPasswordStatus RecoverPassword(string registInfo, string verifyCode, string password, RegistInfoCategory category);
        /// <summary>
        /// 通过邮箱/手机号/密保问题重置
        /// </summary>
        /// <param name="registInfo"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        RecoverPasswordStatus RecoverPassword(string registInfo, string password);

        /// <summary>
        /// 获取用户的登录认证方式
        /// </summary>
        /// <param name="accountName"></param>
        /// <returns></returns>
        LoginAuthInfo GetUserLoginAuthType(string accountName);

        /// <summary>
        /// 启动客户端视频管理.  因为跨进程传输参数限制，使用变通方式的传递参数
        /// 此方法如果因为冲突，无法启动则进行重试
        /// </summary>
        /// <returns></returns>
        bool RunVideoManagement(bool isUploadWonderful = false, bool isOverseasWonderfulCase = false, Dictionary<string, string> editDatas = null);

        /// <summary>
        /// 清除下载文件缓存
        /// </summary>
        Task ClearDownloadFileCacheAsync();

        /// <summary>
        /// Current connection leaf; it can be reset under a lock or cleared with SetLeafNull.
        /// </summary>
        ClientLeaf Leaf { get; }
        /// <summary>
        /// Rebuilds the client leaf while holding a lock, so a concurrent user does not see a
        /// half-built leaf.
        /// </summary>
        void ResetClientLeafWithLock();

        /// <summary>
        /// 扫码登录
        /// </summary>
        /// <param name="uniqueCode"></param>
        /// <param name="loginSource"></param>
        /// <param name="additionalInformation"></param>
        bool ScanLogin(string uniqueCode, LoginSource loginSource, string additionalInformation);

        /// <summary>
        /// Clears Leaf; callers must allow for Leaf being null afterwards.
        /// </summary>
        void SetLeafNull();
        /// <summary>
        /// Settable flag read by the client.
        /// </summary>
        bool IsExisting { get; set; }

        /// <summary>
        /// Raised once loading completes.
        /// </summary>
        event Action Onloaded;

        /// <summary>
        /// 当前连接域名
        /// </summary>
        string CurrentDomainName
        {
            // Current server domain; setting it changes where the client connects.
            get;
            set;
        }

        /// <summary>
        /// 注册配置
        /// </summary>
        Dictionary<string, string> RegisterConfigs { get; set; }

        /// <summary>
        /// 查找截屏页面可用医院
        /// </summary>
        /// <returns></returns>
        List<Data.OrganizationInfo> FindScreenshotOrganization();

        /// <summary>
        /// 重新获取双因素验证码
        /// </summary>
        /// <param name="accountName"></param>
        /// <returns></returns>
        Task<bool> GetTowFactorVerifyCode(string accountName);
    }
}
