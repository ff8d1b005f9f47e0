/*
 * Keeps the signed-in account's client-side state in memory, copies it into the local data store
 * and raises events when it changes. That state is the account detail, the feature list, the
 * organizations, the assigned terminals and a name-filtered "live" subset of them. At startup
 * LoadDataBeforeShowMainPage fills it from the local store only, then LoadDataAfterShowMainPage
 * replaces it with the server's copy and deletes local rows the server no longer lists. After
 * that, server pushes and the user's own actions go through the shared paths AddNewTerminal,
 * RemoveTerminal, CallFeatureCollectionChanged and AccountDetailChanged. Most swaps of the
 * terminal lists happen under _terminalLocker. Avatar, signature and cover images are cached in
 * the local store, keyed by the id parsed from their file token.
 */
using Log = Alsaren.IUS.Common.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal;
using SystemIO = System.IO.File;
using Alsaren.vCloud.Common.Client.Helpers;
namespace Alsaren.vCloud.Common.Client.Managers.Account
{
    /// <summary>
    /// LoadDataBeforeShowMainPage (local store only) and LoadDataAfterShowMainPage (server) satisfy
    /// the two load interfaces, and ClearCache satisfies ICacheManager. The constructor subscribes
    /// to three client events, and OnDisposeManagedResource removes the same three handlers.
    /// </summary>
    public class AccountManager : ClientManager, IAccountManager, ILoadDataBeforeShowMainPageManager, ILoadDataAfterShowMainPageManager, ICacheManager
    {
        #region 成员变量
        /// <summary>
        /// Taken only by UpdateOrganizations, around its check for an existing id and the add that
        /// follows it.
        /// </summary>
        private readonly object _organizationLocker = new object();

        /// <summary>
        /// Null until AccountDetailChanged first accepts a non-null detail, and set back to null by
        /// ClearCache. The avatar, signature, profile and add-terminal methods dereference it, so
        /// one of the load methods must have run before they are called.
        /// </summary>
        private AccountDetail _accountDetail;

        /// <summary>
        /// Held while _terminals or _liveTerminals are swapped or edited in RefreshTerminalsAsync,
        /// AddNewTerminal, RemoveTerminal, OnAssignUserTerminalsChanged and
        /// LoadDataAfterShowMainPage.
        /// </summary>
        private readonly object _terminalLocker = new object();

        private readonly ILocalDataManager _localDataManager;

        private readonly IvCloudClientManager _vCloudClientManager;

        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Full list of terminals assigned to the account, exposed read-only through Terminals. It
        /// is replaced wholesale when the server's copy differs in order or content, and edited in
        /// place by AddNewTerminal and RemoveTerminal.
        /// </summary>
        private List<TerminalInfo> _terminals = new List<TerminalInfo>();

        private List<OrganizationInfo> _organizations = new List<OrganizationInfo>();

        /// <summary>
        /// Terminals whose lower-cased name contains _searchWord, exposed through LiveTerminals.
        /// RefreshTerminalsAsync instead sets it straight to the server's search result.
        /// </summary>
        private List<TerminalInfo> _liveTerminals = new List<TerminalInfo>();

        /// <summary>
        /// Lower-cased term from the last RefreshTerminalsAsync call. Its empty start value matches
        /// every name, because Contains("") is true, so before any search every terminal counts as
        /// live.
        /// </summary>
        private string _searchWord = string.Empty;

        /// <summary>
        /// Null until the first CallFeatureCollectionChanged. While it is null, every incoming
        /// feature counts as added and none as deleted.
        /// </summary>
        private List<Feature> _features;

        /// <summary>
        /// Set by IsTerminalExistingAsync and consumed, then cleared, by a successful
        /// AssignTerminalAsync. The check must therefore run before the assignment.
        /// </summary>
        private CheckTerminalResultInfo _checkTerminalInfo;

        #endregion

        #region 公共属性

        /// <summary>
        /// Returns the stored list itself. CallFeatureCollectionChanged replaces the reference, and
        /// ClearCache empties it in place.
        /// </summary>
        public List<Feature> Features => _features;

        #endregion

