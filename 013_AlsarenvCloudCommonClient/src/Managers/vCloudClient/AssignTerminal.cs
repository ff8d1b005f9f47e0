/*
 * Handles terminal assignment for one account on the client side. It sends request messages over a
 * ClientLeaf and turns messages the server pushes into events. Initialize must run first: it
 * stores the account id, hooks OnMessageArrived to the leaf and fetches the client manager used
 * for cover uploads. Dispose clears the account id and unhooks the handler. Each async method
 * takes a request from MessagePool, fills it, awaits SendAsync and maps the reply, or a missing
 * reply, to a result value. Terminal and organization values are rebuilt from the message fields
 * each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class AssignTerminal : IAssignTerminal
    {
        #region Members
        /// <summary>
        /// Account the requests act for; Initialize sets it and Dispose resets it to empty. It is
        /// copied into the AccountId of the unique-id assign, delete, add and name assign requests,
        /// but the update, lookup and organization requests do not carry it.
        /// </summary>
        private string _accountId;

        /// <summary>
        /// Carries every request and raises MessageArrived. It is null before Initialize and after
        /// Dispose.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Used only by UploadCoverImageAsync, for the message center's file upload.
        /// </summary>
        private IvCloudClientManager _vCloudClientManager;
        private string _storageUrl;
        #endregion

        #region IAssignTerminal implements

        /// <summary>
        /// Raised when an admin assignment notification carries a terminal list. The args hold
        /// those terminals and only the organizations that at least one of them belongs to.
        /// </summary>
        public event EventHandler<AssignUserTerminalsByAdminArgs> AssignUserTerminalsChanged;
        /// <summary>
        /// Raised for each terminal change notification with the add flag, the terminal and an
        /// organization built from the terminal's own fields.
        /// </summary>
        public event EventHandler<AssignTerminalChangedArgs> AssignTerminalChanged;
        /// <summary>
        /// Raised with EventArgs.Empty, so handlers get only the fact that a screenshot record
        /// changed.
        /// </summary>
        public event EventHandler ScreenshotRecordChanged;

        /// <summary>
        /// Must be called before any other member. Calling it twice subscribes the handler twice,
        /// and each message then raises its events twice.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;

            _clientLeaf = clientLeaf;
            _clientLeaf.MessageArrived += OnMessageArrived;

            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        /// <summary>
        /// Each of the three Convert results is null-checked on its own, and the checks do not
        /// depend on one another. All three run for every message, and each non-null result raises
        /// its own event.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
            var assignUserTerminalsByAdmin = AssignUserTerminalsNotification.Convert(e);
            if (assignUserTerminalsByAdmin != null)
            {
                var terminals = new List<TerminalInfo>();
                var organizations = new List<OrganizationInfo>();
                var termialMessages = assignUserTerminalsByAdmin.TerminalMessages;
                var organzationMessages = assignUserTerminalsByAdmin.OrganizationMessages;
                // With no terminal list, no event is raised, even if organizations were sent.
                if (termialMessages != null)
                {
                    foreach (var terminaInfo in termialMessages)
                    {
                        // The online flag comes from the message on this path, unlike the other
                        // places that build a TerminalInfo.
                        var customerInfo = new TerminalInfo(terminaInfo.Id, terminaInfo.Description, terminaInfo.TerminalIsOnline,
                            terminaInfo.TerminalName, terminaInfo.TerminalModel, terminaInfo.OrganizationId, terminaInfo.OrganizationDescription,
                            terminaInfo.FileToken,
                            terminaInfo.OrganizationName, terminaInfo.CreatorUserId,terminaInfo.SupportLive, terminaInfo.CreateTime,terminaInfo.IsRecommendedPoster);
                        terminals.Add(customerInfo);
                    }

                    // Deferred query: each Contains below walks the terminal list again. Example:
                    // terminals in organizations A and B, with organization messages for A, B and
                    // C, give organizations A and B.
                    var organIds = terminals.Select(x => x.OrganizationId);
                    foreach (var organInfo in organzationMessages)
                    {
                        if (organIds.Contains(organInfo.OrganizationId))
                        {
                            var info = new OrganizationInfo(organInfo.OrganizationId, organInfo.Description,
                                string.Empty, string.Empty, organInfo.Name, string.Empty);
                            organizations.Add(info);
                        }
                    }

                    AssignUserTerminalsChanged?.Invoke(this, new AssignUserTerminalsByAdminArgs(terminals, organizations));
                }

            }

            var t = TerminalChangeNotification.Convert(e);
            if (t != null)
            {
                var ml = t.Terminal;
                // The online flag is passed as the literal false, not read from the message.
                var terminalInfo = new TerminalInfo(ml.Id,
                            ml.Description, false, ml.Name, ml.Model, ml.OrganizationId, ml.OrganizationDescription,
                           ml.FileToken, ml.OrganizationName, ml.CreatorUserId, ml.SupportLive, ml.CreateTime, ml.IsRecommendedPoster);

                // Only id, description and name come from the terminal. The other three strings
                // stay empty, as in every OrganizationInfo this class builds.
                var org = new OrganizationInfo(ml.OrganizationId, ml.OrganizationDescription,
                                string.Empty, string.Empty, ml.OrganizationName, string.Empty);
                var isAdd = t.IsAdd;

                AssignTerminalChanged?.Invoke(this, new AssignTerminalChangedArgs(isAdd, terminalInfo, org));
            }

            var screenshotRecordChangedNotification = ScreenshotRecordChangedNotification.Convert(e);
            if (screenshotRecordChangedNotification != null)
            {
                ScreenshotRecordChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Assign user terminal by universal id 
        /// </summary>
        /// <param name="uniqueId">The universal id</param>
        /// <returns></returns>
        public async Task<AssignUserTerminalByUniqueIdResult2> AssignTerminalByUniqueIdAsync(string uniqueId)
        {
            try
            {
                // The using disposes the pooled request on every path, including the early return
                // and a thrown exception.
                using (var request = MessagePool.GetMessage<AssignUserTerminalByUniqueIdRequest2>())
                {
                    request.AccountId = _accountId;
                    request.TerminalUniqueId = uniqueId;
                    var resultMessage = await _clientLeaf.SendAsync(request);
                    if (resultMessage != null)
                    {
                        // The converted reply goes back to the caller without a null check.
                        return AssignUserTerminalByUniqueIdResult2.Convert(resultMessage);
                    }
                    else
                    {
                        Logger.WriteLineError("AssignTerminalByUniqueIdAsync error:" +  "AssignUserTerminalByUniqueIdRequest2 result is null");
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with the id and not rethrown, so the caller gets null, the
                // same as when no reply arrives.
                Logger.WriteLineError($"Assign terminal by unique id {uniqueId} error {ex}");

            }

            return null;
        }

        /// <summary>
        /// True only when a reply arrives and converts to CCR.OK. There is no try here, so
        /// exceptions from SendAsync reach the caller.
        /// </summary>
        public async Task<bool> DeleteTerminalAsync(string terminalId)
        {
            using (var request = MessagePool.GetMessage<DeleteUserTerminalRequest>())
            {
                request.AccountId = _accountId;
                request.TerminalId = terminalId;
                var resultMessage = await _clientLeaf.SendAsync(request);
                if (resultMessage != null && ResultMessage.Convert(resultMessage) == CCR.OK)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Null or empty data is not uploaded and gives an empty string. Otherwise the result is
        /// whatever UploadFileAsync returns.
        /// </summary>
        public async Task<string> UploadCoverImageAsync(byte[] imageData)
        {
            if (imageData != null && imageData.Any())
            {
                return await _vCloudClientManager.MessageCenter.UploadFileAsync(imageData);
            }
            else
            {
                return string.Empty;
            }
        }



        /// <summary>
        /// CCR.TerminalInfoChanged maps to ChangedByOthers and CCR.OK to Success. A missing reply
        /// or any other code gives Failed. Exceptions are not caught.
        /// </summary>
        public async Task<UpdateTerminalInfoStatus> UpdateTermianlInfoAsync(string terminalId, string description, string fileToken,bool isRecommendedPoster)
        {
            using (var request = MessagePool.GetMessage<ChangeTerminalInfoRequest>())
            {
                request.Description = description;
                request.FileToken = fileToken;
                request.TerminalId = terminalId;
                request.IsRecommendedPoster = isRecommendedPoster;
                var resultMessage = await _clientLeaf.SendAsync(request);
                if (resultMessage != null)
                {
                    var result = ResultMessage.Convert(resultMessage);
                    if (result == CCR.TerminalInfoChanged)
                    {
                        return UpdateTerminalInfoStatus.ChangedByOthers;
                    }
                    if (result == CCR.OK)
                    {
                        return UpdateTerminalInfoStatus.Success;
                    }
                }
            }
            return UpdateTerminalInfoStatus.Failed;
        }

        /// <summary>
        /// Exist only when the converted reply holds a terminal. A missing reply, a null conversion
        /// or a null terminal gives NotExist, and any exception, whatever its cause, gives
        /// RequestTimeOut.
        /// </summary>
        public async Task<CheckTerminalResultInfo> CheckTerminalIsExistAsync(string terminalName)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindTerminalByNameRequest>())
                {
                    request.TerminalName = terminalName;
                    var resultMessage = await _clientLeaf.SendAsync(request);
                    if (resultMessage != null)
                    {
                        var result = FindTerminalByNameResult.Convert(resultMessage);
                        if (result != null)
                        {
                            var terminlMessage = result.Termianl;
                            if (terminlMessage != null)
                            {
                                var terminalInfo = new TerminalInfo(terminlMessage.Id,
                                    terminlMessage.Description, false, terminlMessage.Name, terminlMessage.Model,
                                    terminlMessage.OrganizationId, terminlMessage.OrganizationDescription, terminlMessage.FileToken, terminlMessage.OrganizationName,
                                    terminlMessage.CreatorUserId, terminlMessage.SupportLive, terminlMessage.CreateTime, terminlMessage.IsRecommendedPoster);

                                var org = new OrganizationInfo(terminlMessage.OrganizationId, terminlMessage.OrganizationDescription,
                                    string.Empty, string.Empty, terminlMessage.OrganizationName, string.Empty);

                                return new CheckTerminalResultInfo(CheckResult.Exist, terminalInfo, org);
                            }
                        }
                    }
                }
                return new CheckTerminalResultInfo(CheckResult.NotExist);
            }
            catch
            {
                return new CheckTerminalResultInfo(CheckResult.RequestTimeOut);
            }
        }

        /// <summary>
        /// A non-blank OrganizationId attaches the terminal to that organization. Otherwise a new
        /// organization is sent with name, description and location. Both requests carry the same
        /// terminal fields and file token.
        /// </summary>
        public async Task<AddTerminalResultInfo> AddNewTerminalAsync(NewTerminalInfo info,
            string fileToken)
        {
            try
            {
                // Declared before the branches so the reply outlives the using blocks that dispose
                // each request.
                Message resultMessage;
                if (!string.IsNullOrWhiteSpace(info.OrganizationId))
                {
                    using (var request = MessagePool.GetMessage<AddTerminalWithOrganizationIdRequest>())
                    {
                        request.AccountId = _accountId;
                        request.TerminalName = info.TerminalName;
                        request.TerminalModel = info.TerminalModel;
                        request.TerminalPassword = info.TerminalPassword;
                        request.OrganizationId = info.OrganizationId;
                        request.Description = info.TermianlDescription;
                        request.FileToken = fileToken;
                        request.IsLive = info.SupportLive;
                        request.IsRecommendedPoster = info.IsRecommendedPoster;
                        resultMessage = await _clientLeaf.SendAsync(request);
                    }
                }
                else
                {
                    using (var request = MessagePool.GetMessage<AddTerminalWithNewOrganizationRequest>())
                    {
                        request.AccountId = _accountId;
                        request.TerminalName = info.TerminalName;
                        request.TerminalModel = info.TerminalModel;
                        request.TerminalPassword = info.TerminalPassword;
                        request.OrganizationName = info.OrganizationName;
                        request.OrganizationDescription = info.OrganizationDescription;
                        request.CountryName = info.CountryName;
                        request.ProvinceName = info.ProvinceName;
                        request.CityName = info.CityName;
                        request.FileToken = fileToken;
                        request.Description = info.TermianlDescription;
                        request.IsLive = info.SupportLive;
                        request.IsRecommendedPoster = info.IsRecommendedPoster;
                        resultMessage = await _clientLeaf.SendAsync(request);
                    }
                }
                if (resultMessage != null)
                {
                    // The reply is tried as an add result first, then as CCR codes, then as a
                    // duplicate-name reply. The first match decides the outcome.
                    var result = AddTerminalResult.Convert(resultMessage);
                    if (result != null)
                    {
                        // Success returns the new terminal and organization ids together with the
                        // file token that was passed in.
                        return new AddTerminalResultInfo(AssignResult.OK, result.TermianlId, result.OrganizationId,fileToken);
                    }

                    var r = ResultMessage.Convert(resultMessage);
                    if (r == CCR.TerminalExist)
                    {
                        return new AddTerminalResultInfo(AssignResult.TerminalExist, "", "", "");
                    }

                    if (r == CCR.ExccedMaxRegisterTerminalNumber)
                    {
                        return new AddTerminalResultInfo(AssignResult.ExccedMaxRegisterTerminalNumber, "", "", "");
                    }

                    var duple = DuplicatedOrganizationNameResult.Convert(resultMessage);
                    if (duple != null)
                    {
                        return new AddTerminalResultInfo(AssignResult.DuplicatedOrganizationName, "", "", "");
                    }
                }
                // Reached for a missing reply or a reply matching none of the checks above.
                return new AddTerminalResultInfo(AssignResult.Failed, "", "", "");
            }
            catch
            {
                // Every exception, not only a timeout, is reported as RequestTimeout.
                return new AddTerminalResultInfo(AssignResult.RequestTimeout, "", "", "");
            }
        }

        /// <summary>
        /// Assigns an existing terminal by name and password. CCR.OK gives OK and
        /// CCR.TerminalPassordWrong gives TerminalPasswordError. Other codes or no reply give
        /// Failed, and exceptions give RequestTimeout.
        /// </summary>
        public async Task<AssignResult> AssignTerminalAsync(string terminalName, string terminalPassword)
        {
            try
            {
                using (var request = MessagePool.GetMessage<AssignUserTerminalByNameRequest>())
                {
                    request.AccountId = _accountId;
                    request.TerminalName = terminalName;
                    request.TerminalPassword = terminalPassword;
                    var resultMessage = await _clientLeaf.SendAsync(request);
                    if (resultMessage != null)
                    {
                        var result = ResultMessage.Convert(resultMessage);
                        if (result == CCR.OK)
                        {
                            return AssignResult.OK;
                        }
                        if (result == CCR.TerminalPassordWrong)
                        {
                            return AssignResult.TerminalPasswordError;
                        }
                    }
                }
                return AssignResult.Failed;
            }
            catch
            {
                return AssignResult.RequestTimeout;
            }
        }

        /// <summary>
        /// Filters organizations by country, province and city. Exceptions from the send are not
        /// caught.
        /// </summary>
        public async Task<IEnumerable<OrganizationInfo>> GetOrganizationInfosAsync(string countryName, string provinceName,
            string cityName)
        {
            using (var request = MessagePool.GetMessage<FindOrganizationInfosRequest>())
            {
                request.CountryName = countryName;
                request.ProvinceName = provinceName;
                request.CityName = cityName;
                var resultMessage = await _clientLeaf.SendAsync(request);
                if (resultMessage != null)
                {
                    var result = FindOrganizationInfosResult.Convert(resultMessage);
                    if (result != null)
                    {
                        // Select is lazy, so new OrganizationInfo objects are created each time
                        // the caller enumerates the result.
                        return result.OrganizationInfos.Select(
                            x => new OrganizationInfo(x.OrganizationId, x.Description, string.Empty, string.Empty, x.Name,
                                string.Empty));
                    }
                }
            }
            // An empty array stands for both a missing reply and a null conversion.
            return new OrganizationInfo[0];
        }

        /// <summary>
        /// An empty string is returned when no reply arrives or the reply does not convert.
        /// </summary>
        public async Task<string> GetUniquedIdByTerminalNameAsync(string terminalName)
        {
            using (var request = MessagePool.GetMessage<GetUniquedIdByTerminalNameRequest>())
            {
                request.TerminalName = terminalName;
                var resultMessage = await _clientLeaf.SendAsync(request);
                if (resultMessage != null)
                {
                    var result = GetUniquedIdByTerminalNameResult.Convert(resultMessage);
                    if (result != null)
                    {
                        return result.TerminalUniqueId;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Unhooks before dropping the leaf, so later messages raise no events. A second call skips
        /// the unsubscribe because the leaf is already null.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived -= OnMessageArrived;
            }
            _clientLeaf = null;
        }
        #endregion
    }
}
