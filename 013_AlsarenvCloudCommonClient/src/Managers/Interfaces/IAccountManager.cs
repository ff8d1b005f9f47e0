/*
 * Declares the client-side account manager. It exposes the signed-in account's details, role
 * flags, features, organizations and bound terminals, and raises events as these change. Its
 * methods edit the profile, avatar, signature and password, and bind, add, update, search or
 * unbind terminals; most of them return Tasks. Through the two load interfaces it inherits, it
 * also takes part in both data-loading phases around showing the main page.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Feature = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Feature;
using TerminalInfo = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.TerminalInfo;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// The role flags IsVisitor, IsRecorder, IsVideoAdmin and ifHasQCPermission are settable, while
    /// HasAIDiagnosis, IsAgentAuth and IsShareBestCaseAuth are get-only.
    /// </summary>
    public interface IAccountManager : IClientManager, ILoadDataBeforeShowMainPageManager, ILoadDataAfterShowMainPageManager
    {
        /// <summary>
        /// 获取或设置是否为访客(未绑定设备的账户为访客)
        /// </summary>
        bool IsVisitor { get; set; }

        /// <summary>
        /// 获取或设置是否为阅片账户角色
        /// </summary>
        bool IsRecorder { get; set; }

        /// <summary>
        ///  获取是否拥有AI权限（将检验报的是否显示AI诊断信息）
        /// </summary>
        bool HasAIDiagnosis { get; }

        /// <summary>
        ///  获取是否是专家坐席权限
        /// </summary>
        bool IsAgentAuth { get; }

        /// <summary>
        ///  获取是否是分享最佳案例权限
        /// </summary>
        bool IsShareBestCaseAuth { get; }
        /// <summary>
        /// 获取或设置当前账户是否为HIFU账户
        /// </summary>
        bool IsVideoAdmin { get; set; }

        /// <summary>
        ///  获取或设置是否拥有质控界面权限（质控者）
        /// </summary>
        bool ifHasQCPermission { get; set; }

        /// <summary>
        /// 获取当前用户的账户信息
        /// </summary>
        AccountDetail CurrentAccountDetail { get; }

        /// <summary>
        /// 用户信息修改事件
        /// </summary>
        event EventHandler<AccountDetailUpdatedArgs> AccountDetailUpdated;

        /// <summary>
        ///  获取医院数据(用于通过医院查找好友)
        /// </summary>
        event EventHandler AccountHospitalUpdated;

        /// <summary>
        /// 获取此账户的全国医院机构信息
        /// </summary>
        IReadOnlyList<OrganizationInfo> Organizations { get; }

        /// <summary>
        /// 获取当前账户所绑定的所有终端
        /// </summary>
        IReadOnlyList<TerminalInfo> Terminals { get; }

        /// <summary>
        /// 获取当前账户可连线的终端
        /// </summary>
        IReadOnlyList<TerminalInfo> LiveTerminals { get; }

        /// <summary>
        /// 获取当前账户所开通的所有功能
        /// </summary>
        List<Feature> Features { get; }

        /// <summary>
        /// A List&lt;Feature&gt; has no change notification of its own, so code watching Features
        /// relies on this event.
        /// </summary>
        event EventHandler<CollectionChangedArgs<Feature>> FeatureCollectionChanged;

        /// <summary>
        /// Carries no arguments, so handlers must reread Terminals or LiveTerminals to see the new
        /// state.
        /// </summary>
        event EventHandler TerminalsChanged;

        /// <summary>
        /// Passes a plain string about the added terminal, not a TerminalInfo.
        /// </summary>
        event EventHandler<String> OnAddNewTerminal;

        /// <summary>
        /// This bool-valued event reports live-terminal search changes together with
        /// SearchLiveTerminalsAdd and SearchLiveTerminalsRemove, which carry single TerminalInfo
        /// items.
        /// </summary>
        event EventHandler<bool> SearchLiveTerminalsChanged;

        event EventHandler<TerminalInfo> SearchLiveTerminalsAdd;

        event EventHandler<TerminalInfo> SearchLiveTerminalsRemove;

        /// <summary>
        /// Cover image changes and other terminal info changes arrive through two separate events:
        /// this one and TermianlInfoChanged.
        /// </summary>
        event EventHandler<TerminalCoverIamgeChangedArgs> TermianlCoverChanged;

        event EventHandler<bool> RequestFinished;

        event EventHandler<TerminalInfoChangedArgs> TermianlInfoChanged;

        /// <summary>
        /// Declared as a bare Action rather than an EventHandler, so handlers get no sender or
        /// arguments.
        /// </summary>
        event Action OnLoginSuccessfuled;

        /// <summary>
        /// 变更账户虚拟终端
        /// </summary>
        /// <param name="imagePath">图片路径</param>
        /// <returns>修改是否成功</returns>
        Task<bool> ChangeAccountAvatarAsync(string imagePath);

        /// <summary>
        /// 获取账户虚拟终端
        /// </summary>
        /// <param name="imageToken">账户图像门牌</param>
        /// <param name="smallAvatar">小尺寸图像头像</param>
        /// <returns></returns>
        Task<byte[]> GetAccountAvatarAsync(string imageToken, Byte[] smallAvatar);

        /// <summary>
        /// 修改账户昵称，院所和科室
        /// </summary>
        /// <param name="nickName">昵称</param>
        /// <param name="region">地区</param>
        /// <param name="hospital">院所</param>
        /// <param name="department">科室</param>
        /// <returns>修改是否成功</returns>
        Task<bool> ChangeAccountInfoAsync(string nickName, string region, string hospital, string department);

        /// <summary>
        /// 修改用户昵称
        /// </summary>
        /// <param name="nickName"></param>
        /// <returns></returns>
        Task<bool> ChangeNickNameAsync(string nickName);

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="originalPassword">原始密码</param>
        /// <param name="newPassword">新密码</param>
        /// <returns>修改是否成功</returns>
        Task<ChangePasswordResult> ChangeAccountPasswordAsync(string originalPassword, string newPassword);

        /// <summary>
        /// 获取虚拟终端图片
        /// </summary>
        /// <param name="fileToken">门牌号</param>
        /// <param name="isThumb">是否获取小尺寸图片</param>
        /// <returns></returns>
        Task<byte[]> GetCoverImageAsync(string fileToken, bool isThumb);

        /// <summary>
        /// Unbinds a terminal by id and reports an AssignResult, the same result type that binding
        /// and adding use.
        /// </summary>
        Task<AssignResult> RemoveAssigedTerminalAsync(string terminalId);

        /// <summary>
        /// 预览终端封面
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        bool PreviewTermianlCover(string path, bool isRecommendedPoster);

        /// <summary>
        /// The optional changed flag defaults to false when callers pass only the search word.
        /// </summary>
        Task<bool> RefreshTerminalsAsync(string searchWord, bool changed = false);

        /// <summary>
        /// Binds by unique id and returns an AssignTerminalResult, unlike the dongle-and-password
        /// binding, which returns an AssignResult; GetUniquedIdByTerminalNameAsync maps a terminal
        /// name to a string id.
        /// </summary>
        Task<AssignTerminalResult> AssignTerminalByUniqueIdAsync(string uniqueId);

        /// <summary>
        /// There are two ways to update a terminal: this one takes cover bytes at full and small
        /// size, and the next takes a file path plus a recommended-poster flag.
        /// </summary>
        Task<UpdateTerminalInfoStatus> ChangeTermianlInfoAsync(byte[] imageBytes, byte[] smallImageBytes, string description, string terminalId);

        Task<UpdateTerminalInfoStatus> ChangeTermianlInfoAsync(string description, string path, string terminalId, bool isRecommended=false);

        /// <summary>
        /// Binds a terminal using a dongle id and a password rather than a unique id.
        /// </summary>
        Task<AssignResult> AssignTerminalAsync(string dongleId, string password);

        /// <summary>
        /// Registers a new terminal with raw cover bytes (full and small); the overload below takes
        /// the name of a recommended poster instead.
        /// </summary>
        Task<AssignResult> AddNewTermianlAsync(NewTerminalInfo info, byte[] coverData, byte[] smallCoverData);

        Task<AssignResult> AddNewTermianlAsync(NewTerminalInfo info, string recommendedPosterName);

        /// <summary>
        /// Returns a three-way CheckResult, so a timeout is reported separately from NotExist.
        /// </summary>
        Task<CheckResult> IsTerminalExistingAsync(string terminalName);

        /// <summary>
        /// Filters by three place names: country, province and city.
        /// </summary>
        Task<IEnumerable<OrganizationInfo>> GetOrganizationInfosAsync(string countryName, string provinceName, string cityName);

        Task<string> GetUniquedIdByTerminalNameAsync(string terminalName);

        /// <summary>
        /// 查询指定账户(用于通过手机，邮箱查找好友)
        /// </summary>
        /// <param name="keyword">手机</param>
        /// <returns>正常登陆显示消息条数(0或1)</returns>
        Task<List<AccountDetail>> SearchAccurateUserAsync(string keyword);

        /// <summary>
        /// 修改账户昵称和医院
        /// </summary>
        /// <param name="name">昵称</param>
        /// <param name="hospitalName">医院名字</param>
        void ChangeAccountNameorHospitalAsync(string name, string hospitalName);

        /// <summary>
        /// 变更账户签名
        /// </summary>
        /// <param name="imagePath">签名路径路径</param>
        /// <returns>修改是否成功</returns>
        Task<bool> ChangeAccountSignatureAsync(string imagePath);

        /// <summary>
        /// 删除账户签名(从本地数据库和云端数据库删除)
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        Task<bool> DeleteSignatureFromLocaldbAndClouddbAndLocalfile(string imagePath);

        /// <summary>
        /// Gives no result value, unlike the Task&lt;bool&gt; version on IAccount.
        /// </summary>
        Task SendQRLoginAsync(string leafId);
    }
}