        #region 公共方法
        /// <summary>
        /// 刷新Terminals
        /// </summary>
        /// <returns>是否成功</returns>
        public async Task<bool> RefreshTerminalsAsync(string searchWord, bool changed = false)
        {
            Log.Logger.WriteLineInfo("Refresh Terminals 开始");
            // Stored before the background work starts, so later AddNewTerminal and RemoveTerminal
            // calls filter the live list by this term. A null searchWord throws here, outside the
            // try below, so the caller gets the exception instead of false.
            _searchWord = searchWord.ToLower();
            return await Task.Run(async () =>
            {
                // Changes the priority of the pool thread that starts this lambda. Code after the
                // await below may resume on a different pool thread.
                Thread.CurrentThread.Priority = ThreadPriority.Highest;
                try
                {
                    Log.Logger.WriteLineInfo("Refresh Terminals 进入");
                    // The server is queried with searchWord in its original case. The lower-cased
                    // copy is used only for local filtering.
                    var terminals = await _vCloudClientManager.Account.GetAssignedTerminalsAsync(searchWord, true);
                    Log.Logger.WriteLineInfo("Refresh Terminals 结束");
                    List<TerminalInfo> terminalInfos = terminals.ToList();
                    bool terminalsUpdated = false;
                    bool liveTerminalsUpdated = false;
                    lock (_terminalLocker)
                    {
                        // Only an unfiltered refresh may replace the full list and write it to the
                        // store, since a non-empty search returns just the matching subset.
                        // SequenceEqual compares the elements in order using each element's
                        // Equals.
                        if (string.IsNullOrEmpty(searchWord) && !Terminals.SequenceEqual(terminalInfos))
                        {
                            _terminals = terminalInfos;
                            UpdateTerminalsToLocal(terminalInfos);
                            // Listeners are invoked through the main dispatcher after
                            // _terminalLocker is released, so a handler that waits on this lock
                            // from the main thread does not block.
                            terminalsUpdated = true;
                        }
                        // The changed flag forces a new live list and notification even when the
                        // contents match. For example, the same search run twice with changed
                        // false raises SearchLiveTerminalsChanged only the first time.
                        if (!_liveTerminals.SequenceEqual(terminalInfos) || changed)
                        {
                            _liveTerminals = terminalInfos;
                            liveTerminalsUpdated = true;
                        }
                    }
                    // TerminalsChanged is always dispatched before SearchLiveTerminalsChanged when
                    // both lists changed.
                    if (terminalsUpdated)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            TerminalsChanged?.Invoke(this, EventArgs.Empty);
                        });
                    }
                    if (liveTerminalsUpdated)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            SearchLiveTerminalsChanged?.Invoke(this, true);
                        });
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // On failure false is returned, but _searchWord keeps the new term.
                    Log.Logger.WriteLineError($"Refresh Terminals Exception :{ex.ToString()}");
                    return false;
                }
            });
        }

        /// <summary>
        /// 修改账户的头像
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public async Task<bool> ChangeAccountAvatarAsync(string imagePath)
        {
            try
            {
                // The 96x96 thumbnail is what the server and the group member rows receive. If
                // ImageHelper is null, smallAvatar stays null and the update below is skipped
                // after the upload.
                var smallAvatar = _platformManager.ImageHelper?.CreateImageThumbnail(imagePath, 96, 96, true);
                byte[] avatar = new byte[0];
                // On iOS the path is passed to LoadGalleryImage without a File.Exists check.
                // Elsewhere a missing file leaves avatar empty.
                if (_platformManager.OSType == OSType.IOS)
                {
                    avatar = _platformManager.ImageHelper?.LoadGalleryImage(imagePath) ?? new byte[0];
                }
                else
                {
                    if (SystemIO.Exists(imagePath))
                    {
                        avatar = _platformManager.ImageHelper?.LoadGalleryImage(imagePath) ?? new byte[0];
                    }
                }

                // Uploads even an empty array. A blank token means failure and nothing local
                // changes.
                string imageToken = await _vCloudClientManager.MessageCenter.UploadFileAsync(avatar);
                if (string.IsNullOrWhiteSpace(imageToken))
                {
                    return false;
                }
                // An empty full image or a missing thumbnail falls through to the final return
                // false, after the upload has already happened.
                if (avatar.Any() && smallAvatar != null)
                {
                    // The server gets the thumbnail plus the token of the full image. The full
                    // bytes are then cached under the new token's id, and the entry under the
                    // previous token's id is removed.
                    await _vCloudClientManager.Account.ChangeAvatarAsync(smallAvatar, imageToken);
                    ImageData imageData = new ImageData
                    {
                        Id = GetImageIdFromToken(imageToken),
                        ImageDatas = avatar
                    };
                    _localDataManager.Store(imageData);
                    if (!string.IsNullOrWhiteSpace(_accountDetail.AvatarImageToken))
                    {
                        ImageData tempData = new ImageData
                        {
                            Id = GetImageIdFromToken(_accountDetail.AvatarImageToken)
                        };
                        _localDataManager.Delete(tempData);
                    }

                    // The in-memory detail is updated before it is persisted. The event then
                    // carries only the SmallAvatar item.
                    _accountDetail.AvatarImageToken = imageToken;
                    _accountDetail.SmallAvatar = smallAvatar;
                    UpdateAccountDetailToLocal(_accountDetail);
                    AccountDetailItem accountDetailItem = new AccountDetailItem(AccountItemType.SmallAvatar, smallAvatar);
                    OnAccountDetailUpdated(new AccountDetailUpdatedArgs(new List<AccountDetailItem>() { accountDetailItem }));
                    // Copies the new thumbnail into every stored group member row whose MemberId
                    // is this account.
                    UpdateGroupsAvatar(smallAvatar, _accountDetail.Id);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Change Account Avatar Failed: {ex}");
                return false;
            }

            return false;
        }

        /// <summary>
        /// Tries four sources in order: the local image cache by token id, then a download into the
        /// cache folder, then the smallAvatar argument, then the default user avatar. An empty or
        /// null token skips straight to the third source.
        /// </summary>
        public async Task<byte[]> GetAccountAvatarAsync(string imageToken, byte[] smallAvatar)
        {
            if (!string.IsNullOrEmpty(imageToken))
            {
                byte[] avatar = await Task.Run(() =>
                 {
                     string id = GetImageIdFromToken(imageToken);
                     var imageData = _localDataManager.Get<ImageData>(id);
                     // A cache hit returns at once. Only a stored entry with null ImageDatas goes
                     // on to the download.
                     if (imageData?.ImageDatas != null)
                     {
                         return imageData.ImageDatas;
                     }
                     // The download cache folder sits under VCloudFolder and is created on demand.
                     string fileCachePath = Path.Combine(_platformManager.VCloudFolder, "DownloadFileCacheFolder");
                     if (!Directory.Exists(fileCachePath))
                     {
                         Directory.CreateDirectory(fileCachePath);
                     }
                     // The download comes back either as a ByteBuffer held in memory, or as a
                     // FileBuffer on disk that is read whole and then deleted. Any other result
                     // leaves bytes empty.
                     var getFileData = DownloadHelper.GetFile(imageToken, fileCacchePath: fileCachePath);
                     byte[] bytes = new byte[0];
                     if (getFileData is ByteBuffer)
                     {
                         bytes = ((ByteBuffer)getFileData).GetBytes();
                     }
                     else
                     {
                         if (getFileData is FileBuffer)
                         {
                             var fileBuffer = ((FileBuffer)getFileData);
                             bytes = fileBuffer.ReadBytes(0, fileBuffer.Size);
                             fileBuffer.DeleteFile();
                         }
                         Logger.WriteLineWarn("Get file size large than 4M(GetAccountAvatarAsync) ,it shoud be fileBuffer");
                     }
                     // Only a non-empty download is cached, so the next call for this token is
                     // answered from the store.
                     if (bytes.Any())
                     {
                         ImageData temp = new ImageData()
                         {
                             Id = id,
                             ImageDatas = bytes
                         };
                         _localDataManager.Store(temp);
                     }
                     return bytes;
                 });
                if (avatar != null && avatar.Any())
                {
                    return avatar;
                }
            }
            if (smallAvatar != null && smallAvatar.Any())
            {
                return smallAvatar;
            }
            return LoadImageHelper.LoadDefaultUserAvatar();

        }

        /// <summary>
        /// 修改账户密码
        /// </summary>
        /// <param name="originalPassword">原密码</param>
        /// <param name="newPassword">新密码</param>
        /// <returns>返回是否修改成功</returns>
        public async Task<ChangePasswordResult> ChangeAccountPasswordAsync(string originalPassword, string newPassword)
        {
            try
            {
                var changeResult = await _vCloudClientManager.Account.ChangePasswordAsync(originalPassword, newPassword);
                // Local profile data is touched only when the server reports Success. Every other
                // result is returned unchanged.
                if (changeResult == ChangePasswordResult.Success)
                {
                    AccountProfileConfig profileConfig = _localDataManager.AccountProfileConfig;
                    AccountProfile accountProfile = profileConfig?.AccountProfileItem.ProfileOfLastLogin;
                    //如果记住密码为真，更新config中的密码
                    if (accountProfile != null && accountProfile.IsRememberPassword)
                    {
                        profileConfig.AddOrUpate(accountProfile.ProcessId, accountProfile.AccountId,
                            accountProfile.AccountName,
                            newPassword, accountProfile.IsRememberPassword, accountProfile.AutoLogin,
                            profileConfig?.AccountProfileItem.ClientId, false);
                        _localDataManager.Store(profileConfig);
                    }
                }

                return changeResult;
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Change Account Password Failed: {ex}");
                // Any exception, from the server call or from the profile store, is reported as
                // Unknown.
                return ChangePasswordResult.Unknown;
            }
        }

        /// <summary>
        /// 更改账户的显示名称以及医院信息
        /// </summary>
        /// <param name="nickName">FormatName</param>
        /// <param name="region">地址</param>
        /// <param name="hospital">医院</param>
        /// <param name="department">科室</param>
        /// <returns>是否成功</returns>
        public async Task<bool> ChangeAccountInfoAsync(string nickName, string region, string hospital, string department)
        {
            try
            {
                // The gender is resent unchanged from CurrentAccountDetail, so the account detail
                // must already be loaded.
                var changeResult = await _vCloudClientManager.Account.ChangeAccountInfoAsync(nickName, CurrentAccountDetail.GenderType, region, hospital, department);
                if (changeResult)
                {
                    // The local copy and its events change only after the server accepts.
                    // UpdateAccountdetail reports just the fields that really differ.
                    UpdateAccountdetail(nickName, region, hospital, department);
                }

                return changeResult;
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Change Account Info Failed: {ex}");
                return false;
            }
        }

        public async Task<bool> ChangeNickNameAsync(string nickName)
        {
            // An unchanged nickname returns true without a server call.
            if (CurrentAccountDetail.NickName == nickName)
            {
                return true;
            }
            // Region, hospital and department are resent as they are, so only the nickname
            // changes.
            return await ChangeAccountInfoAsync(nickName, CurrentAccountDetail.Region,
                CurrentAccountDetail.Hospital, CurrentAccountDetail.Department);

        }

        /// <summary>
        /// 获取对应Terminal的封面图片,返回值1:小图floder | 大图floder
        /// </summary>
        /// <param name="fileToken"></param>
        /// <returns></returns>
        public async Task<byte[]> GetCoverImageAsync(string fileToken, bool isThumb)
        {
            try
            {
                // A cover token has the form "small|large". For "s1|l1", isThumb true downloads
                // "s1" and false downloads "l1". A token without exactly two parts throws, and the
                // catch returns the default terminal avatar.
                var fileTokens = GetFileTokens(fileToken);
                if (isThumb)
                {
                    return await GetCoverImage(fileTokens[0]);
                }
                else
                {
                    return await GetCoverImage(fileTokens[1]);
                }
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Get Teminal Cover Image Failed: {ex}");
                return LoadImageHelper.LoadDefaultTerminalAvatar();
            }
        }

        /// <summary>
        /// 用户根据TerminalUniqureId
        /// </summary>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        public async Task<AssignTerminalResult> AssignTerminalByUniqueIdAsync(string uniqueId)
        {
            AssignUserTerminalByUniqueIdResult2 assignResult ;
            try
            {
                // The server call returns null when no terminal has this unique id, and that case
                // is reported as NotExistError below.
                assignResult =
                    await _vCloudClientManager.AssignTerminal.AssignTerminalByUniqueIdAsync(uniqueId);
                // Raised as soon as the server replies, before the result is checked. It is
                // skipped only when the call throws.
                RequestFinished?.Invoke(this, true);
                if (assignResult == null)
                {
                    return new AssignTerminalResult(AssignResult.NotExistError, false);
                }

                AssignResult result = assignResult.AssignResult;
                bool canEditInfo = assignResult.CanEditInfo;
                TerminalMessage terminalMessage = assignResult.TerminalMessage;
                // Local lists change only for Success with a terminal message. Every other result
                // is passed back with the server's edit flag.
                if (terminalMessage != null && result == AssignResult.Success)
                {
                    // Asks the server for terminals by name to reuse its full TerminalInfo. If
                    // none has the same Id, a TerminalInfo is built from the message fields.
                    var allTerminals = await _vCloudClientManager.Account.GetAssignedTerminalsAsync(terminalMessage.Name, true);
                    TerminalInfo terminalInfo = allTerminals.FirstOrDefault(
                        x => x.Id == terminalMessage.Id);
                    if (terminalInfo == null)
                    {
                        terminalInfo = new TerminalInfo(terminalMessage.Id, terminalMessage.Description,
                            false,
                            terminalMessage.Name, terminalMessage.Model, terminalMessage.OrganizationId,
                            terminalMessage.OrganizationDescription, terminalMessage.FileToken,
                            terminalMessage.OrganizationName, terminalMessage.CreatorUserId, terminalMessage.SupportLive, terminalMessage.CreateTime, terminalMessage.IsRecommendedPoster)
                        {
                            UniqueId = uniqueId
                        };
                    }
                    else
                    {
                        terminalInfo.UniqueId = uniqueId;
                    }
                    
                    // A virtual device is never reported as editable, whatever the server allowed.
                    canEditInfo = canEditInfo && !terminalInfo.IsVirtualDevice;
                    // Only id, description and name are known here, so the other organization
                    // fields are empty. UpdateOrganizations ignores it when the id is already
                    // listed.
                    var organization = new OrganizationInfo(terminalMessage.OrganizationId,
                        terminalMessage.OrganizationDescription, string.Empty, string.Empty,
                        terminalMessage.OrganizationName, string.Empty);
                    UpdateOrganizations(organization);
                    // If a terminal with this Id is already listed, AddNewTerminal keeps the
                    // existing object and raises nothing.
                    AddNewTerminal(terminalInfo);
                    
                }
                return new AssignTerminalResult(result, canEditInfo);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Assign Terminal Failed: {ex}");
                return new AssignTerminalResult(AssignResult.InternalError, false);
            }
           
        }

        /// <summary>
        /// 删除已经被认领的Terminal
        /// </summary>
        /// <param name="terminalId">TerminalId</param>
        /// <returns>返回是否删除成功</returns>
        public async Task<AssignResult> RemoveAssigedTerminalAsync(string terminalId)
        {
            try
            {
                // A false result from the server maps to NotExistError, and the local list is left
                // alone.
                var deleteResult = await _vCloudClientManager.AssignTerminal.DeleteTerminalAsync(terminalId);
                if (deleteResult)
                {
                    //手动删除list保存的数据。
                    var newTerminalInfo = _terminals.FirstOrDefault(p => p.Id == terminalId);
                    // A terminal missing from the local list still yields Success, since the
                    // server deleted it.
                    if (newTerminalInfo != null)
                    {
                        RemoveTerminal(newTerminalInfo);
                    }

                    return AssignResult.Success;
                }

                return AssignResult.NotExistError;
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Remove User Terminal Failed: {ex}");
                return AssignResult.InternalError;
            }
        }

        /// <summary>
        /// 上传终端信息（图片，描述）
        /// </summary>
        /// <param name="imageBytes">大图</param>
        /// <param name="smallImageBytes">小图</param>
        /// <param name="description">描述</param>
        /// <param name="terminalId">终端Id</param>
        /// <returns></returns>
        public async Task<UpdateTerminalInfoStatus> ChangeTermianlInfoAsync(byte[] imageBytes, byte[] smallImageBytes, string description, string terminalId)
        {
            try
            {
                // Both cover sizes arrive ready-made, so nothing is loaded or compressed.
                // Exceptions map to Failed.
                return await UploadTerminalInfoAsync(imageBytes, smallImageBytes, description, terminalId);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Change terminal info failed: {ex}");
                return UpdateTerminalInfoStatus.Failed;
            }
        }

        public async Task<UpdateTerminalInfoStatus> ChangeTermianlInfoAsync(string description, string path, string terminalId, bool isRecommended = false)
        {
            try
            {
                UpdateTerminalInfoStatus result = UpdateTerminalInfoStatus.Failed;
                // A recommended poster sends the poster identifier in path with the flag true, and
                // nothing is uploaded. On Success that identifier becomes the terminal's local
                // file token, and TermianlInfoChanged carries it.
                if (isRecommended) //是否是推荐海报
                {
                    result =
                        await _vCloudClientManager.AssignTerminal.UpdateTermianlInfoAsync(terminalId, description, path, true);
                    if (result == UpdateTerminalInfoStatus.Success)
                    {
                        UpdateLocalTerminalPoster(terminalId, path, true, description);
                        TermianlInfoChanged?.Invoke(this, new TerminalInfoChangedArgs(path, terminalId, description));
                    }
                }
                else if (_platformManager.OSType == OSType.IOS)
                {
                    // On iOS the path is used without a File.Exists check, as in the avatar
                    // methods.
                    result = await UploadTerminalInfoAsync(path, description, terminalId);

                }
                else
                {
                    // A missing file leaves the result Failed, and no event is raised.
                    if (SystemIO.Exists(path))
                    {
                        result = await UploadTerminalInfoAsync(path, description, terminalId);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Change terminal info failed: {ex}");
                return UpdateTerminalInfoStatus.Failed;
            }
        }


        /// <summary>
        /// 根据路径上传当前的Terminal的信息
        /// </summary>
        /// <param name="path">需要上传封面的路径</param>
        /// <param name="description">描述</param>
        /// <param name="terminalId">需要更改的terminalId</param>
        /// <returns></returns>
        private async Task<UpdateTerminalInfoStatus> UploadTerminalInfoAsync(string path, string description, string terminalId)
        {
            List<TerminalCoverImageItem> terminalCoverItems = new List<TerminalCoverImageItem>();
            // The full-size image is sent as loaded. The small one is recompressed from the same
            // path.
            var originalData = _platformManager.ImageHelper.LoadGalleryImage(path);
            terminalCoverItems.Add(new TerminalCoverImageItem(CoverIamgeType.Original, originalData));
            var smallData = _platformManager.ImageHelper?.CompressImage(path, 100, 230, 230); // IImageHelper has no isNeedCut (square crop): the platform compresses within 230x230
            terminalCoverItems.Add(new TerminalCoverImageItem(CoverIamgeType.Small, smallData));
            UpdateTerminalInfoStatus result = UpdateTerminalInfoStatus.Failed;
            // An empty terminalId skips the server, so the result stays Failed. The event below is
            // still raised with the images.
            if (!string.IsNullOrEmpty(terminalId))
            {
                result = await UpdateTerminalInfoAsync(terminalId, description, smallData, originalData);
            }
            // Raised whatever the server result was, so listeners see the new cover even when the
            // update failed.
            TermianlInfoChanged?.Invoke(this, new TerminalInfoChangedArgs(terminalCoverItems, terminalId, description));
            return result;
        }
        /// <summary>
        /// 根据图片数据上传当前的Terminal的信息 byte
        /// </summary>
        /// <param name="imageBytes">大图</param>
        /// <param name="smallImageBytes">小图</param>
        /// <param name="description">描述</param>
        /// <param name="terminalId">需要更改的terminalId</param>
        /// <returns></returns>
        private async Task<UpdateTerminalInfoStatus> UploadTerminalInfoAsync(byte[] imageBytes, byte[] smallImageBytes, string description, string terminalId)
        {
            List<TerminalCoverImageItem> terminalCoverItems = new List<TerminalCoverImageItem>();
            terminalCoverItems.Add(new TerminalCoverImageItem(CoverIamgeType.Original, imageBytes));
            terminalCoverItems.Add(new TerminalCoverImageItem(CoverIamgeType.Small, smallImageBytes));
            UpdateTerminalInfoStatus result = UpdateTerminalInfoStatus.Failed;
            // Same rule as the path overload: without a terminal id nothing is sent, but the event
            // still fires.
            if (!string.IsNullOrEmpty(terminalId))
            {
                result = await UpdateTerminalInfoAsync(terminalId, description, smallImageBytes, imageBytes);
            }
            TermianlInfoChanged?.Invoke(this, new TerminalInfoChangedArgs(terminalCoverItems, terminalId, description));
            return result;
        }

        /// <summary>
        /// 修改封面图片
        /// </summary>
        /// <param name="path">快照路径</param>
        /// <returns>是否修改成功</returns>
        public bool PreviewTermianlCover(string path, bool isRecommendedPoster)
        {
            try
            {
                // A recommended poster is previewed by its path alone, and no image is loaded.
                if (isRecommendedPoster)
                {
                    //预览推荐图片
                    TermianlCoverChanged?.Invoke(this, new TerminalCoverIamgeChangedArgs(path, string.Empty));
                    return true;
                }

                bool result = false;

                if (_platformManager.OSType == OSType.IOS)
                {
                    // Preview only raises TermianlCoverChanged with an empty terminal id. Nothing
                    // is uploaded or stored.
                    result = PreviewImage(path);
                }
                else
                {
                    if (SystemIO.Exists(path))
                    {
                        result = PreviewImage(path);
                    }

                }
                return result;

            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Change Terminal Cover Failed: {ex}");
                return false;
            }
        }

        /// <summary>
        /// Builds the same original and small pair that UploadTerminalInfoAsync would upload, so
        /// the preview matches the later upload.
        /// </summary>
        private bool PreviewImage(string path)
        {
            var items = new List<TerminalCoverImageItem>();
            var originalData = _platformManager.ImageHelper.LoadGalleryImage(path);
            items.Add(new TerminalCoverImageItem(CoverIamgeType.Original, originalData));
            byte[] smallData = _platformManager.ImageHelper?.CompressImage(path, 100, 230, 230); // IImageHelper has no isNeedCut (square crop): the platform compresses within 230x230
            items.Add(new TerminalCoverImageItem(CoverIamgeType.Small, smallData));
            TermianlCoverChanged?.Invoke(this, new TerminalCoverIamgeChangedArgs(items, string.Empty));
            return true;
        }

        private void Account_FeatureChanged(object sender, IEnumerable<Feature> featuresArgs)
        {
            // Writes to the store only when the diff found additions or deletions, and then writes
            // the whole incoming list.
            var features = featuresArgs.ToList();
            if (CallFeatureCollectionChanged(features))
            {
                UpdateFeaturesToLocal(features);
            }
        }

        private void OnAssignUserTerminalsChanged(object sender, AssignUserTerminalsByAdminArgs e)
        {
            // Must run before _organizations is replaced, because it finds stale rows by comparing
            // the current list with the pushed one.
            DeleteOrganizationFromLocalData(e.Organization);
            _organizations = e.Organization;
            UpdateOrganizationsToLocal(_organizations);

            // Stale terminal rows are found against the pushed e.Terminals. The list kept in
            // memory is then fetched again from GetCurrentAccountDetails.
            DeleteTerminalFromLocalData(e.Terminals);
            var termianlsNew = _vCloudClientManager.Account.GetCurrentAccountDetails("");
            lock (_terminalLocker)
            {
                if (!Terminals.SequenceEqual(termianlsNew.Terminals))
                {
                    _terminals = termianlsNew.Terminals;
                }
            }

            // Persists the list and raises TerminalsChanged even when the fetched list was equal.
            // UpdateLiveTerminals(true) then rebuilds the filtered list with notification.
            UpdateTerminals();
            UpdateLiveTerminals(true);
        }

        /// <summary>
        /// An async void handler cannot pass exceptions back to the event's raiser, so everything
        /// is caught and logged here.
        /// </summary>
        private async void OnAssignTerminalChanged(object sender, AssignTerminalChangedArgs arg)
        {
            try
            {
                if (arg.IsAdd)
                {
                    // Like AssignTerminalByUniqueIdAsync, it prefers the server's full record for
                    // the pushed terminal and builds one from the event data only if none matches
                    // by Id.
                    var allTerminals =
                        await _vCloudClientManager.Account.GetAssignedTerminalsAsync(arg.TerminalInfo.Name, false);
                    TerminalInfo terminalInfo = allTerminals.FirstOrDefault(x => x.Id == arg.TerminalInfo.Id);
                    if (terminalInfo == null)
                    {
                        terminalInfo = new TerminalInfo(arg.TerminalInfo.Id, arg.TerminalInfo.Description, false,
                            arg.TerminalInfo.Name, arg.TerminalInfo.Model, arg.TerminalInfo.OrganizationId,
                            arg.TerminalInfo.OrganizationDecription, arg.TerminalInfo.FileToken,
                            arg.TerminalInfo.OrganizationName, arg.TerminalInfo.CreatorUserId, arg.TerminalInfo.SupportLive, arg.TerminalInfo.CreateTime, arg.TerminalInfo.IsRecommendedPoster)
                        {
                            UniqueId = arg.TerminalInfo.UniqueId
                        };
                    }
                    //更新Organizations

                    UpdateOrganizations(arg.OrganizationInfo);
                    //更新terminals
                    AddNewTerminal(terminalInfo);
                }
                else
                {
                    // RemoveTerminal matches by Id, so the pushed TerminalInfo need not be the
                    // stored object.
                    RemoveTerminal(arg.TerminalInfo);
                }
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"AccountManager OnAssignTerminalChanged error:{ex}");
            }
        }


        public void LoadDataAfterShowMainPage()
        {
            try
            {
                Log.Logger.WriteLineInfo("Begin AccountManager OnLogin ");
                // Synchronous server fetch. A null result raises an empty update so listeners stop
                // waiting, then returns with all local state unchanged.
                AccountDetail accountDetailNew = _vCloudClientManager.Account.GetCurrentAccountDetails("");
                Log.Logger.WriteLineInfo("End get server account datas");
                if (accountDetailNew == null)
                {
                    OnAccountDetailUpdated(new AccountDetailUpdatedArgs(new List<AccountDetailItem>()));
                    Log.Logger.WriteLineError("Account info is null");
                    return;
                }
                // The detail is persisted only when at least one field differed from the state
                // loaded from the local store.
                if (AccountDetailChanged(accountDetailNew))
                {
                    UpdateAccountDetailToLocal(accountDetailNew);
                }

                // Raised on every successful fetch, after the account detail is current and before
                // features and terminals are reconciled.
                OnLoginSuccessfuled?.Invoke();

                // Reads CurrentAccountDetail, which AccountDetailChanged has just set to the new
                // detail, and caches its signature under the signature token's id.
                ImageDataSignature imageData = new ImageDataSignature
                {
                    Id = GetImageIdFromToken(CurrentAccountDetail.SignatureImageToken),
                    ImageDatas = CurrentAccountDetail.SmallSignature
                };

                _localDataManager.Store(imageData);

                Log.Logger.WriteLineInfo("Account's infos has updated");

                List<Feature> tempFeatures = accountDetailNew.Features;
                if (CallFeatureCollectionChanged(tempFeatures))
                {
                    UpdateFeaturesToLocal(tempFeatures);
                }
                Log.Logger.WriteLineInfo("Account's features has updated");
                List<TerminalInfo> terminalInfos = accountDetailNew.Terminals;
                bool isEqual;
                // Stale terminal rows are deleted before _terminals is replaced, because the
                // deletion compares against the old list. The live list is rebuilt without
                // notification, since TerminalsChanged follows.
                lock (_terminalLocker)
                {
                    isEqual = Terminals.SequenceEqual(terminalInfos);
                    if (!isEqual)
                    {
                        DeleteTerminalFromLocalData(terminalInfos);

                        _terminals = terminalInfos;
                        UpdateLiveTerminals(false);
                        UpdateTerminalsToLocal(terminalInfos);
                    }
                }
                Log.Logger.WriteLineInfo("Account's terminals has updated");

                // Organizations are reconciled the same way, without taking a lock.
                bool organizationEqual = _organizations.SequenceEqual(accountDetailNew.Organizations);
                if (!organizationEqual)
                {
                    DeleteOrganizationFromLocalData(accountDetailNew.Organizations);
                    _organizations = accountDetailNew.Organizations;
                    UpdateOrganizationsToLocal(accountDetailNew.Organizations);
                }
                Log.Logger.WriteLineInfo("Account's organizations has updated");

                // One TerminalsChanged covers either change. When both lists are equal nothing is
                // raised, as after logging in again with unchanged data.
                if (!isEqual | !organizationEqual) //如果都相等，则可能为重新登录。
                {
                    TerminalsChanged?.Invoke(this, EventArgs.Empty);
                }

                //下载缓存模板信息
                DownLoadTemplateHelper.DeleteTemplateFile();
                if (accountDetailNew.TemplateInfos?.Count > 0)
                {
                    foreach (var templateInfo in accountDetailNew.TemplateInfos)
                    {
                        DownLoadTemplateHelper.DownLoadTemplateFile(templateInfo);
                    }
                }

                // Always raised at the end of a successful load, with null event args.
                AccountHospitalUpdated?.Invoke(this, null);
                Log.Logger.WriteLineInfo("End AccountManager OnLogin ");
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineInfo($"LoadDataAfterShowMainPage ex: {ex}");
            }
        }

        private async Task<UpdateTerminalInfoStatus> UpdateTerminalInfoAsync(string terminalId, string description, byte[] smallCoverData, byte[] originalCoverData)
        {
            string fileToken = string.Empty;
            // Covers are uploaded only when both sizes are non-empty. Otherwise an empty token is
            // sent with the description.
            if (smallCoverData != null && smallCoverData.Any() && originalCoverData != null && originalCoverData.Any())
            {
                fileToken = await GetCoverImageFileToken(smallCoverData, originalCoverData);
            }

            UpdateTerminalInfoStatus updateResult =
                await _vCloudClientManager.AssignTerminal.UpdateTermianlInfoAsync(terminalId, description, fileToken, false);
            if (updateResult == UpdateTerminalInfoStatus.Success)
            {
                // The local copy is updated only on Success, with the token actually sent, which
                // may be empty.
                UpdateLocalTerminalPoster(terminalId, fileToken, false, description);
            }

            return updateResult;

        }

        private void UpdateLocalTerminalPoster(string terminalId, string fileToken, bool isRecommendedPoster, string description)
        {
            // The entry in the full list is updated and persisted. The entry in the live list is
            // updated in memory only.
            TerminalInfo terminalInfo = _terminals.FirstOrDefault(x => x.Id == terminalId);
            if (terminalInfo != null)
            {
                //删掉旧的图片
                if (!terminalInfo.IsRecommendedPoster && !string.IsNullOrWhiteSpace(terminalInfo.FileToken))
                {
                    DeleteLocalTerminalCover(terminalInfo.FileToken);
                }

                terminalInfo.FileToken = fileToken;
                terminalInfo.IsRecommendedPoster = isRecommendedPoster;
                terminalInfo.Description = description;
                _localDataManager.Store(terminalInfo);
            }

            TerminalInfo liveTerminalInfo = _liveTerminals.FirstOrDefault(x => x.Id == terminalId);
            if (liveTerminalInfo != null)
            {
                liveTerminalInfo.FileToken = fileToken;
                liveTerminalInfo.IsRecommendedPoster = isRecommendedPoster;
                liveTerminalInfo.Description = description;
            }
        }

        private async Task<string> GetCoverImageFileToken(byte[] smallCoverData, byte[] originalCoverData)
        {
            // The two uploads run one after the other, small first.
            string smallCoverFileToken = await _vCloudClientManager.AssignTerminal.UploadCoverImageAsync(smallCoverData);
            string largeCoverFileToken = await _vCloudClientManager.AssignTerminal.UploadCoverImageAsync(originalCoverData);
            string fileToken = string.Empty;
            // The combined token exists only when both uploads returned tokens. For "s1" and "l1"
            // the result is "s1|l1", and both images are cached under their ids. Otherwise an
            // empty string is returned and nothing is cached.
            if(!string.IsNullOrWhiteSpace(smallCoverFileToken) && !string.IsNullOrWhiteSpace(largeCoverFileToken))
            {
                fileToken = smallCoverFileToken + "|" + largeCoverFileToken;
                StoreCoverImage(smallCoverFileToken, smallCoverData);
                StoreCoverImage(largeCoverFileToken, originalCoverData);
            }

            return fileToken;
        }

        #endregion

        #region 数据库方法
        void RemoveTerminal(TerminalInfo terminal)
        {
            lock (_terminalLocker)
            {
                // Looked up by Id, so the argument may be a copy, such as one taken from a server
                // event.
                var tempTerminal =
                    _terminals.FirstOrDefault(x => x.Id == terminal.Id);
                if (tempTerminal != null)
                {
                    _terminals.Remove(tempTerminal);
                    // Uses the stored FileToken but the argument's IsRecommendedPoster to decide
                    // whether cached cover images exist to delete.
                    if (!string.IsNullOrEmpty(tempTerminal.FileToken) && !terminal.IsRecommendedPoster)
                    {
                        DeleteLocalTerminalCover(tempTerminal.FileToken);
                    }
                    // When the last terminal of an organization goes, that organization is dropped
                    // from memory and from the store. This happens under _terminalLocker, not
                    // _organizationLocker.
                    if (_terminals.FirstOrDefault(x => x.OrganizationId == tempTerminal.OrganizationId) == null)
                    {
                        var deleteOrganization =
                            _organizations.FirstOrDefault(x => x.Id == tempTerminal.OrganizationId);
                        if (deleteOrganization != null)
                        {
                            _organizations.Remove(deleteOrganization);
                            _localDataManager.Delete<OrganizationInfo>(deleteOrganization.Id);
                        }
                    }
                    _localDataManager.Delete<TerminalInfo>(tempTerminal.Id); //删掉旧数据
                    // The events raised from here and from ChangeLiveTerminals run on the calling
                    // thread while _terminalLocker is still held.
                    UpdateTerminals();
                    ChangeLiveTerminals(tempTerminal, false);
                }
            }
        }

        private void AddNewTerminal(TerminalInfo terminal)
        {
            lock (_terminalLocker)
            {
                // A duplicate Id is ignored silently, with no store write and no event.
                if (_terminals.FirstOrDefault(x => x.Id == terminal.Id) == null)
                {
                    _terminals.Add(terminal);
                    // Raised in this order: OnAddNewTerminal, then TerminalsChanged through
                    // UpdateTerminals, then SearchLiveTerminalsAdd if the name matches the current
                    // search.
                    OnAddNewTerminal?.Invoke(this, terminal.Id);
                    UpdateTerminals();
                    ChangeLiveTerminals(terminal, true);
                }
            }

        }

        public event EventHandler<string> OnAddNewTerminal;
        /// <summary>
        /// Rebuilds the live list from _terminals using the stored search term. For example, with
        /// "us" a terminal named "US-01" is kept and "Lab" is dropped. The caller decides whether
        /// it holds _terminalLocker.
        /// </summary>
        private void UpdateLiveTerminals(bool needNotify = true)
        {
            List<TerminalInfo> tempTerminals = new List<TerminalInfo>();
            tempTerminals.AddRange(_terminals.Where(x =>
                x.Name.ToLower().Contains(_searchWord) ||
                x.Name.ToLower().Contains(_searchWord)
                || x.Name.ToLower().Contains(_searchWord)).ToList());
            _liveTerminals = tempTerminals;
            SearchLiveTerminalsChanged?.Invoke(this, needNotify);
        }

        private void ChangeLiveTerminals(TerminalInfo terminal, bool isAdd)
        {
            bool result = false;
            // Only a terminal whose name matches the current search touches the live list or
            // raises an event. A non-matching terminal changes nothing.
            if (terminal.Name.ToLower().Contains(_searchWord) ||
                terminal.Name.ToLower().Contains(_searchWord)
                || terminal.Name.ToLower().Contains(_searchWord))
            {
                var exist =
                    _liveTerminals.FirstOrDefault(x => x.Id == terminal.Id);
                if (isAdd)
                {
                    if (exist == null)
                    {
                        _liveTerminals.Add(terminal);
                    }
                }
                else
                {
                    if (exist != null)
                    {
                        // List.Remove matches by Equals, and RemoveTerminal passes the stored
                        // object here.
                        _liveTerminals.Remove(terminal);
                    }
                }

                // Set for every matching name, so the add or remove event fires even when the live
                // list already had, or already lacked, the terminal.
                result = true;
            }

            if (result)
            {
                if (isAdd)
                {
                    SearchLiveTerminalsAdd?.Invoke(this, terminal);
                }
                else
                {
                    SearchLiveTerminalsRemove?.Invoke(this, terminal);
                }
            }
        }

        public IReadOnlyList<TerminalInfo> Terminals => _terminals;

        public IReadOnlyList<TerminalInfo> LiveTerminals => _liveTerminals;

        /// <summary>
        /// Writes the whole list to the store and raises TerminalsChanged on the current thread,
        /// not through the main dispatcher.
        /// </summary>
        private void UpdateTerminals()
        {
            UpdateTerminalsToLocal(_terminals);
            TerminalsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateOrganizations(OrganizationInfo organization)
        {
            lock (_organizationLocker)
            {
                // Dedups by Id. When a new organization is added, the whole list is written back
                // to the store.
                if (_organizations.FirstOrDefault(x => x.Id == organization.Id) == null)
                {
                    _organizations.Add(organization);
                    UpdateOrganizationsToLocal(_organizations);
                }
            }
        }

        /// <summary>
        /// 存储封面图片
        /// </summary>
        /// <param name="fileToken"></param>
        /// <param name="imageData"></param>
        private void StoreCoverImage(string fileToken, byte[] imageData)
        {
            // A blank token stores nothing.
            if (!string.IsNullOrWhiteSpace(fileToken))
            {
                string id = GetImageIdFromToken(fileToken);
                TerminalImageData terminalImageData = new TerminalImageData
                {
                    Id = id,
                    ImageDatas = imageData
                };
                StoreTerminalImage(terminalImageData);
            }
        }

        private void StoreTerminalImage(TerminalImageData terminalImageData)
        {
            _localDataManager.Store(terminalImageData);
        }
        /// <summary>
        /// 獲取所有其他類型封面圖片
        /// </summary>
        /// <param name="fileToken"></param>
        /// <returns></returns>
        private async Task<byte[]> GetCoverImage(string fileToken)
        {
            // Always downloads through the shared file cache folder. The local TerminalImageData
            // entries are not consulted here.
            string fileCachePath = Path.Combine(_platformManager.VCloudFolder, "DownloadFileCacheFolder");
            if (!Directory.Exists(fileCachePath))
            {
                Directory.CreateDirectory(fileCachePath);
            }
            var imageData = await DownloadHelper.GetFileAsync(fileToken, cacheFilePath: fileCachePath);
            return imageData.GetBytes();
        }

        private byte[] GetCoverImageFromLocalData(string fileTokenId)
        {
            // Returns an empty array, never null, when no image is cached under the id.
            var imageData = _localDataManager.Get<TerminalImageData>(fileTokenId);
            if (imageData != null)
            {
                return imageData.ImageDatas;
            }

            return new byte[0];
        }

        private void DeleteLocalTerminalCover(string fileToken)
        {
            // Expects a "small|large" token and removes the cached entries for both parts. Any
            // other format throws from GetFileTokens.
            var fileTokens = GetFileTokens(fileToken);
            _localDataManager.Delete<TerminalImageData>(GetImageIdFromToken(fileTokens[0]));
            _localDataManager.Delete<TerminalImageData>(GetImageIdFromToken(fileTokens[1]));
        }

        #endregion

        #region 第一次加载数据

        public void LoadDataBeforeShowMainPage()
        {
            Log.Logger.WriteLineInfo("Enter get local account datas");
            // Reads only the local store, so the UI can show the last known state before the
            // server answers.
            string accountId = _localDataManager.AccountId;
            try
            {
                List<Feature> tempFeatures =
                    _localDataManager.GetAll<Feature>()
                        .ToList();
                CallFeatureCollectionChanged(tempFeatures);

                // A missing stored detail gives null, which AccountDetailChanged ignores without
                // raising an event.
                AccountDetail tempAccountDetail = _localDataManager?.Get<AccountDetail>(accountId);

                AccountDetailChanged(tempAccountDetail);


                IEnumerable<TerminalInfo> tempTerminalInfos = _localDataManager.GetAll<TerminalInfo>();
                _terminals = tempTerminalInfos != null ? tempTerminalInfos.ToList() : null;

                foreach (TerminalInfo terminalInfo in _terminals)
                {
                    // A stored "NotSet" value is replaced with the result of Translate() in memory
                    // only. The store keeps "NotSet".
                    if (terminalInfo.OrganizationDecription == "NotSet")
                    {
                        terminalInfo.OrganizationDecription = terminalInfo.OrganizationDecription.Translate();
                    }

                    if (terminalInfo.OrganizationName == "NotSet")
                    {
                        terminalInfo.OrganizationName = terminalInfo.OrganizationName.Translate();
                    }
                }

                IEnumerable<OrganizationInfo> tempOrganizationInfos = _localDataManager.GetAll<OrganizationInfo>();
                _organizations = tempOrganizationInfos != null ? tempOrganizationInfos.ToList() : null;

                foreach (var organizationInfo in _organizations)
                {
                    if (organizationInfo.Description == "NotSet")
                    {
                        organizationInfo.Description = organizationInfo.Description.Translate();
                    }

                    if (organizationInfo.OrganizationName == "NotSet")
                    {
                        organizationInfo.OrganizationName = organizationInfo.OrganizationName.Translate();
                    }
                }

                // The live list is built without its own notification because TerminalsChanged is
                // raised right after it.
                if (_terminals != null)
                {
                    UpdateLiveTerminals(false);
                    TerminalsChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Get local account Data failed :{ex}");
            }

            Log.Logger.WriteLineInfo("End get local account datas");
        }

        private bool CallFeatureCollectionChanged(List<Feature> serverFeatures)
        {
            if (serverFeatures == null)
            {
                Log.Logger.WriteLineWarn("Get Features is null");
                return false;
            }
            // The permission flags are recomputed on every call, even when the diff below finds
            // nothing. A "CoursesReplay" feature sets both IsRecorder and IsVideoAdmin; without it
            // they follow the Recorder and Master training roles.
            IsRecorder = serverFeatures.Any(t => t.Name == "CoursesReplay") || CurrentAccountDetail?.TrainingRoleType == TrainingRoleType.Recorder;
            IsVideoAdmin = serverFeatures.Any(t => t.Name == "CoursesReplay") || CurrentAccountDetail?.TrainingRoleType == TrainingRoleType.Master;
            HasAIDiagnosis = serverFeatures.Any(t => t.Name == "AIDiagnosis");
            IsAgentAuth = serverFeatures.Any(t => t.Name == "AgentExamination");
            IsShareBestCaseAuth = serverFeatures.Any(f => f.Name == "ShareBestCase");

            List<Feature> addFeatures;
            List<Feature> deletedFeatures;
            if (_features == null)
            {
                deletedFeatures = null;
                addFeatures = serverFeatures;
            }
            else
            {
                // An identical sequence means no change. The flags above are still refreshed.
                if (_features.SequenceEqual(serverFeatures))
                {
                    return false;
                }
                var featureNames = serverFeatures.Select(f => f.Name);
                // Deletions are found by name. Features whose Id no longer appears are also
                // removed from the store, which covers a feature whose name stayed the same but
                // whose Id changed.
                deletedFeatures = _features.Where(m => !featureNames.Contains(m.Name)).ToList();
                var featureIds = serverFeatures.Select(f => f.Id);
                var tempDeleteds = _features.Where(m => !featureIds.Contains(m.Id)).ToList();

                if (tempDeleteds != null && tempDeleteds.Count > 0)
                {
                    _localDataManager.DeleteMany<Feature>(tempDeleteds.Select(x => x.Id).ToList());
                }
                _localDataManager.DeleteMany<Feature>(deletedFeatures.Select(x => x.Id).ToList());
                var currentFeatureNames = _features.Select(f => f.Name);
                // Additions are found by name. For example, old [A, B] and new [B, C] give deleted
                // [A] and added [C], so the method returns true.
                addFeatures = serverFeatures.Where(f => !currentFeatureNames.Contains(f.Name)).ToList();



            }

            // A WorkOrderStystem feature is never reported as added, although it stays in
            // _features.
            addFeatures = addFeatures.Where(m => m.Name != PluginType.WorkOrderStystem.ToString()).ToList();
            _features = serverFeatures;
            // The event and the store deletion happen only when something was added or deleted.
            // The caller then stores the full list when true comes back.
            if (addFeatures.Count > 0 || deletedFeatures?.Count > 0)
            {
                Log.Logger.WriteLineInfo($"Call feature collection changed,removed: {deletedFeatures?.Count},added: {addFeatures.Count}");
                var changedArgs = new CollectionChangedArgs<Feature>(deletedFeatures, addFeatures);
                FeatureCollectionChanged?.Invoke(this, changedArgs);
                DeleteFeaturesFromLocal(deletedFeatures);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断account是否改变
        /// </summary>
        /// <param name="newAccountDetail"></param>
        /// <returns></returns>
        private bool AccountDetailChanged(AccountDetail newAccountDetail)
        {
            // Null returns false and raises no event.
            if (newAccountDetail == null)
            {
                return false;
            }
            List<AccountDetailItem> changedItems =
                new List<AccountDetailItem>();
            try
            {

                // An empty avatar becomes the default before comparison. So when a stored default
                // avatar meets an empty new one, no change is reported.
                if (newAccountDetail.SmallAvatar == null || newAccountDetail.SmallAvatar.Length == 0)
                {
                    newAccountDetail.SmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
                }
                // First load reports all eight items, even empty ones, so listeners fill every
                // field. DefaultTemplateId is reported only in the comparison branch.
                if (_accountDetail == null)
                {
                    changedItems.Add(new AccountDetailItem(AccountItemType.UserName, newAccountDetail.Name));
                    changedItems.Add(new AccountDetailItem(AccountItemType.FullName, newAccountDetail.FullName));
                    changedItems.Add(new AccountDetailItem(AccountItemType.NickName, newAccountDetail.NickName));
                    changedItems.Add(new AccountDetailItem(AccountItemType.Hospital, newAccountDetail.Hospital));
                    changedItems.Add(new AccountDetailItem(AccountItemType.Department, newAccountDetail.Department));
                    changedItems.Add(new AccountDetailItem(AccountItemType.Region, newAccountDetail.Region));
                    changedItems.Add(new AccountDetailItem(AccountItemType.SmallAvatar, newAccountDetail.SmallAvatar));
                    changedItems.Add(new AccountDetailItem(AccountItemType.SmallSignature, newAccountDetail.SmallSignature));
                }
                else
                {
                    if (newAccountDetail.Name != _accountDetail.Name)
                    {
                        changedItems.Add(new AccountDetailItem(AccountItemType.UserName, newAccountDetail.Name));
                    }

                    if (newAccountDetail.FullName != _accountDetail.FullName)
                    {
                        changedItems.Add(new AccountDetailItem(AccountItemType.FullName, newAccountDetail.FullName));
                    }
                    // The nickname is also reported whenever FullName is empty, even when the
                    // nickname itself did not change.
                    if (_accountDetail.NickName != newAccountDetail.NickName || string.IsNullOrEmpty(newAccountDetail.FullName))
                    {
                        changedItems.Add(new AccountDetailItem(AccountItemType.NickName, newAccountDetail.NickName));
                    }

                    if (newAccountDetail.Hospital != _accountDetail.Hospital)
                    {
                        changedItems.Add(new AccountDetailItem(AccountItemType.Hospital, newAccountDetail.Hospital));
                    }

                    if (newAccountDetail.Department != _accountDetail.Department)
                    {
                        changedItems.Add(new AccountDetailItem(AccountItemType.Department, newAccountDetail.Department));
                    }

                    if (newAccountDetail.Region != _accountDetail.Region)
                    {
                        changedItems.Add(new AccountDetailItem(AccountItemType.Region, newAccountDetail.Region));
                    }

                    // If the stored avatar were null, SequenceEqual would throw. The catch would
                    // then raise an empty update and keep the old detail.
                    if (!newAccountDetail.SmallAvatar.SequenceEqual(_accountDetail.SmallAvatar))
                    {
                        changedItems.Add(new AccountDetailItem(AccountItemType.SmallAvatar, newAccountDetail.SmallAvatar));
                    }

                    if (newAccountDetail.DefaultTemplateId != _accountDetail.DefaultTemplateId)
                    {
                        changedItems.Add(new AccountDetailItem(AccountItemType.DefaultTemplateId, newAccountDetail.DefaultTemplateId));
                    }

                    // A null signature is turned into an empty array, so later comparisons and
                    // listeners never see null from here.
                    if (newAccountDetail.SmallSignature == null)
                    {
                        newAccountDetail.SmallSignature = new byte[0];
                        if (_accountDetail.SmallSignature == null ||
                            !newAccountDetail.SmallSignature.SequenceEqual(_accountDetail?.SmallSignature))
                        {
                            changedItems.Add(new AccountDetailItem(AccountItemType.SmallSignature,
                                newAccountDetail.SmallSignature));
                        }
                    }
                    else
                    {
                        if (_accountDetail.SmallSignature == null ||
                            !newAccountDetail.SmallSignature.SequenceEqual(_accountDetail?.SmallSignature))
                        {
                            changedItems.Add(new AccountDetailItem(AccountItemType.SmallSignature,
                                newAccountDetail.SmallSignature));
                        }
                    }
                }
                // Replaced before the event, so handlers that read CurrentAccountDetail see the
                // new values.
                _accountDetail = newAccountDetail;

                // Raised even with an empty list. The return value tells the caller whether to
                // persist.
                OnAccountDetailUpdated(new AccountDetailUpdatedArgs(changedItems));
            }
            catch (Exception ex)
            {
                OnAccountDetailUpdated(new AccountDetailUpdatedArgs(new List<AccountDetailItem>()));
                Log.Logger.WriteLineError($"Get changed account detail failed :{ex}");
            }

            return changedItems.Count > 0;
        }

        /// <summary>
        /// 更新account detail 到本地数据库
        /// </summary>
        /// <param name="accountDetail"></param>
        private void UpdateAccountDetailToLocal(AccountDetail accountDetail)
        {
            // A store failure is logged and swallowed, so the in-memory state may be ahead of the
            // store.
            try
            {
                _localDataManager?.Store(accountDetail);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Update account info failed :{ex}");

            }
        }

        private void UpdateFeaturesToLocal(IList<Feature> features)
        {
            try
            {
                _localDataManager?.StoreMany(features);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Update Features failed :{ex}");
            }
        }

        private void DeleteFeaturesFromLocal(IList<Feature> features)
        {
            try
            {
                // CallFeatureCollectionChanged passes null here on the first load, and that case
                // is skipped.
                if (features == null)
                {
                    return;
                }
                _localDataManager?.DeleteMany(features);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Delete Features failed :{ex}");
            }
        }

        private void UpdateTerminalsToLocal(IList<TerminalInfo> terminals)
        {
            try
            {

                _localDataManager?.StoreMany(terminals);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Update Terminals failed :{ex}");
            }
        }

        private void UpdateOrganizationsToLocal(IList<OrganizationInfo> organizations)
        {
            try
            {
                _localDataManager?.StoreMany(organizations);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Update Organizations failed :{ex}");
            }
        }

        private string[] GetFileTokens(string fileToken)
        {
            // "s1|l1" gives ["s1", "l1"]. "s1" and "a|b|c" throw InvalidDataException.
            var fileTokens = fileToken.Split('|');
            if (fileTokens.Length == 2)
            {
                return fileTokens;
            }
            else
            {
                throw new InvalidDataException("No file tokens in token.");
            }
        }

        private string GetImageIdFromToken(string urlToken)
        {
            // The token is parsed by FileTokenInfo, and its TokenId is the key for every cached
            // image entry.
            var fileToken = new FileTokenInfo(urlToken);
            return fileToken.TokenId;
        }

        private void UpdateAccountdetail(string nickName, string region, string hospital, string department)
        {
            List<AccountDetailItem> changedAccountItems = new List<AccountDetailItem>();
            // Only fields that differ are assigned and reported. With no change nothing is
            // persisted or raised.
            if (_accountDetail.NickName != nickName)
            {
                _accountDetail.NickName = nickName;
                changedAccountItems.Add(new AccountDetailItem(AccountItemType.NickName, nickName));
            }

            if (_accountDetail.Region != region)
            {
                _accountDetail.Region = region;
                changedAccountItems.Add(new AccountDetailItem(AccountItemType.Region, region));
            }

            if (_accountDetail.Hospital != hospital)
            {
                _accountDetail.Hospital = hospital;
                changedAccountItems.Add(new AccountDetailItem(AccountItemType.Hospital, hospital));
            }

            if (_accountDetail.Department != department)
            {
                _accountDetail.Department = department;
                changedAccountItems.Add(new AccountDetailItem(AccountItemType.Department, department));
            }
            
            if (changedAccountItems.Any())
            {
                UpdateAccountDetailToLocal(_accountDetail);
                OnAccountDetailUpdated(new AccountDetailUpdatedArgs(changedAccountItems));
            }
        }

        private void DeleteOrganizationFromLocalData(List<OrganizationInfo> organizations)
        {
            var newOrganizationIds = organizations.Select(x => x.Id).ToList();
            // Rows to delete are the ids in the current list that are absent from the new one, so
            // this must run before _organizations is replaced.
            var deleteOrganizationsIds = Organizations.Where(x => !newOrganizationIds.Contains(x.Id))
                .Select(x => x.Id).ToList();
            int size = deleteOrganizationsIds.Count / 10;
            int num = 0;
            var deleteObjectIds = new List<string>();
            // Up to 100 ids go in one call. Above that they go in batches of Count/10. For
            // example, 250 ids make 10 calls of 25, and 105 ids make 10 calls of 10 plus a final
            // call of 5.
            if (size == 0 || deleteOrganizationsIds.Count <= 100)
            {
                _localDataManager.DeleteMany<OrganizationInfo>(deleteOrganizationsIds);
                return;
            }
            foreach (var id in deleteOrganizationsIds)
            {

                num++;
                deleteObjectIds.Add(id);
                if (num % size == 0)
                {
                    _localDataManager.DeleteMany<OrganizationInfo>(deleteObjectIds);
                    deleteObjectIds.Clear();
                }
            }

            if (deleteObjectIds.Count != 0)
            {
                _localDataManager.DeleteMany<OrganizationInfo>(deleteObjectIds);
            }

        }

        private void DeleteTerminalFromLocalData(List<TerminalInfo> terminlas)
        {
            var newTerminalIds = terminlas.Select(x => x.Id).ToList();
            var deleteTerminalIds = Terminals.Where(x => !newTerminalIds.Contains(x.Id))
                .Select(x => x.Id).ToList();
            int size = deleteTerminalIds.Count / 20;
            int num = 0;
            var deleteObjectIds = new List<string>();
            // Same rule with batches of Count/20. For example, 250 ids give a batch size of 12, so
            // 20 calls of 12 and a final call of 10.
            if (size == 0 || deleteTerminalIds.Count <= 100)
            {
                _localDataManager.DeleteMany<TerminalInfo>(deleteTerminalIds);
                return;
            }
            foreach (var id in deleteTerminalIds)
            {
                num++;
                deleteObjectIds.Add(id);
                if (num % size == 0)
                {
                    _localDataManager.DeleteMany<TerminalInfo>(deleteObjectIds);
                    deleteObjectIds.Clear();
                }
            }

            if (deleteObjectIds.Count != 0)
            {
                _localDataManager.DeleteMany<TerminalInfo>(deleteObjectIds);
            }
        }

        private void UpdateGroupsAvatar(byte[] smallAvatar, string accountId)
        {
            // Every stored group member row for this account gets the new thumbnail, so group
            // views show it without a server round trip.
            var members =
                _localDataManager.GetMany<LocalTableMember>(
                    m => m.MemberId == accountId).ToList();
            members.ForEach(m => { m.SmallAvatar = smallAvatar; });
            _localDataManager.StoreMany(members);
        }
        private void UpdateGroupsSignature(byte[] smallSignature, string accountId)
        {
            var members =
                _localDataManager.GetMany<LocalTableMember>(
                    m => m.MemberId == accountId).ToList();
            // A null signature, passed by the delete method, clears the signature in those rows.
            members.ForEach(m => { m.SmallSignature = smallSignature; });
            _localDataManager.StoreMany(members);
        }

        #endregion
        private void OnAccountDetailUpdated(AccountDetailUpdatedArgs accountDetailUpdatedArgs)
        {
            AccountDetailUpdated?.Invoke(this, accountDetailUpdatedArgs);
        }
        public event EventHandler<AccountDetailUpdatedArgs> AccountDetailUpdated;

        public event EventHandler AccountHospitalUpdated;

        public event EventHandler<CollectionChangedArgs<Feature>> FeatureCollectionChanged;

        public event Action OnLoginSuccessfuled;

        public event EventHandler TerminalsChanged;

        /// <summary>
        /// The argument is true from RefreshTerminalsAsync and OnAssignUserTerminalsChanged, and
        /// false during the load methods.
        /// </summary>
        public event EventHandler<bool> SearchLiveTerminalsChanged;

        public event EventHandler<TerminalInfo> SearchLiveTerminalsAdd;

        public event EventHandler<TerminalInfo> SearchLiveTerminalsRemove;

        /// <summary>
        /// Raised with true right after the server replies to an assign or add request, before
        /// local lists change.
        /// </summary>
        public event EventHandler<bool> RequestFinished;

        public event EventHandler<TerminalCoverIamgeChangedArgs> TermianlCoverChanged;

        public event EventHandler<TerminalInfoChangedArgs> TermianlInfoChanged;
        #region 属性字段
        public bool IsVisitor { get; set; }

        public bool IsRecorder { get; set; }

        public bool IsVideoAdmin { get; set; }

        public bool HasAIDiagnosis { get; private set; }

        public bool IsAgentAuth { get; private set; }

        public bool IsShareBestCaseAuth { get; private set; }
        /// <summary>
        /// Returns the stored object itself, so changes a caller makes to it change this manager's
        /// state.
        /// </summary>
        public AccountDetail CurrentAccountDetail => _accountDetail;

        public IReadOnlyList<OrganizationInfo> Organizations => _organizations;

        public bool ifHasQCPermission { get; set; }
        #endregion
        public AccountManager()
        {
            // The three managers must already be registered with AppManager when this constructor
            // runs.
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            // Server pushes for terminal assignment and feature changes start arriving as soon as
            // the object exists, even before either load method has run.
            _vCloudClientManager.AssignTerminal.AssignUserTerminalsChanged += OnAssignUserTerminalsChanged;
            _vCloudClientManager.AssignTerminal.AssignTerminalChanged += OnAssignTerminalChanged;
            _vCloudClientManager.Account.FeatureChanged += Account_FeatureChanged;
        }

        protected override void OnDisposeManagedResource()
        {
            _vCloudClientManager.AssignTerminal.AssignUserTerminalsChanged -= OnAssignUserTerminalsChanged;
            _vCloudClientManager.AssignTerminal.AssignTerminalChanged -= OnAssignTerminalChanged;
            _vCloudClientManager.Account.FeatureChanged -= Account_FeatureChanged;
        }

        public void ClearCache()
        {
            // Features, terminals and organizations are emptied in place and the account detail is
            // dropped. _liveTerminals, _searchWord and the permission flags are not touched.
            _features?.Clear();
            (Terminals as IList<TerminalInfo>)?.Clear();
            (Organizations as IList<OrganizationInfo>)?.Clear();
            _accountDetail = null;
            _organizations?.Clear();
            _terminals?.Clear();
        }

        #region 终端管理
        public async Task<AssignResult> AssignTerminalAsync(string terminalName, string password)
        {
            try
            {
                // On success the local lists are filled from the result stored by
                // IsTerminalExistingAsync, not from this reply. If _checkTerminalInfo is null, the
                // dereference throws and InternalError is returned even though the server assigned
                // the terminal.
                AssignResult assignResult = await _vCloudClientManager.AssignTerminal.AssignTerminalAsync(terminalName, password);
                RequestFinished?.Invoke(this, true);
                if (assignResult == AssignResult.Success)
                {
                    UpdateOrganizations(_checkTerminalInfo.Organization);
                    AddNewTerminal(_checkTerminalInfo.Terminal);
                    _checkTerminalInfo = null;
                }

                return assignResult;
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Assign Terminal Failed: {ex}");
                return AssignResult.InternalError;
            }
        }

        /// <summary>
        /// 添加新的终端。
        /// </summary>
        /// <param name="info">新终端相关信息。</param>
        /// <param name="originalCoverData">原EO快照数据。</param>
        /// <param name="smallCoverData">小EO快照数据。</param>
        /// <returns></returns>
        public async Task<AssignResult> AddNewTermianlAsync(NewTerminalInfo info, byte[] originalCoverData, byte[] smallCoverData)
        {
            try
            {
                // Uploads the covers before creating the terminal. When either image has data but
                // no combined token came back, CoverSubmittedFailed is returned and nothing is
                // added. Two empty covers give an empty token, and the terminal is added without a
                // cover.
                string coverImageFileToken = await GetCoverImageFileToken(smallCoverData, originalCoverData);
                if ((originalCoverData != null && originalCoverData.Any())
                    || (smallCoverData != null && smallCoverData.Any()))
                {
                    if (string.IsNullOrEmpty(coverImageFileToken))
                    {
                        return AssignResult.CoverSubmittedFailed;
                    }
                }
                AddTerminalResultInfo addTerminalResultInfo = await _vCloudClientManager.AssignTerminal.AddNewTerminalAsync(info,
                    coverImageFileToken);
                RequestFinished?.Invoke(this, true);
                if (addTerminalResultInfo.Status == AssignResult.Success)
                {
                    OrganizationInfo tempOrganization = new OrganizationInfo(
                       addTerminalResultInfo.OrganizationId,
                       info.OrganizationDescription, string.Empty, string.Empty, info.OrganizationName, string.Empty);
                    UpdateOrganizations(tempOrganization);
                    // The new terminal's creator is the current account and its creation time is
                    // the local clock; its code is the one the server gave it, asked by its name.
                    TerminalInfo tempTerminal = new TerminalInfo(addTerminalResultInfo.TerminalId, info.TermianlDescription, false,
                        info.TerminalName, info.TerminalModel, addTerminalResultInfo.OrganizationId, info.OrganizationDescription,
                        addTerminalResultInfo.FileToken, info.OrganizationName,
                        _accountDetail.Id, info.SupportLive, DateTime.Now, info.IsRecommendedPoster);
                    // A separate server lookup. On failure it gives an empty string and the
                    // terminal is still added.
                    tempTerminal.UniqueId = await GetUniquedIdByTerminalNameAsync(info.TerminalName);

                    AddNewTerminal(tempTerminal);
                }
                return addTerminalResultInfo.Status;
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Add New Terminal Failed: {ex}");
                return AssignResult.InternalError;
            }
        }

        public async Task<AssignResult> AddNewTermianlAsync(NewTerminalInfo info, string recommendedPosterName)
        {
            try
            {
                // Sends the recommended poster name in place of an uploaded cover, so no cover
                // check is needed.
                AddTerminalResultInfo addTerminalResultInfo = await _vCloudClientManager.AssignTerminal.AddNewTerminalAsync(info,
                    recommendedPosterName);
                RequestFinished?.Invoke(this, true);
                if (addTerminalResultInfo.Status == AssignResult.Success)
                {
                    OrganizationInfo tempOrganization = new OrganizationInfo(
                        addTerminalResultInfo.OrganizationId,
                        info.OrganizationDescription, string.Empty, string.Empty, info.OrganizationName, string.Empty);
                    UpdateOrganizations(tempOrganization);
                    TerminalInfo tempTerminal = new TerminalInfo(addTerminalResultInfo.TerminalId, info.TermianlDescription, false,
                        info.TerminalName, info.TerminalModel, addTerminalResultInfo.OrganizationId, info.OrganizationDescription,
                        addTerminalResultInfo.FileToken, info.OrganizationName,
                        _accountDetail.Id, info.SupportLive, DateTime.Now, info.IsRecommendedPoster);
                    tempTerminal.UniqueId = await GetUniquedIdByTerminalNameAsync(info.TerminalName);

                    AddNewTerminal(tempTerminal);
                }
                return addTerminalResultInfo.Status;
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Add New Terminal Failed: {ex}");
                return AssignResult.InternalError;
            }
        }

        /// <summary>
        /// 该terminalName是否已注册
        /// </summary>
        /// <param name="terminalName"></param>
        /// <returns></returns>
        public async Task<CheckResult> IsTerminalExistingAsync(string terminalName)
        {
            try
            {
                // The result is kept for AssignTerminalAsync. A thrown exception, including one
                // from a null result, is reported as RequestTimeOut.
                _checkTerminalInfo = await _vCloudClientManager.AssignTerminal.CheckTerminalIsExistAsync(terminalName);
                return _checkTerminalInfo.Status;
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Check Terminal Is Exist Failed: {ex}");
                return CheckResult.RequestTimeOut;
            }

        }

        public async Task<IEnumerable<OrganizationInfo>> GetOrganizationInfosAsync(string countryName, string provinceName, string cityName)
        {
            try
            {
                return await _vCloudClientManager.AssignTerminal.GetOrganizationInfosAsync(countryName, provinceName, cityName);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Get Organization infos Failed: {ex}");
                // On failure an empty array is returned, never null.
                return new OrganizationInfo[0];
            }

        }

        public async Task<string> GetUniquedIdByTerminalNameAsync(string terminalName)
        {
            try
            {
                return await _vCloudClientManager.AssignTerminal.GetUniquedIdByTerminalNameAsync(terminalName);
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Get UniquedId Failed: {ex}");
                return string.Empty;
            }
        }

        public async Task<List<AccountDetail>> SearchAccurateUserAsync(string keyword)
        {
            // Exceptions reach the caller, because this forward has no try.
            return await _vCloudClientManager.Account.SearchAccurateUserAsync(keyword);
        }
        #endregion

        /// <summary>
        /// 修改账户昵称以及医院
        /// </summary>
        /// <param name="nickName"></param>
        /// <param name="hospital"></param>
        public async void ChangeAccountNameorHospitalAsync(string nickName, string hospital)
        {

            try
            {
                // Runs as async void, so callers cannot await it or see failures. Exceptions are
                // logged here.
                var changeResult = await _vCloudClientManager.Account.ChangeAccountNameorHospitalAsync(nickName, hospital);
                if (changeResult)
                {
                    List<AccountDetailItem> changedAccountItems = new List<AccountDetailItem>();
                    // Only changed fields are assigned, persisted and reported, as in
                    // UpdateAccountdetail.
                    if (_accountDetail.NickName != nickName)
                    {
                        _accountDetail.NickName = nickName;
                        changedAccountItems.Add(new AccountDetailItem(AccountItemType.NickName, nickName));
                    }

                    if (_accountDetail.Hospital != hospital)
                    {
                        _accountDetail.Hospital = hospital;
                        changedAccountItems.Add(new AccountDetailItem(AccountItemType.Hospital, hospital));
                    }

                    if (changedAccountItems.Any())
                    {
                        UpdateAccountDetailToLocal(_accountDetail);
                        OnAccountDetailUpdated(new AccountDetailUpdatedArgs(changedAccountItems));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Change Account Name/Hospital Info Failed: {ex}");
            }

            return;
        }

        /// <summary>
        /// 修改账户手签图片
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public async Task<bool> ChangeAccountSignatureAsync(string imagePath)
        {
            try
            {
                // Follows the same steps as ChangeAccountAvatarAsync but keeps no thumbnail. The
                // full signature image is stored and sent as SmallSignature.
                byte[] signature = new byte[0];
                if (_platformManager.OSType == OSType.IOS)
                {
                    signature = _platformManager.ImageHelper?.LoadGalleryImage(imagePath) ?? new byte[0];
                }
                else
                {
                    if (SystemIO.Exists(imagePath))
                    {
                        signature = _platformManager.ImageHelper?.LoadGalleryImage(imagePath) ?? new byte[0];
                    }
                }

                // Uploads even an empty array. A blank token returns false with no local change.
                string imageToken = await _vCloudClientManager.MessageCenter.UploadFileAsync(signature);
                if (string.IsNullOrWhiteSpace(imageToken))
                {
                    return false;
                }
                // An empty signature, for example from a missing file, reaches the final return
                // false after the upload.
                if (signature.Any())
                {
                    await _vCloudClientManager.Account.ChangeSignatureAsync(imageToken);
                    ImageDataSignature imageData = new ImageDataSignature
                    {
                        Id = GetImageIdFromToken(imageToken),
                        ImageDatas = signature
                    };
                    _localDataManager.Store(imageData);
                    // The previously cached signature is removed only after the new one is stored
                    // under its own id.
                    if (!string.IsNullOrWhiteSpace(_accountDetail.SignatureImageToken))
                    {
                        ImageDataSignature tempData = new ImageDataSignature
                        {
                            Id = GetImageIdFromToken(_accountDetail.SignatureImageToken)
                        };
                        _localDataManager.Delete(tempData);
                    }

                    _accountDetail.SignatureImageToken = imageToken;
                    _accountDetail.SmallSignature = signature;
                    UpdateAccountDetailToLocal(_accountDetail);
                    AccountDetailItem accountDetailItem =
                        new AccountDetailItem(AccountItemType.SmallSignature, signature);
                    OnAccountDetailUpdated(new AccountDetailUpdatedArgs(new List<AccountDetailItem>()
                        {accountDetailItem}));
                    UpdateGroupsSignature(signature, _accountDetail.Id);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Change Account Signature Failed: {ex}");
                return false;
            }
            return false;
        }

        /// <summary>
        /// 删除账户手签图片
        /// </summary>
        /// <param name="imageToken"></param>
        /// <returns></returns>
        public async Task<bool> DeleteSignatureFromLocaldbAndClouddbAndLocalfile(string imageToken)
        {
            try
            {
                // Local state is cleared whenever this call does not throw, whatever the server
                // did. The imageToken argument is not read; the stored SignatureImageToken is used
                // instead.
                await _vCloudClientManager.Account.DeleteSignatureAsync();
                    if (!string.IsNullOrWhiteSpace(_accountDetail.SignatureImageToken))
                    {
                        ImageDataSignature tempData = new ImageDataSignature
                        {
                            Id = GetImageIdFromToken(_accountDetail.SignatureImageToken)
                        };
                        _localDataManager.Delete(tempData);
                    }

                    _accountDetail.SignatureImageToken = null;
                    _accountDetail.SmallSignature = null;
                    UpdateAccountDetailToLocal(_accountDetail);
                    AccountDetailItem accountDetailItem =
                        new AccountDetailItem(AccountItemType.SmallSignature, null);
                    // Listeners receive a SmallSignature item with a null value, and the group
                    // member rows are cleared to match.
                    OnAccountDetailUpdated(new AccountDetailUpdatedArgs(new List<AccountDetailItem>()
                        {accountDetailItem}));
                    UpdateGroupsSignature(null, _accountDetail.Id);
                    return true;
                
            }
            catch (Exception ex)
            {
                Log.Logger.WriteLineError($"Delete Account Signature Failed: {ex}");
                return false;
            }

        }

        public async Task SendQRLoginAsync(string leafId)
        {
            // A plain forward. Exceptions reach the caller.
            await _vCloudClientManager.Account.SendQRLoginAsync(leafId);
        }

    }
}
