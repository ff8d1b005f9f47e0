/*
 * Carries out account operations for one signed-in user as request and response round trips over a
 * ClientLeaf, and turns that user's server notifications into events. Initialize must run first:
 * it stores the account id that most requests send, and it subscribes OnMessageArrived to the
 * leaf's MessageArrived, which Dispose later undoes. Each request method takes a message from
 * MessagePool inside a using block, sends it with the same 10 * 1000 timeout value, converts the
 * reply with the matching result type and maps it to client model objects. A null reply or a
 * failed conversion becomes false, Fail, an empty list or null, depending on the method, so a
 * missing answer reaches the caller through the return value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.vCloud.Protocol.Messages.Admin.RemoteDiagnosis;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class Account : IAccount, IFeature, IDisposable
    {
        /// <summary>
        /// Set by Initialize and sent as the account or user id in most requests. Dispose resets it
        /// to an empty string, so requests sent after Dispose carry no id.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// The connection every request goes through and the source of notifications. It is null
        /// before Initialize and after Dispose.
        /// </summary>
        private ClientLeaf _clientLeaf;

        public string AccountId => _accountId;

        public ServerNetWork NetworkType { get; set; }

        /// <summary>
        /// Raised by OnMessageArrived with the feature set carried by an application-changed
        /// notification. The sequence is lazy, so each handler that enumerates it builds its own
        /// Feature objects.
        /// </summary>
        public event EventHandler<IEnumerable<Feature>> FeatureChanged;
        /// <summary>
        /// Raised by OnMessageArrived for a customized-hint notification, with the hint text and
        /// tip types wrapped in a CustomizeHintInfo.
        /// </summary>
        public event EventHandler<CustomizeHintInfo> CustomizedHintMessageArrived;

        /// <summary>
        /// Call once before any request. A second call would subscribe the handler again and raise
        /// each event twice per notification, while Dispose removes only one subscription.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;

            _clientLeaf.MessageArrived += OnMessageArrived;
        }

        /// <summary>
        /// Builds a full AccountDetail from a blocking round trip, plus a signature download and,
        /// for editors, a second request. It returns null when no reply arrives or the reply does
        /// not convert; it returns an object only when the first round trip succeeds.
        /// </summary>
        public AccountDetail GetCurrentAccountDetails(string accountId = "")
        {
            byte[] headImage = null;
            AccountDetail accountDetail = null;
            Logger.WriteLineInfo("Begin to send GetAccountDetailInfoRequest6");
            using (var requestMessage = MessagePool.GetMessage<GetAccountDetailInfoRequest8>())
            {
                // A null or empty argument falls back to the account given to Initialize. For
                // example, GetCurrentAccountDetails() asks about the signed-in user, and
                // GetCurrentAccountDetails("x") asks about account "x".
                requestMessage.AccountId = string.IsNullOrEmpty(accountId) ? _accountId : accountId;
                // Synchronous send: the calling thread waits for the reply or for the timeout.
                var responseMessage = _clientLeaf.Send(requestMessage, 10 * 1000);
                Logger.WriteLineInfo("End to send GetAccountDetailInfoRequest6");
                if (responseMessage != null)
                {
                    var body = GetAccountDetailInfoSuccess8.Convert(responseMessage);
                    if (body != null)
                    {
                        HospitalInfo hospitalInfo = null;
                        // The hospital tree is optional. Without HospitalMessage, HospitalInfo
                        // stays null, and the editor lookup below is then skipped because its id
                        // check fails.
                        if (body.HospitalMessage != null)
                        {
                            var superHospitals = new List<HospitalInfo>();
                            var lowerHospitals = new List<HospitalInfo>();
                            if (body.HospitalMessage.SuperiorHospitals != null)
                            {
                                superHospitals.AddRange(body.HospitalMessage.SuperiorHospitals.Select(x => new HospitalInfo(x.OrganizationId, x.Name)));
                            }

                            if (body.HospitalMessage.LowerHospitals != null)
                            {
                                lowerHospitals.AddRange(body.HospitalMessage.LowerHospitals.Select(x => new HospitalInfo(x.OrganizationId, x.Name)));
                            }

                            hospitalInfo = new HospitalInfo(body.HospitalMessage.Id, body.HospitalMessage.Name, superHospitals, lowerHospitals);
                        }

                        // A non-empty signature URL is downloaded right away, and its bytes become
                        // SmallSignature. If the download yields no file, the null-conditional
                        // leaves headImage null, and the URL is still stored as
                        // SignatureImageToken.
                        if (body.ElectronSignUrl.Length > 0)
                        {
                            headImage = DownloadHelper.GetFile(body.ElectronSignUrl)?.GetBytes();
                        }
                        var templateInfos = new List<TemplateInfo>();
                        if (body.ReportTemplates != null)
                        {
                            templateInfos.AddRange(
                                body.ReportTemplates.Select(
                                    x => new TemplateInfo(x.Id, x.ReportTemplateName, x.ReportTemplateUrl)));
                        }

                        // Id is set to the account that was requested, which is the signed-in
                        // account when accountId is empty. Terminals, Organizations and Features are
                        // projected without null checks, so AssignedTerminals,
                        // AssignedOrganizations and AssignedFeatures must be non-null in the
                        // response. SuperiorHospitals, LowerHospitals and ReportTemplates are
                        // guarded and become empty lists instead.
                        accountDetail = new AccountDetail()
                        {
                            NickName = body.NickName,
                            Name = body.Name,
                            FullName = body.FullName,
                            AvatarImageToken = body.Avatar,
                            SmallAvatar = body.SmallAvatar,
                            Region = body.Region,
                            Phone = body.Phone,
                            Email = body.Email,
                            UserType = body.UserType,
                            GenderType = body.GenderType,
                            Id = requestMessage.AccountId,
                            Hospital = body.Hospital,
                            Department = body.Department,
                            UserPermission = body.UserPermission,
                            RoleType = body.RoleType,
                            ConsultationRoleType = body.ConsultationRoleType,
                            TrainingRoleType = body.TrainingRoleType,
                            SignatureImageToken = body.ElectronSignUrl,
                            SmallSignature = headImage,
                            Terminals = body.AssignedTerminals.Select(terminal =>
                                new TerminalInfo(terminal.Id, terminal.Description, terminal.TerminalIsOnline,
                                    terminal.TerminalName, terminal.TerminalModel, terminal.OrganizationId,
                                    terminal.OrganizationDescription, terminal.FileToken, terminal.OrganizationName,
                                    terminal.CreatorUserId, terminal.SupportLive, terminal.IsRecommendedPoster)
                                {
                                    CameraLiveEnabled = terminal.CameraLiveEnabled,
                                    TerminalLiveEnabled = terminal.TerminalLiveEnabled,
                                    UniqueId = terminal.UniquedId,
                                    IsVirtualDevice = terminal.IsVirtualDevice
                                }).ToList(),
                            Organizations = body.AssignedOrganizations.Select(organization =>
                                new OrganizationInfo(organization.OrganizationId, organization.Description,
                                    string.Empty, string.Empty, organization.Name, string.Empty)).ToList(),
                            Features = body.AssignedFeatures.Select(application =>
                                new Feature(application.ApplicationId, application.ApplicationName)).ToList(),
                            HospitalInfo = hospitalInfo,
                            TemplateInfos = templateInfos,
                            DefaultTemplateId = body.DefaultTemplateId
                        };

                        // Only accounts whose consultation role is Editor need a report editor id,
                        // and only when a hospital id is known. In every other case ReportEditorId
                        // keeps its default value.
                        if (accountDetail.ConsultationRoleType == ConsultationRoleType.Editor)
                        {
                            if (!string.IsNullOrEmpty(accountDetail.HospitalInfo?.Id))
                            {
                                Logger.WriteLineInfo("Begin to send GetReportEditorRequest");
                                using (var getReportEditorRequest = MessagePool.GetMessage<GetReportEditorRequest>())
                                {
                                    getReportEditorRequest.HospitalId = accountDetail.HospitalInfo?.Id;
                                    // A second blocking round trip with its own timeout, so an
                                    // editor's detail request can wait up to two timeout periods
                                    // in total.
                                    var getReportEditorResponse = _clientLeaf.Send(getReportEditorRequest, 10 * 1000);
                                    Logger.WriteLineInfo("End to send GetReportEditorRequest");
                                    if (getReportEditorResponse != null)
                                    {
                                        var getReportEditoResult = GetReportEditorResult.Convert(getReportEditorResponse);
                                        if (getReportEditoResult != null)
                                        {
                                            // A missing reply, a failed conversion or a null
                                            // UserInfo all leave ReportEditorId null. The rest of
                                            // the detail is still returned.
                                            accountDetail.ReportEditorId = getReportEditoResult.UserInfo?.Id;
                                        }
                                    }
                                }
                            }
                        }


                        Logger.WriteLineInfo(string.Format("Assigned terminal count:{0}",
                            accountDetail.Terminals.Count));
                    }
                }
            }
            return accountDetail;
        }
        /// <summary>
        /// The reply is classified in a fixed order. A plain OK result means Success; a reply that
        /// converts as an original-password error means WrongOriginalPassword; any other reply, and
        /// no reply at all, means Fail.
        /// </summary>
        public async Task<ChangePasswordResult> ChangePasswordAsync(string originalPassword, string newPassword)
        {
            using (var requestMessage = MessagePool.GetMessage<ChangePasswordRequest>())
            {
                requestMessage.AccountId = _accountId;
                requestMessage.OriginalPassword = originalPassword;
                requestMessage.Password = newPassword;

                var responseMessage = await _clientLeaf?.SendAsync(requestMessage, 10 * 1000);
                if (responseMessage != null)
                {
                    if (ResultMessage.Convert(responseMessage) == CCR.OK)
                    {
                        return ChangePasswordResult.Success;
                    }
                    // Reached only when the reply is not an OK result, so a
                    // wrong-original-password reply is never mistaken for success.
                    var errorOriginalResult = OriginalPasswordErrorResult.Convert(responseMessage);
                    if (errorOriginalResult != null)
                    {
                        return ChangePasswordResult.WrongOriginalPassword;
                    }
                    return ChangePasswordResult.Fail;
                }
                return ChangePasswordResult.Fail;
            }
        }

        /// <summary>
        /// Sends both avatar forms in one request: raw bytes for the small image and a token string
        /// for the full image. True only for an OK result.
        /// </summary>
        public async Task<bool> ChangeAvatarAsync(byte[] smallHeadImage, string headImage)
        {
            using (var requestMessage = MessagePool.GetMessage<ChangeHeadImageRequest>())
            {
                // The request names this field AddressId, but it carries the signed-in account id.
                requestMessage.AddressId = _accountId;
                requestMessage.SmallHeadImage = smallHeadImage;
                requestMessage.HeadImage = headImage;
                var responseMessage = await _clientLeaf?.SendAsync(requestMessage, 10 * 1000);
                if (responseMessage != null)
                {
                    if (ResultMessage.Convert(responseMessage) == CCR.OK)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// The profile fields go inside a pooled UserMessage that is attached to the request as
        /// User, rather than set on the request itself. True only for an OK result.
        /// </summary>
        public async Task<bool> ChangeAccountInfoAsync(string nickName, GenderType genderType, string region, string hospital, string department)
        {
            using (var requestMessage = MessagePool.GetMessage<UpdateUserInfoRequest>())
            {
                var userMessage = MessagePool.GetMessage<UserMessage>();
                userMessage.UserId = _accountId;
                userMessage.NickName = nickName;
                userMessage.GenderType = genderType;
                userMessage.Region = region;
                userMessage.Hospital = hospital;
                userMessage.Department = department;
                requestMessage.User = userMessage;
                var responseMessage = await _clientLeaf?.SendAsync(requestMessage, 10 * 1000);
                if (responseMessage != null)
                {
                    if (ResultMessage.Convert(responseMessage) == CCR.OK)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Searches the terminals assigned to the signed-in user. Virtual devices are included only
        /// when hasVirtual is true.
        /// </summary>
        public async Task<IEnumerable<TerminalInfo>> GetAssignedTerminalsAsync(string searchWord, bool hasVirtual = false)
        {
            Logger.WriteLineDebug("FindTerminalsRequest begin");
            using (var requestMessage = MessagePool.GetMessage<FindTerminalsRequest5>())
            {
                requestMessage.UserId = _accountId;
                requestMessage.FindString = searchWord;
                requestMessage.HasVirtual = hasVirtual;
                var message = await _clientLeaf?.SendAsync(requestMessage, 10000);
                Logger.WriteLineDebug("FindTerminalsRequest end");
                if (message != null)
                {
                    var body = FindTerminalsResult5.Convert(message);
                    // Three outcomes are possible. No reply returns an empty list, a reply that
                    // does not convert returns null through body?., and a converted reply returns
                    // a lazy projection. The projection builds TerminalInfo objects only when
                    // enumerated, and new ones each time, after the request has left its using
                    // block.
                    return body?.EntityMessages.Select(m => new TerminalInfo(m.Id, m.Description, m.TerminalIsOnline, m.TerminalName, m.TerminalModel, m.OrganizationId, m.OrganizationDescription, m.FileToken, m.OrganizationName, m.CreatorUserId, m.SupportLive,
                        m.CreateTime, m.IsRecommendedPoster)
                    {
                        TerminalLiveEnabled = m.TerminalLiveEnabled,
                        CameraLiveEnabled = m.CameraLiveEnabled,
                        IsMergeChannel = m.IsMergeChannel,
                        TerminalWidth = m.TerminalWidth,
                        TerminalHeight = m.TerminalHeight,
                        CameraWidth = m.CameraWidth,
                        CameraHeight = m.CameraHeight,
                        IsSupportRtc = m.IsSupportRtc,
                        UniqueId = m.UniquedId,
                        IsVirtualDevice = m.IsVirtualDevice
                    });
                }
            }
            return new List<TerminalInfo>();
        }

        /// <summary>
        /// Updates only the nickname and hospital, unlike ChangeAccountInfoAsync, which sends the
        /// full profile. True only for an OK result.
        /// </summary>
        public async Task<bool> ChangeAccountNameorHospitalAsync(string nickName, string hospital)
        {
            using (var requestMessage = MessagePool.GetMessage<UpdateUserNameAndHospitalRequest>())
            {
                requestMessage.AccountId = _accountId;
                requestMessage.NickName = nickName;
                requestMessage.Hospital = hospital;
                var responseMessage = await _clientLeaf?.SendAsync(requestMessage, 10 * 1000);
                if (responseMessage != null)
                {
                    if (ResultMessage.Convert(responseMessage) == CCR.OK)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when no reply arrives or the reply does not convert, so
        /// callers must check for null. The sequence is lazy.
        /// </summary>
        public async Task<IEnumerable<ExpertDetail>> FindAllExpertsAsync(string hospitalId)
        {
            using (var request = MessagePool.GetMessage<FindAllExpertsRequest>())
            {
                request.HospitalId = hospitalId;
                var response = await _clientLeaf?.SendAsync(request, 10 * 1000);
                if (response != null)
                {
                    var body = FindAllExpertsResult.Convert(response);
                    // HospitalId is copied from the argument, not from the reply, so every
                    // returned expert is tagged with the hospital that was queried.
                    return body?.ExpertDetails.Select(r => new ExpertDetail()
                    {
                        Id = r.Id,
                        Name = r.Name,
                        FullName = r.FullName,
                        HospitalId = hospitalId
                    });
                }
            }
            return null;
        }
        /// <summary>
        /// Maps each SortExpert to a protocol message eagerly with ToList, so the list is copied
        /// before sending. The result comes from the reply's IsSuccess flag; a missing or
        /// unconverted reply gives false.
        /// </summary>
        public async Task<bool> SetSortedExpertsAsync(List<SortExpert> sortExperts)
        {
            using (var request = MessagePool.GetMessage<SetSortedExpertsRequest>())
            {
                request.SortedExperts = sortExperts.Select(f => new Protocol.Messages.Client.Account.SortExpertMessage()
                {
                    UserId = f.UserId,
                    HospitalId = f.HospitalId,
                    Sort = f.Sort
                }).ToList();
                var response = await _clientLeaf?.SendAsync(request, 10 * 1000);
                if (response != null)
                {
                    var body = SetSortedExpertsResult.Convert(response);
                    return body?.IsSuccess ?? false;
                }
            }
            return false;
        }

        /// <summary>
        /// The request carries no account id or hospital. It returns null when no reply arrives or
        /// the reply does not convert, and otherwise a lazy projection that also carries UserName
        /// and ShowName, which SetSortedExpertsAsync does not send.
        /// </summary>
        public async Task<IEnumerable<SortExpert>> FindSortedExpertsAsync()
        {
            using (var request = MessagePool.GetMessage<FindSortedExpertsRequest>())
            {
                var response = await _clientLeaf?.SendAsync(request, 10 * 1000);
                if (response != null)
                {
                    var body = FindSortedExpertsResult.Convert(response);
                    return body?.SortedExperts.Select(f => new SortExpert()
                    {
                        UserId = f.UserId,
                        HospitalId = f.HospitalId,
                        Sort = f.Sort,
                        UserName = f.UserName,
                        ShowName = f.ShowName
                    });
                }
            }
            return null;
        }

        /// <summary>
        /// Detaches from the leaf before dropping it, so later notifications no longer raise this
        /// object's events. A second call finds the leaf null and only resets the id again.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            if (_clientLeaf != null) _clientLeaf.MessageArrived -= OnMessageArrived;
            _clientLeaf = null;
        }

        /// <summary>
        /// Every incoming message is tried against both notification types in turn. A null Convert
        /// result is taken to mean the message is not of that type. The two checks are independent,
        /// so one message is tested against both.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
            var userApplicationChangedNotification = UserApplicationChangedNotification.Convert(e);
            if (userApplicationChangedNotification != null)
            {
                // The sequence stays lazy. If ApplicationMessages is enumerated after the
                // notification object changes, handlers see the changed contents.
                var features = userApplicationChangedNotification.ApplicationMessages.Select(x => new Feature(x.ApplicationId, x.ApplicationName));
                FeatureChanged?.Invoke(this, features);
            }

            //customizedHintNotification
            var customizedHintNotification = CustomizedHintNotification.Convert(e);
            if(customizedHintNotification != null)
            {
                CustomizedHintMessageArrived?.Invoke(this, new CustomizeHintInfo(customizedHintNotification.CustomizedHint, customizedHintNotification.ClientTipTypes));
            }
        }


        /// <summary>
        /// A null, empty or whitespace keyword returns an empty list without contacting the server.
        /// A missing or unconverted reply also gives an empty list, never null.
        /// </summary>
        public async Task<List<AccountDetail>> SearchAccurateUserAsync(string keyword)
        {
            var users = new List<AccountDetail>();

            if (!string.IsNullOrWhiteSpace(keyword))
            {
                using (var request = MessagePool.GetMessage<SearchAccurateUserRequest>())
                {
                    request.Keyword = keyword;
                    var response = await _clientLeaf?.SendAsync(request, 10 * 1000);
                    if (response != null)
                    {
                        var body = SearchAccurateUserResult.Convert(response);
                        if (body != null)
                        {
                            foreach (var user in body.Users)
                            {
                                // A null or zero-length avatar is replaced with the default user
                                // avatar. The replacement is written into the reply's user object
                                // before being copied.
                                if (user.SmallAvatar == null || user.SmallAvatar.Length == 0)
                                {
                                    user.SmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
                                }
                                // Only identity and contact fields are copied. Role, hospital,
                                // terminals and features stay at their defaults in these search
                                // results.
                                users.Add(new AccountDetail()
                                {
                                    Id = user.Id,
                                    Name = user.Name,
                                    NickName = user.NickName,
                                    FullName = user.FullName,
                                    SmallAvatar = user.SmallAvatar,
                                    Phone = user.Phone,
                                    Email = user.Email
                                });
                            }
                        }
                    }
                }
            }
            return users;
        }

        /// <summary>
        /// The value is stored as the account's ElectronSignUrl, the same field that
        /// GetCurrentAccountDetails reads back as SignatureImageToken and downloads. True only for
        /// an OK result.
        /// </summary>
        public async Task<bool> ChangeSignatureAsync(string signatureImage)
        {
            using (var requestMessage = MessagePool.GetMessage<ChangeElectronSignUrlRequest>())
            {
                requestMessage.UserId = _accountId;
                requestMessage.ElectronSignUrl = signatureImage;
                var responseMessage = await _clientLeaf?.SendAsync(requestMessage, 10 * 1000);
                if (responseMessage != null)
                {
                    if (ResultMessage.Convert(responseMessage) == CCR.OK)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Clears the account's ElectronSignUrl. GetCurrentAccountDetails skips the signature
        /// download when that URL comes back empty.
        /// </summary>
        public async Task<bool> DeleteSignatureAsync()
        {
            using (var requestMessage = MessagePool.GetMessage<DeleteElectronSignUrlRequest>())
            {
                requestMessage.UserId = _accountId;
                var responseMessage = await _clientLeaf?.SendAsync(requestMessage, 10 * 1000);
                if (responseMessage != null)
                {
                    if (ResultMessage.Convert(responseMessage) == CCR.OK)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Sends the signed-in user id together with the given leaf id in a QR login notify
        /// request. Success is logged and returns true; any other reply, or none, returns false.
        /// </summary>
        public async Task<bool> SendQRLoginAsync(string leafId)
        {
            using (var requestMessage = MessagePool.GetMessage<SendQRLoginNotifyRequest>())
            {
                requestMessage.UserId = _accountId;
                requestMessage.LeafId = leafId;

                var responseMessage = await _clientLeaf?.SendAsync(requestMessage, 10 * 1000);
                if (responseMessage != null)
                {
                    if (ResultMessage.Convert(responseMessage) == CCR.OK)
                    {
                        Logger.WriteLineInfo("Account SendQRLoginAsync Success");
                        return true;
                    }

                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Each WeekdayInfo becomes one ShiftMessage: WeekNumber goes to Day and IsSelect goes to
        /// NeedToWork. The result is the reply's IsSuccess flag, and false when there is no usable
        /// reply.
        /// </summary>
        public async Task<bool> UpdateRosterInfosAsync(List<Plugins.Account.ViewModels.WeekdayInfo> weekdayInfos)
        {
            using (var request = MessagePool.GetMessage<UpdateShiftsRequest>())
            {
                request.Shifts = weekdayInfos.Select(f => new ShiftMessage
                {
                    Day = f.WeekNumber,
                    NeedToWork = f.IsSelect,
                }).ToList();
                var response = await _clientLeaf.SendAsync(request, 10 * 1000);
                if (response != null)
                {
                    var result = UpdateShiftsResult.Convert(response);
                    if (result != null)
                    {
                        return result.IsSuccess;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the protocol ShiftMessage objects from the reply without mapping them. When no
        /// reply arrives or the reply does not convert, it returns an empty list.
        /// </summary>
        public async Task<IEnumerable<ShiftMessage>> GetRosterInfosAsync()
        {
            var weekdayInfos = new List<ShiftMessage>();
            using (var request = MessagePool.GetMessage<GetShiftsRequest>())
            {
                var response = await _clientLeaf.SendAsync(request, 10 * 1000);
                if (response != null)
                {
                    var result = GetShiftsResult.Convert(response);
                    if (result != null)
                    {
                        return result.Shifts;
                    }
                }
            }
            return weekdayInfos;
        }

        /// <summary>
        /// Sends the requested on or off state. The result is the reply's IsSuccess flag, and false
        /// when there is no usable reply.
        /// </summary>
        public async Task<bool> SetOpenUploadRecordNotifyAsync(bool isOpen)
        {
            using (var request = MessagePool.GetMessage<SetOpenUploadRecordNotifyRequest>())
            {
                request.IsOpen = isOpen;
                var response = await _clientLeaf.SendAsync(request, 10 * 1000);
                if (response != null)
                {
                    var result = SetOpenUploadRecordNotifyResult.Convert(response);
                    if (result != null)
                    {
                        return result.IsSuccess;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A false result means either that the setting is off or that no usable reply arrived.
        /// Callers cannot tell these two cases apart.
        /// </summary>
        public async Task<bool> GetOpenUploadRecordNotifyAsync()
        {
            using (var request = MessagePool.GetMessage<GetOpenUploadRecordNotifyRequest>())
            {
                var response = await _clientLeaf.SendAsync(request, 10 * 1000);
                if (response != null)
                {
                    var result = GetOpenUploadRecordNotifyResult.Convert(response);
                    if (result != null)
                    {
                        return result.IsOpen;
                    }
                }
            }
            return false;
        }
    }
}
