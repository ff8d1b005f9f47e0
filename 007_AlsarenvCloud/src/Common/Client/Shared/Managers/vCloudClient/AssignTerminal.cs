/*
 * Manages which terminals are assigned to the current account by exchanging request and reply
 * messages with the server over a ClientLeaf connection. Initialize must run first: it stores the
 * account id and the leaf and subscribes to pushed messages. Pushed assignment notifications are
 * turned into the AssignUserTerminalsChanged and AssignTerminalChanged events. Each request method
 * rents a message from MessagePool, fills it, sends it and maps the reply onto a result value, an
 * enum or an empty default. Cover uploads resolve the storage server URL once and cache it in
 * _storageUrl, while GetCoverImageAsync takes its URL from the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal;
using Alsaren.vCloud.Protocol.Messages.Client.AssignTermianl;
using Alsaren.vCloud.Protocol.Messages.Client.CCR;
using Alsaren.vCloud.Protocol.Messages.Client.Live;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    public class AssignTerminal : IAssignTerminal
    {
        /// <summary>
        /// Raised for a bulk assignment notification and carries the full terminal and organization
        /// lists built from it.
        /// </summary>
        public event EventHandler<AssignUserTerminalsByAdminArgs> AssignUserTerminalsChanged;
        /// <summary>
        /// Raised for a single terminal change notification, where the IsAdd flag in the args tells
        /// whether the terminal was added or removed.
        /// </summary>
        public event EventHandler<AssignTerminalChangedArgs> AssignTerminalChanged;

        /// <summary>
        /// Stamped onto every request that needs an AccountId and used as the owner when uploading
        /// cover files.
        /// </summary>
        private string _accountId;
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Lazily filled by GetStorageURL and then reused by later uploads.
        /// </summary>
        private string _storageUrl;

        /// <summary>
        /// Every other request method dereferences _clientLeaf, so they need this call first; each
        /// call adds one more MessageArrived handler.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;

            _clientLeaf.MessageArrived += OnMessageArrived;
        }

        /// <summary>
        /// Receives every message on the leaf and tries both notification conversions in turn; a
        /// message that neither conversion accepts is ignored and gets no reply.
        /// </summary>
        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
            var assigmentChangedNotification = AssignUserTerminalsNotification.Convert(e.Message);

            if (assigmentChangedNotification != null)
            {
                // The acknowledgement is sent before the lists are built or the event is raised,
                // so the sender gets OK whatever the subscribers do.
                e.Reply(CCR.OK);

                var terminalInfosList = new List<TerminalInfo>();
                var organizationInfosList = new List<OrganizationInfo>();
                var terminalInfos = assigmentChangedNotification.TerminalMessages;
                var organizationInfos = assigmentChangedNotification.OrganizationMessages;

                // The organization list is only built inside this branch, so when the notification
                // has no terminal list no event is raised at all.
                if (terminalInfos != null)
                {
                    foreach (var item in terminalInfos)
                    {
                        var terminalInfo = new TerminalInfo(item.Id, item.Description, item.TerminalIsOnline, item.TerminalName, item.TerminalModel, item.OrganizationId, item.OrganizationDescription, item.FileToken, item.OrganizationName,
                            item.CreatorUserId, item.SupportLive, item.CreateTime, item.IsRecommendedPoster);
                        terminalInfosList.Add(terminalInfo);
                    }

                    foreach (var item in organizationInfos)
                    {
                        // The notification carries only id, description and name, so the other
                        // three OrganizationInfo fields are filled with empty strings.
                        var organizationInfo = new OrganizationInfo(item.OrganizationId, item.Description, string.Empty, string.Empty, item.Name, string.Empty);
                        organizationInfosList.Add(organizationInfo);
                    }

                    AssignUserTerminalsChanged?.Invoke(this, new AssignUserTerminalsByAdminArgs(terminalInfosList, organizationInfosList));
                }
            }

            var terminalChanagedNotification = TerminalChangeNotification.Convert(e.Message);
            if (terminalChanagedNotification != null)
            {
                e.Reply(CCR.OK);
                var terminalInof = terminalChanagedNotification.Terminal;
                // The online flag is passed as false because this notification does not supply
                // one; the organization fields come from the terminal itself.
                var info = new TerminalInfo(terminalInof.Id, terminalInof.Description, false, terminalInof.Name, terminalInof.Model, terminalInof.OrganizationId, terminalInof.OrganizationDescription, terminalInof.FileToken, terminalInof.OrganizationName, 
                    terminalInof.CreatorUserId, terminalInof.SupportLive, terminalInof.CreateTime, terminalInof.IsRecommendedPoster);
                var oninfo = new OrganizationInfo(terminalInof.OrganizationId, terminalInof.OrganizationDescription, string.Empty, string.Empty, terminalInof.OrganizationName, string.Empty);
                var isAdd = terminalChanagedNotification.IsAdd;
                AssignTerminalChanged?.Invoke(this, new AssignTerminalChangedArgs(isAdd, info, oninfo));
            }
        }

        /// <summary>
        /// Downloads a file by id from the given storage server. The helper returns either an
        /// in-memory ByteBuffer or a file-backed FileBuffer, and both are flattened to a byte
        /// array; any other result gives an empty array.
        /// </summary>
        public async Task<byte[]> GetCoverImageAsync(string storageUrl, string fileId)
        {
            var coverTcp = new TcpCreator(storageUrl);
            var coverBytes = await StorageHelper.GetFileAsync(coverTcp, fileId, null, null, 10000);

            var coverData = new byte[0];
            var coverByteBuffer = coverBytes as ByteBuffer;
            if (coverByteBuffer != null)
            {
                coverData = coverByteBuffer.GetBytes();
            }
            else
            {
                var coverFileBuffer = coverBytes as FileBuffer;
                if (coverFileBuffer != null)
                {
                    // The whole file is copied into memory first and only then is the backing file
                    // deleted, so the returned bytes stay valid after the deletion.
                    coverData = coverFileBuffer.ReadBytes(0, coverFileBuffer.Size);
                    coverFileBuffer.DeleteFile();
                    Logger.WriteLineWarn($" Get file size large than 4M(GetCoverImageAsync) storageUrl {storageUrl} ,it shoud be fileBuffer");
                }
            }

            return coverData;
        }

        /// <summary>
        /// The first call blocks on a synchronous server request, and later calls reuse the cached
        /// value; if the server sends back an empty URL, the next call asks again.
        /// </summary>
        private string GetStorageURL()
        {
            if (string.IsNullOrEmpty(_storageUrl))
            {
                _storageUrl = GetStorageServerUrlAsync();
            }

            return _storageUrl;
        }

        /// <summary>
        /// Sends synchronously through Send and throws InvalidOperationException when the reply is
        /// not a GetStorageURLResult, so an upload that needs the URL fails with that exception.
        /// </summary>
        private string GetStorageServerUrlAsync()
        {
            using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<GetStorageURLRequest>())
            {
                var result = _clientLeaf.Send(request);
                var storageUrlResult = GetStorageURLResult.Convert(result);
                if (storageUrlResult != null)
                {
                    return storageUrlResult.StorageUrl;
                }

                throw new InvalidOperationException("GetStorageServerUrl failed");
            }
        }

        /// <summary>
        /// Returns null both when no reply arrives and when sending throws; the exception is logged
        /// with the unique id and not rethrown.
        /// </summary>
        public async Task<AssignUserTerminalByUniqueIdResult2> AssignTerminalByUniqueIdAsync(string uniqueId)
        {
            try
            {
                using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<AssignUserTerminalByUniqueIdRequest2>())
                {
                    request.AccountId = _accountId;
                    request.TerminalUniqueId = uniqueId;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        return AssignUserTerminalByUniqueIdResult2.Convert(result);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Assign terminal by unique id {uniqueId} error {e}");
            }

            return null;
        }

        /// <summary>
        /// True only when the reply's result code is OK; a missing reply or any other code gives
        /// false, and exceptions from sending reach the caller.
        /// </summary>
        public async Task<bool> DeleteTerminalAsync(string terminalId)
        {
            using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<DeleteUserTerminalRequest>())
            {
                request.AccountId = _accountId;
                request.TerminalId = terminalId;
                var result = await _clientLeaf.SendAsync(request);
                if (result != null)
                {
                    var terminalInfo = Alsaren.IUS.Common.Transfer.ResultMessage.Convert(result);
                    if (terminalInfo == CCR.OK)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
 
        /// <summary>
        /// Null or empty data returns an empty string without contacting storage. Otherwise the URL
        /// is resolved and cached, which can throw, and the bytes are uploaded under the account
        /// id; the token the helper returns is passed back to the caller.
        /// </summary>
        public async Task<string> UploadCoverImageAsync(byte[] imageData)
        {
            if (imageData!=null && imageData.Any())
            {
                _storageUrl = GetStorageURL();
                var coverTcp = new TcpCreator(_storageUrl);

                var fileToken = await StorageHelper.UploadFileAsync(coverTcp, imageData, _accountId);

                return fileToken;
            }
            return String.Empty;
        }

        /// <summary>
        /// The reply maps to three outcomes: TerminalInfoChanged gives ChangedByOthers, OK gives
        /// Success, and anything else, including no reply, gives Failed. Exceptions are not caught
        /// here.
        /// </summary>
        public async Task<UpdateTerminalInfoStatus> UpdateTermianlInfoAsync(string terminalId,string description,string fileToken,bool isRecommendedPoster)
        {
            using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<ChangeTerminalInfoRequest>())
            {
                request.Description = description;
                request.FileToken = fileToken;
                request.TerminalId = terminalId;
                request.IsRecommendedPoster = isRecommendedPoster;
                var result = await _clientLeaf.SendAsync(request);
                if (result != null)
                {
                    var terminalInfo = Alsaren.IUS.Common.Transfer.ResultMessage.Convert(result);
                    if (terminalInfo == CCR.TerminalInfoChanged)
                    {
                        return UpdateTerminalInfoStatus.ChangedByOthers;
                    }

                    if (terminalInfo == CCR.OK)
                    {
                        return UpdateTerminalInfoStatus.Success;
                    }
                }

                return UpdateTerminalInfoStatus.Failed;
            }
        }

        /// <summary>
        /// Gives Exist with the converted terminal and its organization when the server finds the
        /// name. It gives NotExist when there is no reply, the reply is not a
        /// FindTerminalByNameResult, or that result holds no terminal.
        /// </summary>
        public async Task<CheckTerminalResultInfo> CheckTerminalIsExistAsync(string terminalName)
        {
            try
            {
                using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<FindTerminalByNameRequest>())
                {
                    request.TerminalName = terminalName;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        var terminalInfo = FindTerminalByNameResult.Convert(result);
                        if (terminalInfo != null)
                        {
                            var terminal = terminalInfo.Termianl;
                            if (terminal != null)
                            {
                                var terninal = new TerminalInfo(terminal.Id, terminal.Description, false, terminal.Name, terminal.Model,
                                    terminal.OrganizationId, terminal.OrganizationDescription, terminal.FileToken, terminal.OrganizationName, terminal.CreatorUserId, terminal.SupportLive, terminal.CreateTime, terminal.IsRecommendedPoster);
                                var organization = new OrganizationInfo(terminal.OrganizationId, terminal.OrganizationDescription, string.Empty, string.Empty,terminal.OrganizationName, string.Empty);
                                return new CheckTerminalResultInfo(CheckResult.Exist, terninal, organization);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception is reported as RequestTimeOut, whatever its actual kind.
                return new CheckTerminalResultInfo(CheckResult.RequestTimeOut);
            }

            return new CheckTerminalResultInfo(CheckResult.NotExist);
        }

        /// <summary>
        /// A non-blank OrganizationId attaches the new terminal to that existing organization.
        /// Otherwise a second request type creates a new organization from the name, description
        /// and country, province and city fields in info.
        /// </summary>
        public async Task<AddTerminalResultInfo> AddNewTerminalAsync(NewTerminalInfo info, string fileToken)
        {
            try
            {
                Alsaren.IUS.Common.Transfer.Message result;
                if (!string.IsNullOrWhiteSpace(info.OrganizationId))
                {
                    using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<AddTerminalWithOrganizationIdRequest>())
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
                        result = await _clientLeaf.SendAsync(request);
                    }
                }
                else
                {
                    using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<AddTerminalWithNewOrganizationRequest>())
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
                        result = await _clientLeaf.SendAsync(request);
                    }
                }

                // The reply is checked in order: first as a success result, then for the
                // TerminalExist and max-count result codes, then as a duplicate organization name.
                // Anything left, or no reply, is Fail. Only Success carries ids and the passed-in
                // file token; the other outcomes use empty strings.
                if (result != null)
                {
                    var terminalInfo = AddTerminalResult.Convert(result);
                    if (terminalInfo != null)
                    {
                        return new AddTerminalResultInfo(AssignResult.Success, terminalInfo.TermianlId, terminalInfo.OrganizationId,fileToken);
                    }
                    
                    var resultMessage = Alsaren.IUS.Common.Transfer.ResultMessage.Convert(result);
                    if (resultMessage == CCR.TerminalExist)
                    {
                        return new AddTerminalResultInfo(AssignResult.TerminalExist,"","","");
                    }

                    if (resultMessage== CCR.ExccedMaxRegisterTerminalNumber)
                    {
                        return new AddTerminalResultInfo(AssignResult.ExccedMaxRegisterTerminalCount, "", "", "");
                    }

                    var vuplicatedOrganizationNameResult = DuplicatedOrganizationNameResult.Convert(result);
                    if (vuplicatedOrganizationNameResult != null)
                    {
                        return new AddTerminalResultInfo(AssignResult.DuplicatedOrganizationName, "", "", "");
                    }
                }

                return new AddTerminalResultInfo(AssignResult.Fail, "", "", "");
            }
            catch
            {
                return new AddTerminalResultInfo(AssignResult.RequestTimeOut, "", "", "");
            }
        }

        /// <summary>
        /// OK maps to Success and TerminalPassordWrong to WrongPassword; other codes or no reply
        /// give Fail, and any exception gives RequestTimeOut.
        /// </summary>
        public async Task<AssignResult> AssignTerminalAsync(string terminalName, string terminalPassword)
        {
            try
            {
                using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<AssignUserTerminalByNameRequest>())
                {
                    request.AccountId = _accountId;
                    request.TerminalName = terminalName;
                    request.TerminalPassword = terminalPassword;
                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        var resultMessage = Alsaren.IUS.Common.Transfer.ResultMessage.Convert(result);
                        if (resultMessage== CCR.OK)
                        {
                            return AssignResult.Success;
                        }
                        if (resultMessage== CCR.TerminalPassordWrong)
                        {
                            return AssignResult.WrongPassword;
                        }
                    }
                }

                return AssignResult.Fail;
            }
            catch
            {
                return AssignResult.RequestTimeOut;
            }
        }

        public async Task<IEnumerable<OrganizationInfo>> GetOrganizationInfosAsync(string countryName, string provinceName, string cityName)
        {
            using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<FindOrganizationInfosRequest>())
            {
                request.CountryName = countryName;
                request.ProvinceName = provinceName;
                request.CityName = cityName;
                var result = await _clientLeaf.SendAsync(request);
                if (result != null)
                {
                    var terminalInfo = FindOrganizationInfosResult.Convert(result);
                    if (terminalInfo != null)
                    {
                        // Select is deferred, so each OrganizationInfo is built when the caller
                        // enumerates the sequence; empty strings fill the fields the result does
                        // not carry.
                        return terminalInfo.OrganizationInfos.Select(x => new OrganizationInfo(x.OrganizationId, x.Description, string.Empty,
                            string.Empty, x.Name, string.Empty));
                    }
                }

                // An empty array, never null, is returned when there is no reply or it is not a
                // FindOrganizationInfosResult.
                return new OrganizationInfo[0];
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when there is no reply or the reply is not the
        /// expected result type.
        /// </summary>
        public async Task<string> GetUniquedIdByTerminalNameAsync(string terminalName)
        {
            using (var request = Alsaren.IUS.Common.Transfer.MessagePool.GetMessage<GetUniquedIdByTerminalNameRequest>())
            {
                request.TerminalName = terminalName;

                var result = await _clientLeaf.SendAsync(request);
                if (result != null)
                {
                    var uniqueIdResult = GetUniquedIdByTerminalNameResult.Convert(result);
                    if (uniqueIdResult != null)
                    {
                        return uniqueIdResult.TerminalUniqueId;
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// After this call any request method throws NullReferenceException on _clientLeaf until
        /// Initialize runs again.
        /// </summary>
        public void Dispose()
        {
            _accountId = string.Empty;
            _clientLeaf = null;
        }
    }
}
