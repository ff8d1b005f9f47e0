/*
 * Wraps one signed-in account's requests to the server, built on a client leaf that sends request
 * messages and raises an event for each incoming message. Initialize must run first: it stores the
 * account id and leaf that every request method reads, and subscribes to incoming messages.
 * Request messages are rented from MessagePool inside using blocks, filled with the account id,
 * sent, and the reply is converted into a typed result message; a missing or unconvertible reply
 * becomes null, false, Fail or an empty list. Feature changes pushed by the server arrive
 * unsolicited and are raised as FeatureChanged, until Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Admin.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    /// <summary>
    /// Exposes both account operations and feature-change notification; both depend on the leaf
    /// handed to Initialize.
    /// </summary>
    public class Account : IAccount, IFeature, IDisposable
    {
        /// <summary>
        /// Id sent in each request and copied into AccountDetail.Id; Dispose resets it to an empty
        /// string.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Channel for all requests and source of pushed notifications; null until Initialize and
        /// again after Dispose.
        /// </summary>
        private ClientLeaf _clientLeaf;

        public string AccountId => _accountId;
        /// <summary>
        /// Raised from the leaf's message event whenever a UserApplicationChangedNotification
        /// arrives, carrying the full feature list from that notification.
        /// </summary>
        public event EventHandler<IEnumerable<Feature>> FeatureChanged;
        public ServerNetWork NetworkType { get; set; }

        /// <summary>
        /// Call once before any other member; a second call would add a second OnMessageArrived
        /// handler and raise FeatureChanged twice for each notification.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += OnMessageArrived;
        }

        public string GetStorageUrl()
        {
            // The storage server address is derived from the leaf by StorageUrlHelper, so it
            // reflects whatever connection the leaf currently has.
            return StorageUrlHelper.GetDefaultStorageServerUrl(_clientLeaf);
        }

        /// <summary>
        /// Synchronous: Send returns the reply directly, and this method may issue a second request
        /// before returning. Returns null when the reply is missing or is not a
        /// GetAccountDetailInfoSuccess5.
        /// </summary>
        public AccountDetail GetCurrentAccountDetails()
        {
            AccountDetail result = null;
            Logger.WriteLineInfo("Begin to send GetAccountDetailInfoRequest5");
            using (var request = MessagePool.GetMessage<GetAccountDetailInfoRequest5>())
            {
                request.AccountId = _accountId;
                var msg = _clientLeaf.Send(request, 10000);
                Logger.WriteLineInfo("End to send GetAccountDetailInfoRequest5");
                if (msg != null)
                {
                    var result5 = GetAccountDetailInfoSuccess5.Convert(msg);
                    if (result5 != null)
                    {
                        //医院信息
                        HospitalInfo hospitalInfo = null;
                        // Hospital info stays null when the reply has no hospital section;
                        // otherwise absent superior or lower lists become empty lists rather than
                        // null.
                        if (result5.HospitalMessage != null)
                        {
                            List<HospitalInfo> upperHospital = new List<HospitalInfo>();
                            List<HospitalInfo> lowerHospital = new List<HospitalInfo>();
                            if (result5.HospitalMessage.SuperiorHospitals != null)
                            {
                                upperHospital.AddRange(result5.HospitalMessage.SuperiorHospitals.Select(c => new HospitalInfo(c.OrganizationId, c.Name)));
                            }
                            if (result5.HospitalMessage.LowerHospitals != null)
                            {
                                lowerHospital.AddRange(result5.HospitalMessage.LowerHospitals.Select(c => new HospitalInfo(c.OrganizationId, c.Name)));
                            }

                            hospitalInfo =  new HospitalInfo(result5.HospitalMessage.Id,
                                result5.HospitalMessage.Name,
                                upperHospital,
                                lowerHospital);
                        }

                        // Copies the reply into the client-side model; terminals, organizations
                        // and features are materialized with ToList so the result does not keep
                        // the pooled reply alive through lazy queries.
                        result = new AccountDetail
                        {
                            NickName = result5.NickName,
                            Name = result5.Name,
                            FullName = result5.FullName,
                            AvatarImageToken = result5.Avatar,
                            SmallAvatar = result5.SmallAvatar,
                            Region = result5.Region,
                            Phone = result5.Phone,
                            Email = result5.Email,
                            UserType = result5.UserType,
                            GenderType = result5.GenderType,
                            Id = _accountId,
                            Hospital = result5.Hospital,
                            Department = result5.Department,
                            UserPermission = result5.UserPermission,
                            RoleType =  result5.RoleType,
                            ConsultationRoleType = result5.ConsultationRoleType,
                            TrainingRoleType = result5.TrainingRoleType,
                            Terminals = result5.AssignedTerminals.Select((TerminalInfoMessage terminal) => new TerminalInfo(terminal.Id, 
                                terminal.Description, 
                                terminal.TerminalIsOnline,
                                terminal.TerminalName,
                                terminal.TerminalModel,
                                terminal.OrganizationId,
                                terminal.OrganizationDescription,
                                terminal.FileToken,
                                terminal.OrganizationName,
                                terminal.CreatorUserId,
                                terminal.SupportLive,
                                terminal.IsRecommendedPoster)
                            {
                                CameraLiveEnabled = terminal.CameraLiveEnabled,
                                TerminalLiveEnabled = terminal.TerminalLiveEnabled
                            }).ToList(),
                            Organizations = result5.AssignedOrganizations.Select((OrganBaseInfoMessage organization) => new OrganizationInfo(organization.OrganizationId, organization.Description, string.Empty, string.Empty, organization.Name, string.Empty)).ToList(),
                            Features = result5.AssignedFeatures.Select((ApplicationInfoMessage application) => new Feature(application.ApplicationId,application.ApplicationName)).ToList(),
                            HospitalInfo = hospitalInfo
                        };


                        // Only report editors attached to a hospital need the hospital's report
                        // editor id; everyone else keeps ReportEditorId unset. Example:
                        // ConsultationRoleType ReportEditor with HospitalInfo.Id "h1" sends
                        // GetReportEditorRequest for "h1".
                        if (result.ConsultationRoleType == UserPermission.ReportEditor &&
                            !string.IsNullOrEmpty(result.HospitalInfo?.Id))
                        {
                            Logger.WriteLineInfo("Begin to send GetReportEditorRequest");
                            using (var request1 = MessagePool.GetMessage<GetReportEditorRequest>())
                            {
                                // The null-conditional is redundant here because the condition
                                // above already required a non-empty HospitalInfo.Id.
                                request1.HospitalId = result.HospitalInfo?.Id;
                                var message = _clientLeaf.Send(request1, 10000);
                                Logger.WriteLineInfo("End to send GetReportEditorRequest");
                                if (message != null)
                                {
                                    var gReportEditorResult = GetReportEditorResult.Convert(message);
                                    if (gReportEditorResult != null)
                                    {
                                        // A missing reply or user info leaves ReportEditorId null
                                        // without failing the whole lookup.
                                        result.ReportEditorId = gReportEditorResult.UserInfo?.Id;
                                    }
                                }
                            }
                        }

                        Logger.WriteLineInfo($"Assigned terminal count:{result.Terminals.Count}");
                    }
                }
                // Returned inside the using block, so the pooled request is disposed after the
                // result is chosen.
                return result;
            }
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public async Task<ChangePasswordResult> ChangePasswordAsync(string originalPassword, string newPassword)
        {
            // Three outcomes: Success when the reply converts to CCR.OK, WrongOriginalPassword
            // when it converts to OriginalPasswordErrorResult, and Fail for anything else or no
            // reply.
            using (var request = MessagePool.GetMessage<ChangePasswordRequest>())
            {
                request.AccountId = _accountId;
                request.OriginalPassword = originalPassword;
                request.Password = newPassword;
                var result = await _clientLeaf?.SendAsync(request);
                if (result != null)
                {
                    var ccr = ResultMessage.Convert(result);
                    if (ccr == CCR.OK)
                    {
                        return ChangePasswordResult.Success;
                    }
                    // Checked only after the OK test fails, so a reply that is neither OK nor an
                    // original-password error falls through to Fail.
                    var result2 = OriginalPasswordErrorResult.Convert(result);
                    if (result2 != null)
                    {
                        return ChangePasswordResult.WrongOriginalPassword;
                    }
                }
                return ChangePasswordResult.Fail;
            }
        }

        /// <summary>
        /// 修改头像
        /// </summary>
        public async Task<bool> ChangeAvatarAsync(byte[] smallHeadImage, string headImage)
        {
            using (var request = MessagePool.GetMessage<ChangeHeadImageRequest>())
            {
                // The account id goes into AddressId on this request type rather than an AccountId
                // field.
                request.AddressId = _accountId;
                request.SmallHeadImage = smallHeadImage;
                request.HeadImage = headImage;
                var result = await _clientLeaf?.SendAsync(request);
                if (result != null)
                {
                    // Success is judged only by the generic result code; any reply other than OK,
                    // or no reply, yields false.
                    var ccr = ResultMessage.Convert(result);
                    if (ccr == CCR.OK)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 修改账户信息
        /// </summary>
        public async Task<bool> ChangeAccountInfoAsync(string nickName, GenderType genderType, string region, string hospital,string department)
        {
            using (var request = MessagePool.GetMessage<UpdateUserInfoRequest>())
            {
                // The user payload is a second pooled message nested in the request and carries
                // the account id, so the server updates only this account.
                var userMessage = MessagePool.GetMessage<UserMessage>();
                userMessage.UserId = _accountId;
                userMessage.NickName = nickName;
                userMessage.GenderType = genderType;
                userMessage.Region = region;
                userMessage.Hospital = hospital;
                userMessage.Department = department;
                request.User = userMessage;
                var result = await _clientLeaf?.SendAsync(request);
                if (result != null)
                {
                    // As with the avatar change, only CCR.OK counts as success.
                    var ccr = ResultMessage.Convert(result);
                    if (ccr == CCR.OK)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 查找已经分配给自己的终端
        /// </summary>
        public async Task<IEnumerable<TerminalInfo>> GetAssignedTerminalsAsync(string searchWord)
        {
            // Declared outside the using block, but it is only read inside it.
            Message result1 = null;
            Logger.WriteLineDebug("FindTerminalsRequest begin");
            using (var request = MessagePool.GetMessage<FindTerminalsRequest3>())
            {
                request.UserId = _accountId;
                request.FindString = searchWord;
                result1 = await _clientLeaf?.SendAsync(request);
                Logger.WriteLineDebug("FindTerminalsRequest end");
                if (result1 != null)
                {
                    var result = FindTerminalsResult3.Convert(result1);
                    // Returns a lazy projection: each enumeration builds new TerminalInfo objects
                    // from the reply. If the reply is not a FindTerminalsResult3, the
                    // null-conditional makes the method return null, not an empty list.
                    return result?.EntityMessages.Select(m => new TerminalInfo(m.Id,
                        m.Description,
                        m.TerminalIsOnline,
                        m.TerminalName,
                        m.TerminalModel,
                        m.OrganizationId,
                        m.OrganizationDescription,
                        m.FileToken,
                        m.OrganizationName,
                        m.CreatorUserId,
                        m.SupportLive,
                        m.CreateTime,
                        m.IsRecommendedPoster)
                    {
                        TerminalLiveEnabled = m.TerminalLiveEnabled,
                        CameraLiveEnabled = m.CameraLiveEnabled,
                        IsMergeChannel = m.IsMergeChannel ,
                        TerminalWidth = m.TerminalWidth,
                        TerminalHeight = m.TerminalHeight ,
                        CameraWidth = m.CameraWidth,
                        CameraHeight = m.CameraHeight,
                        IsSupportRtc = m.IsSupportRtc
                    });
                }
                // Reached only when no reply came back, so callers see an empty list for a failed
                // send and null for an unexpected reply type.
                return new List<TerminalInfo>();
            }
        }

        /// <summary>
        /// Clears the state that Initialize set and detaches the handler, so the leaf no longer
        /// holds a reference to this instance; request methods after this will find no leaf.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            if (_clientLeaf != null)
                _clientLeaf.MessageArrived -= OnMessageArrived;
            _clientLeaf = null;
        }

        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
            // Every message from the leaf passes through here, including replies to requests;
            // Convert yields null for anything that is not a feature-change notification, and
            // those messages are ignored.
            var notification = UserApplicationChangedNotification.Convert(e.Message);
            if (notification != null)
            {
                // Features is a deferred Select, so each handler that enumerates it gets fresh
                // Feature objects built from the notification.
                var features = notification.ApplicationMessages.Select(x=>new Feature(x.ApplicationId, x.ApplicationName));
                FeatureChanged?.Invoke(this, features);
            }
        }
    }
}
