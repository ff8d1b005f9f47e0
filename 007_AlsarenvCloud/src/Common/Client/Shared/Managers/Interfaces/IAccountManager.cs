/*
 * Declares what a client account manager offers: role flags, the current account detail, read-only
 * lists of organizations and terminals, change events, and asynchronous operations on the avatar,
 * profile, password, terminal covers and terminal assignment. It extends IClientManager and both
 * main-page data-loading interfaces, so an implementation must also satisfy those two loading
 * contracts. Callers read the lists and subscribe to the events. Operations that change data
 * return tasks whose result types report success or a status.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IAccountManager : IClientManager, ILoadDataBeforeShowMainPageManager, ILoadDataAfterShowMainPageManager
    {
        bool IsVisitor { get; set; }

        bool IsRecorder { get; set; }
        /// <summary>
        /// Unlike the neighbouring flags, this one has no setter, so callers can read it but cannot
        /// change it through this interface.
        /// </summary>
        bool HasAIDiagnosis { get; }
        bool IsVideoAdmin { get; set; }

        /// <summary>
        /// Has no setter, so callers cannot replace the account detail object through this
        /// interface.
        /// </summary>
        AccountDetail CurrentAccountDetail { get; }

        IReadOnlyList<OrganizationInfo> Organizations { get; }

        /// <summary>
        /// Both terminal lists are IReadOnlyList, so callers cannot add or remove terminals through
        /// these properties.
        /// </summary>
        IReadOnlyList<TerminalInfo> Terminals { get; }
        IReadOnlyList<TerminalInfo> LiveTerminals { get; }

        event EventHandler<AccountDetailUpdatedArgs> AccountDetailUpdated;
        event EventHandler<CollectionChangedArgs<Feature>> FeatureCollectionChanged;
        /// <summary>
        /// Carries no data, so a handler must read Terminals or LiveTerminals again to see the new
        /// state.
        /// </summary>
        event EventHandler TerminalsChanged;
        /// <summary>
        /// Search changes come as a bool notification plus separate add and remove events, each
        /// carrying the affected TerminalInfo.
        /// </summary>
        event EventHandler<bool> SearchLiveTerminalsChanged;
        event EventHandler<TerminalInfo> SearchLiveTerminalsAdd;
        event EventHandler<TerminalInfo> SearchLiveTerminalsRemove;
        event EventHandler<TerminalCoverIamgeChangedArgs> TermianlCoverChanged;
        event EventHandler<bool> RequestFinished;
        event EventHandler<TerminalInfoChangedArgs> TermianlInfoChanged;

        Task<bool> ChangeAccountAvatarAsync(string imagePath);

        /// <summary>
        /// Returns the avatar as raw bytes rather than a path, so the caller must decode or store
        /// the bytes itself.
        /// </summary>
        Task<byte[]> GetAccountAvatarAsync(string imageToken, byte[] smallAvatar);

        Task<bool> ChangeAccountInfoAsync(string nickName, string region,
                    string hospital, string department);

        Task<bool> ChangeNickNameAsync(string nickName);

        /// <summary>
        /// 修改登录密码
        /// </summary>
        /// <param name="originalPassword">原始密码</param>
        /// <param name="newPassword">新密码</param>
        /// <returns>修改密码的结果</returns> 
        Task<ChangePasswordResult> ChangeAccountPasswordAsync(string originalPassword, string newPassword);

        Task<byte[]> GetCoverImageAsync(string fileToken, bool isThumb);
        Task<AssignResult> RemoveAssigedTerminalAsync(string terminalId);
        /// <summary>
        /// Synchronous, unlike the operations around it, and returns only a bool for the given path
        /// and poster flag.
        /// </summary>
        bool PreviewTermianlCover(string path, bool isRecommendedPoster);

        /// <summary>
        /// The optional changed flag defaults to false, so a plain call passes only the search
        /// word.
        /// </summary>
        Task<bool> RefreshTerminalsAsync(string searchWord, bool changed = false);
        Task<AssignTerminalResult> AssignTerminalByUniqueIdAsync(string uniqueId);
        /// <summary>
        /// One overload takes full and small image bytes directly. The other takes a file path and
        /// an isRecommended flag that defaults to false. Both target one terminal by id and return
        /// an UpdateTerminalInfoStatus.
        /// </summary>
        Task<UpdateTerminalInfoStatus> ChangeTermianlInfoAsync(byte[] imageBytes, byte[] smallImageBytes, string description, string terminalId);
        Task<UpdateTerminalInfoStatus> ChangeTermianlInfoAsync(string description, string path, string terminalId, bool isRecommended = false);
        Task<AssignResult> AssignTerminalAsync(string dongleId, string password);
        /// <summary>
        /// The overloads mirror the cover choice: raw cover and small cover bytes, or the name of a
        /// recommended poster.
        /// </summary>
        Task<AssignResult> AddNewTermianlAsync(NewTerminalInfo info, byte[] coverData, byte[] smallCoverData);
        Task<AssignResult> AddNewTermianlAsync(NewTerminalInfo info, string recommendedPosterName);
        Task<CheckResult> IsTerminalExistingAsync(string terminalName);
        Task<IEnumerable<OrganizationInfo>> GetOrganizationInfosAsync(string countryName, string provinceName, string cityName);
        Task<string> GetUniquedIdByTerminalNameAsync(string terminalName);
    }
}
