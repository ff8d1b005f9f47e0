/*
 * Runs the remote exam-record calls for one account over a ClientLeaf connection and turns the
 * protocol replies into ExamRecord, ExamData, ExamDataComment and file-byte results. Initialize
 * must run first, because every server call except GetFiles sends on the leaf it stores and most
 * stamp the stored account id on their requests. The storage and display server addresses are
 * fetched once and cached in static fields shared by all instances, and the display address feeds
 * the TcpCreator behind each display channel. The exam-data list methods share a loop that carries
 * patient info forward from earlier entries and numbers entries from a starting index, then hand
 * each entry to a converter overload. Failures surface either as InvalidOperationException or as
 * an empty list or false, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDataComments;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Protocol.Messages.Report;
using Alsaren.vCloud.Protocol.Messages.Terminal.Remedical;
using Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminialReords;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    public class Remedical : IRemedical
    {
        /// <summary>
        /// Static, so every Remedical instance shares one cached value. It stays null until
        /// StorageServerUrl first succeeds. Dispose on any instance resets it to empty, which
        /// IsNullOrWhiteSpace treats as unset, so the next call fetches it again.
        /// </summary>
        private static string _storageServerUrl;
        /// <summary>
        /// Shared cache for the display server address, read by both CreateDisplayChannel methods
        /// through DisplayServerUrl and reset to empty by Dispose just like the storage address.
        /// </summary>
        private static string _displayServerUrl;
        /// <summary>
        /// Connection used by every request here except GetFiles. It is null before Initialize and
        /// after Dispose; only GetExamDatasAsync and GetExamDataIncludeCarotidInfosAsync check it
        /// (and its Online flag) before sending.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Sent as UserId in the record-list, finish, check, recover and add-comment requests, and
        /// copied into ExpertId of every ExamRecord this class builds.
        /// </summary>
        private string _accountId;

        #region Implement of IRemedical

        /// <summary>
        /// Stores both values without checks; a null leaf here makes later calls fail when they
        /// send, apart from the two data-list methods that test for null first.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
            _accountId = accountId;
        }

        /// <summary>
        /// Expects a "host:port" string. For "host:9100", values is ["host", "9100"], giving ip
        /// "host" and port 9100. Without a colon, values[1] throws IndexOutOfRangeException, and a
        /// non-numeric port makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private ClientLeaf LeafCreator(string url)
        {
            string[] values = url.Split(':');
            string ip = values[0];
            int port = Convert.ToInt32(values[1]);
            ClientLeaf testLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, new TcpCreator(ip, port));
            return testLeaf;
        }

        /// <summary>
        /// Lazy cache: the first call, or the first after Dispose, sends a blocking request. If
        /// that request throws, the field stays empty, so a later call tries again.
        /// </summary>
        public string StorageServerUrl()
        {
            if (String.IsNullOrWhiteSpace(_storageServerUrl))
            {
                _storageServerUrl = GetStorageServerUrl();
            }

            return _storageServerUrl;
        }

        /// <summary>
        /// Same lazy pattern as StorageServerUrl, backed by GetDisplayServerUrl; the first call
        /// blocks on the server round trip and rethrows its failure.
        /// </summary>
        public string DisplayServerUrl()
        {
            if (String.IsNullOrWhiteSpace(_displayServerUrl))
            {
                _displayServerUrl = GetDisplayServerUrl();
            }

            return _displayServerUrl;
        }

        /// <summary>
        /// Fetches one page of exam records matching the filter. A reply that does not convert to
        /// GetRecords2Success yields an empty list rather than an exception, so callers cannot tell
        /// "no records" from a failed request.
        /// </summary>
        public IEnumerable<ExamRecord> GetExamRecords(IExamRecordFilter examRecordFilter)
        {
            List<ExamRecord> records = new List<ExamRecord>();

            DateTime startTime = examRecordFilter.StartTime;
            DateTime endTime = examRecordFilter.EndTime;
            string keyword = examRecordFilter.Keyword;
            IEnumerable<string> orgIds = examRecordFilter.OrganizationIds;
            IEnumerable<string> termialIds = examRecordFilter.TerminalIds;
            bool assignToBe = examRecordFilter.AssignedToMe;
            RecordFilterType recorFilterType = examRecordFilter.ExamRecordState;
            int startIndex = examRecordFilter.StartIndex;
            int count = examRecordFilter.Count;

            // Turns the item offset into a page number, rounding up. With count 10: startIndex 20
            // gives 20 / 10 = 2, and startIndex 25 gives 25 / 10 + 1 = 3. A count of 0 throws
            // DivideByZeroException from the modulo.
            int pageIndex = startIndex % count == 0 ? startIndex / count : (startIndex / count + 1);

            var filterMessage = new RecordFilterMessage
            {
                StartDateTime = startTime,
                EndDateTime = endTime,
                OrganizationIds = orgIds?.ToList(),
                TerminalIds = termialIds?.ToList(),
                IsFilterByCurrentUser = assignToBe,
                Keyword = keyword,
                FilterType = recorFilterType
            };

            // The pooled request is disposed when the using block ends, which happens after the
            // records list has been built and returned.
            using (var request = MessagePool.GetMessage<GetRecords2Request>())
            {
                request.UserId = _accountId;
                request.Filter = filterMessage;
                request.PageIndex = pageIndex;
                request.PageSize = count;

                // Blocking send with 10000 passed as the timeout argument; the reply, whatever its
                // type, is handed to GetRecords2Success.Convert.
                Message msgResult = _clientLeaf.Send(request, 10000);
                GetRecords2Success getRecordSuccess = GetRecords2Success.Convert(msgResult);
                if (getRecordSuccess != null)
                {
                    var examRecords = getRecordSuccess.TerminalRecords;
                    foreach (var recordMessage in examRecords)
                    {
                        string id = recordMessage.Id;
                        // Server times are converted with ToLocalTime, so CreateTime in the result
                        // is local to this machine.
                        DateTime createTime = recordMessage.CreateTime.ToLocalTime();
                        string patientId = recordMessage.PatientId;
                        string firstName = recordMessage.PatientFirstName;
                        string lastName = recordMessage.PatientLastName;
                        string examId = recordMessage.ExamId;
                        string accessionNo = recordMessage.AccessionNumber;
                        string organizationInfo = recordMessage.OrganizationDesc;
                        string terminalInfo = recordMessage.TerminalDesc;

                        // ExpertId comes from the current account, not from the message.
                        // AIDiagnosisStatus is not copied here, unlike in GetExamRecordsAsync, so
                        // records from this method keep ExamRecord's default for it.
                        records.Add(new ExamRecord
                        {
                            PatientId = patientId,
                            PatientFirstName = firstName,
                            PatientLastName = lastName,
                            OrgnizationDescription = organizationInfo,
                            TerminalDescription = terminalInfo,
                            CreateTime = createTime,
                            ExamId = examId,
                            AccessionNumber = accessionNo,
                            Id = id,
                            ExpertId = _accountId,
                            HasCarotid3D = recordMessage.HasCarotid3D
                        });
                    }                        
                }

                return records;
            }            
        }

        /// <summary>
        /// Async counterpart of GetExamRecords with the same page arithmetic and the same
        /// empty-list result on a failed reply. It also copies AIDiagnosisStatus into each record.
        /// </summary>
        public async Task<IEnumerable<ExamRecord>> GetExamRecordsAsync(IExamRecordFilter examRecordFilter)
        {
            List<ExamRecord> examrecords = new List<ExamRecord>();

            DateTime startTime = examRecordFilter.StartTime;
            DateTime endTime = examRecordFilter.EndTime;
            string keyword = examRecordFilter.Keyword;
            IEnumerable<string> orgIds = examRecordFilter.OrganizationIds;
            IEnumerable<string> termialIds = examRecordFilter.TerminalIds;
            bool assignToBe = examRecordFilter.AssignedToMe;
            RecordFilterType recorFilterType = examRecordFilter.ExamRecordState;
            int startIndex = examRecordFilter.StartIndex;
            int count = examRecordFilter.Count;

            int pageIndex = startIndex % count == 0 ? startIndex / count : (startIndex / count + 1);

            var filterMessage = new RecordFilterMessage
            {
                StartDateTime = startTime,
                EndDateTime = endTime,
                OrganizationIds = orgIds?.ToList(),
                TerminalIds = termialIds?.ToList(),
                IsFilterByCurrentUser = assignToBe,
                Keyword = keyword,
                FilterType = recorFilterType,
            };

            // Built with new rather than taken from MessagePool, and not disposed, unlike the
            // synchronous version's request.
            var request = new GetRecords2Request
            {
                UserId = _accountId,
                Filter = filterMessage,
                PageIndex = pageIndex,
                PageSize = count

            };

            // Awaits the reply with the same 10000 timeout argument as the other calls in this
            // class.
            Message result = await _clientLeaf.SendAsync(request, 10000);
            GetRecords2Success getRecordsSuccess = GetRecords2Success.Convert(result);

            if (getRecordsSuccess != null)
            {
                IReadOnlyList<ExamRecord2Message> list = getRecordsSuccess.TerminalRecords;
                foreach (ExamRecord2Message recordMessage in list)
                {
                    string id = recordMessage.Id;
                    DateTime createTime = recordMessage.CreateTime.ToLocalTime();
                    string patientId = recordMessage.PatientId;
                    string firstName = recordMessage.PatientFirstName;
                    string lastName = recordMessage.PatientLastName;
                    string examId = recordMessage.ExamId;
                    string accessionNo = recordMessage.AccessionNumber;
                    string organizationInfo = recordMessage.OrganizationDesc;
                    string terminalInfo = recordMessage.TerminalDesc;

                    examrecords.Add(new ExamRecord
                    {
                        PatientId = patientId,
                        PatientFirstName = firstName,
                        PatientLastName = lastName,
                        OrgnizationDescription = organizationInfo,
                        TerminalDescription = terminalInfo,
                        CreateTime = createTime,
                        ExamId = examId,
                        AccessionNumber = accessionNo,
                        Id = id,
                        ExpertId = _accountId,
                        HasCarotid3D = recordMessage.HasCarotid3D,
                        AIDiagnosisStatus = recordMessage.AIDiagnosisStatus
                    });
                }
            }

            return examrecords;
        }

        /// <summary>
        /// Loads a single record. Unlike the list methods, a reply that does not convert to
        /// GetExamRecord1Result throws InvalidOperationException instead of returning null.
        /// </summary>
        public ExamRecord GetExamRecord(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<GetExamRecord1Request>())
            {
                request.ExamRecordId = examRecordId;
                Message result = _clientLeaf.Send(request, 10000);
                GetExamRecord1Result getExamRecordResult = GetExamRecord1Result.Convert(result);
                if (getExamRecordResult != null)
                {
                    // Id is taken from the argument, not from the reply.
                    string id = examRecordId;
                    DateTime createTime = getExamRecordResult.CreateTime.ToLocalTime();
                    string patientId = getExamRecordResult.PatientId;
                    string firstName = getExamRecordResult.PatientFirstName;
                    string lastName = getExamRecordResult.PatientLastName;
                    string examId = getExamRecordResult.ExamId;
                    string accessionNo = getExamRecordResult.AccessionNumber;
                    string organizationInfo = getExamRecordResult.OrganizationDesc;
                    string terminalInfo = getExamRecordResult.TerminalDesc;                             

                    // HasCarotid3D is filled from the reply's Has3DData field, which has a
                    // different name here than in the list replies.
                    return new ExamRecord
                    {
                        PatientId = patientId,
                        PatientFirstName = firstName,
                        PatientLastName = lastName,
                        OrgnizationDescription = organizationInfo,
                        TerminalDescription = terminalInfo,
                        CreateTime = createTime,
                        ExamId = examId,
                        AccessionNumber = accessionNo,
                        Id = id,
                        ExpertId = _accountId,
                        HasCarotid3D = getExamRecordResult.Has3DData
                    };
                }
            }

            // Reached only when conversion returned null; by then the using block has already
            // disposed the pooled request.
            throw new InvalidOperationException("GetExamRecord");
        }

        /// <summary>
        /// Async form of GetExamRecord. Here the throw sits inside the using block, so the request
        /// is disposed as the exception leaves it.
        /// </summary>
        public async Task<ExamRecord> GetExamRecordAsync(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<GetExamRecord1Request>())
            {
                request.ExamRecordId = examRecordId;
                Message result = await _clientLeaf.SendAsync(request, 10000);
                GetExamRecord1Result getExamRecordResult = GetExamRecord1Result.Convert(result);
                if (getExamRecordResult != null)
                {
                    string id = examRecordId;
                    DateTime createTime = getExamRecordResult.CreateTime.ToLocalTime();
                    string patientId = getExamRecordResult.PatientId;
                    string firstName = getExamRecordResult.PatientFirstName;
                    string lastName = getExamRecordResult.PatientLastName;
                    string examId = getExamRecordResult.ExamId;
                    string accessionNo = getExamRecordResult.AccessionNumber;
                    string organizationInfo = getExamRecordResult.OrganizationDesc;
                    string terminalInfo = getExamRecordResult.TerminalDesc;

                    return new ExamRecord
                    {
                        PatientId = patientId,
                        PatientFirstName = firstName,
                        PatientLastName = lastName,
                        OrgnizationDescription = organizationInfo,
                        TerminalDescription = terminalInfo,
                        CreateTime = createTime,
                        ExamId = examId,
                        AccessionNumber = accessionNo,
                        Id = id,
                        ExpertId = _accountId,
                        HasCarotid3D = getExamRecordResult.Has3DData
                    };
                }

                throw new InvalidOperationException("GetExamRecordAsync");
            }
        }

        /// <summary>
        /// Loads every data item of a record, numbered from 1. It does not check Online, and it
        /// returns an empty list when the reply does not convert to success.
        /// </summary>
        public IEnumerable<ExamData> GetExamDatas(string examRecordId)
        {
            var datas = new List<ExamData>();

            using (var request = MessagePool.GetMessage<GetPatientRecordDatasRequest3>())
            {
                request.TerminalRecordId = examRecordId;
                // DateTime.MinValue is always sent here; GetExamDatasAsync lets the caller pass a
                // different time through nearest.
                request.CreateTime = DateTime.MinValue;
                // The null-conditional means an uninitialized or disposed instance passes a null
                // reply to Convert instead of failing on the send itself.
                Message msgResult = _clientLeaf?.Send(request, 10000);
                GetPatientRecordDatasSuccess3 success = GetPatientRecordDatasSuccess3.Convert(msgResult);
                if (success != null)
                {
                    // Index counter: three data items get Index 1, 2 and 3 in reply order.
                    int i = 1;
                    ReportPatientInfoMessage lastPatientInfoMessage = null;
                    // Carries patient info forward. For entries with info P, none, and Q, the
                    // converter receives P, P and Q. Entries before the first non-null info
                    // receive null.
                    foreach (var dataMessage in success.Datas)
                    {
                        ReportPatientInfoMessage reportPatientInfoMessage = dataMessage.PatientInfo;
                        if (reportPatientInfoMessage == null)
                        {
                            reportPatientInfoMessage = lastPatientInfoMessage;
                        }
                        else
                        {
                            lastPatientInfoMessage = reportPatientInfoMessage;
                        }

                        // The converter overload is chosen by the element type of success.Datas.
                        // The ImageDataMessage overload accepts null patient info; the
                        // ImageData2Message overload does not.
                        var examData = ConvertExamDataMessageToExam(dataMessage, i++, reportPatientInfoMessage);
                        examData.ExamRecordId = examRecordId;
                        datas.Add(examData);
                    }
                }
            }

            return datas;
        }

        /// <summary>
        /// Async data load that can start from a caller-chosen index and send nearest as
        /// CreateTime. With maxIndex 5 and three items, the items get Index 5, 6 and 7. Because
        /// maxIndex is a by-value int, the caller's value does not change.
        /// </summary>
        public async Task<IEnumerable<ExamData>> GetExamDatasAsync(string examRecordId, DateTime? nearest = null, int maxIndex = 1)
        {
            var examDatas = new List<ExamData>();

            // When there is no leaf or it is offline, nothing is sent and an empty list comes
            // back, the same result as a failed reply.
            if (_clientLeaf != null && _clientLeaf.Online)
            {
                using (var request = MessagePool.GetMessage<GetPatientRecordDatasRequest3>())
                {
                    request.TerminalRecordId = examRecordId;
                    // A null nearest falls back to DateTime.MinValue, matching what GetExamDatas
                    // always sends.
                    request.CreateTime = nearest ?? DateTime.MinValue;
                    Message msgResult = await _clientLeaf.SendAsync(request, 10000);
                    GetPatientRecordDatasSuccess3 success = GetPatientRecordDatasSuccess3.Convert(msgResult);
                    if (success != null)
                    {
                        ReportPatientInfoMessage lastPatientInfoMessage = null;
                        foreach (var dataMessage in success.Datas)
                        {
                            ReportPatientInfoMessage reportPatientInfoMessage = dataMessage.PatientInfo;
                            if (reportPatientInfoMessage == null)
                            {
                                reportPatientInfoMessage = lastPatientInfoMessage;
                            }
                            else
                            {
                                lastPatientInfoMessage = reportPatientInfoMessage;
                            }

                            var examData = ConvertExamDataMessageToExam(dataMessage, maxIndex++, reportPatientInfoMessage);
                            examData.ExamRecordId = examRecordId;
                            examDatas.Add(examData);
                        }
                    }
                }
            }

            return examDatas;
        }

        /// <summary>
        /// Asks the server for the storage target address. A null reply, or one that does not
        /// convert to GetTerminalDataTargetUrlResult, throws InvalidOperationException, which
        /// StorageServerUrl passes on.
        /// </summary>
        private string GetStorageServerUrl()
        {
            using (var request = MessagePool.GetMessage<GetTerminalDataTargetUrlRequest>())
            {
                Message msgResult = _clientLeaf.Send(request, 10000);
                // The reply is checked for null before conversion here, while GetDisplayServerUrl
                // passes it straight to Convert.
                if (msgResult != null)
                {
                    GetTerminalDataTargetUrlResult result = GetTerminalDataTargetUrlResult.Convert(msgResult);
                    if (result != null)
                    {
                        return result.ServerUrl;
                    }
                }
            }

            throw new InvalidOperationException("GetStorageServerUrl failed");
        }

        /// <summary>
        /// Asks the server for the display server address used by CreateDisplayChannel. Any reply
        /// that does not convert to GetDisplayServerUrlResult throws InvalidOperationException.
        /// </summary>
        private string GetDisplayServerUrl()
        {
            using (var request = MessagePool.GetMessage<GetDisplayServerUrlRequest>())
            {
                Message msgResult = _clientLeaf.Send(request, 10000);
                GetDisplayServerUrlResult result = GetDisplayServerUrlResult.Convert(msgResult);
                if (result != null)
                {
                    return result.ServerUrl;
                }
            }

            throw new InvalidOperationException("GetDisplayServerUrl failed");
        }

        /// <summary>
        /// Downloads the named files over the given leaf, not the stored one, and returns their
        /// bytes in reply order. Cancellation can end the list early, so the result may hold fewer
        /// entries than fileNames; a failed reply throws.
        /// </summary>
        public IEnumerable<byte[]> GetFiles(ClientLeaf clientLeaf, IList<string> fileNames, CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            List<byte[]> result = new List<byte[]>();
            // Cancellation requested before the call returns an empty list without applying for a
            // token or sending anything.
            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
            {
                return result;
            }

            // The transfer token comes from the same leaf that sends the request. The timeout
            // argument is passed through unchanged, including its default of 0.
            TransferToken transferToken = clientLeaf.ApplyToken();
            using (var request = MessagePool.GetMessage<GetFilesRequest>())
            {
                request.FileTokens = fileNames;
                Message msgResult = clientLeaf.Send(transferToken, request, timeout);
                GetFilesSuccess success = GetFilesSuccess.Convert(msgResult);
                if (success != null)
                {
                    // Cancellation is checked before each file, so the files already read are kept
                    // and the rest are skipped.
                    foreach (var fileData in success.FileDatas)
                    {
                        if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                        {
                            break;
                        }

                        using (MemoryStream stream = new MemoryStream())
                        {
                            // BufferSaver writes the file data into the memory stream, and ToArray
                            // then copies it out as the byte array that is kept.
                            BufferSaver.Save(fileData, stream);
                            // Checked again after writing, so a file whose data was just written
                            // is dropped if cancellation arrived meanwhile.
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                break;
                            }

                            result.Add(stream.ToArray());
                        }
                    }
                }
                else
                {
                    // Error precedence on a failed reply: an ErrorResult description first, then
                    // the result code, then the reply's Tag when the reply is not a ResultMessage
                    // at all.
                    ResultMessage resultMsg = ResultMessage.Convert(msgResult);
                    if (resultMsg != null)
                    {
                        ErrorResult errorResult = ErrorResult.From(resultMsg);
                        if (errorResult != null)
                        {
                            throw new InvalidOperationException(errorResult.Description);
                        }
                        else
                        {
                            throw new InvalidOperationException($"Get files Failed, code: {resultMsg.ResultCode}");
                        }
                    }
                    else
                    {
                        throw new InvalidOperationException($"Get files Failed, tag: {msgResult.Tag}");
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps an ImageDataMessage to ExamData. Patient info is optional here: when it is null,
        /// the result gets an empty PatientInfo instead. File and comment lists are copied across
        /// item by item.
        /// </summary>
        private static ExamData ConvertExamDataMessageToExam(ImageDataMessage dataMessage, int index, ReportPatientInfoMessage reportPatientInfo)
        {
            PatientInfo patientInfo = null;
            if (reportPatientInfo != null)
            {
                ReportPatientInfoMessage patientInfoMessage = reportPatientInfo;
                patientInfo = new PatientInfo
                {
                    Id = patientInfoMessage.Id,
                    PatientId = patientInfoMessage.PatientId,
                    FirstName = patientInfoMessage.FirstName,
                    LastName = patientInfoMessage.LastName,
                    Birthday = patientInfoMessage.Birthday?.ToLocalTime(),
                    IsMale = patientInfoMessage.IsMale,
                    Height = patientInfoMessage.Height,
                    Weight = patientInfoMessage.Weight
                };

                // The UR, GYN and OB sub-messages are read without null checks, so they must be
                // present whenever patient info is present.
                ReportPatientURInfoMessage patientUrInfo = patientInfoMessage.PatientUrInfo;
                patientInfo.PatientUrInfo = new PatientURInfo
                {
                    PPSACoefficient = patientUrInfo.PPSACoefficient,
                    PSA = patientUrInfo.PSA
                };

                ReportPatientGYNInfoMessage patientGynInfo = patientInfoMessage.PatientGynInfo;
                patientInfo.PatientGynInfo = new PatientGYNInfo
                {
                    AB = patientGynInfo.AB,
                    Ectopic = patientGynInfo.Ectopic,
                    Gravida = patientGynInfo.Gravida,
                    LMP = patientGynInfo.LMP?.ToLocalTime(),
                    Para = patientGynInfo.Para
                };

                ReportPatientOBInfoMessage patientObInfo = patientInfoMessage.PatientObInfo;
                patientInfo.PatientObInfo = new PatientOBInfo
                {
                    AB = patientObInfo.AB,
                    Ectopic = patientObInfo.Ectopic,
                    Gravida = patientObInfo.Gravida,
                    LMP = patientObInfo.LMP?.ToLocalTime(),
                    Para = patientObInfo.Para,
                    BBT = patientObInfo.BBT?.ToLocalTime(),
                    EstimateDueDate = patientObInfo.EstimateDueDate?.ToLocalTime(),
                    FetusNumber = patientObInfo.FetusNumber,
                    GestationalAge = patientObInfo.GestationalAge,
                    GestationalAgeOrigin = patientObInfo.GestationalAgeOrigin
                };
            }

            var examData = new ExamData()
            {
                Id = dataMessage.Id,
                Index = index,
                DataType = dataMessage.DataType,
                Application = dataMessage.Application == "From agent" ? TranslateHelper.Translate(dataMessage.Application) : dataMessage.Application,
                PreviewFileTokenString = dataMessage.PreviewFileToken,
                PatientInfo = patientInfo ?? new PatientInfo(),
                CreateTime = dataMessage.CreateTime
            };

            IReadOnlyList<ImageFileMessage> dataFiles = dataMessage.Files;
            foreach (var file in dataFiles)
            {
                // FileTokenString is filled from the file message's FileName.
                examData.Files.Add(new ExamDataFileInfo
                {
                    Id = file.Id,
                    FileTokenString = file.FileName,
                    ImageQuality = file.ImageQuality
                });
            }

            IReadOnlyList<ImageCommentMessage> dataComments = dataMessage.Comments;
            foreach (var comment in dataComments)
            {
                // A missing score becomes 0 through GetValueOrDefault, and ExamDataId links each
                // comment back to the data item created above.
                examData.Comments.Add(new ExamDataComment
                {
                    Id = comment.Id,
                    Content = comment.Description,
                    CreateTime = comment.CreateTime.ToLocalTime(),
                    Score = comment.Score.GetValueOrDefault(),
                    ModifyTime = comment.ModifyTime.ToLocalTime(),
                    CreatorId = comment.User.Id,
                    ExamDataId = examData.Id
                });
            }

            return examData;
        }

        /// <summary>
        /// Maps an ImageData2Message to ExamData. Unlike the other overload, reportPatientInfo is
        /// dereferenced directly, so a null value, such as a leading entry with no earlier patient
        /// info, throws NullReferenceException. It also attaches carotid 3D info when the message
        /// has any.
        /// </summary>
        private static ExamData ConvertExamDataMessageToExam(ImageData2Message dataMessage, int index, ReportPatientInfoMessage reportPatientInfo)
        {
            ReportPatientInfoMessage patientInfoMessage = reportPatientInfo;
            PatientInfo patientInfo = new PatientInfo
            {
                Id = patientInfoMessage.Id,
                PatientId = patientInfoMessage.PatientId,
                FirstName = patientInfoMessage.FirstName,
                LastName = patientInfoMessage.LastName,
                Birthday = patientInfoMessage.Birthday?.ToLocalTime(),
                IsMale = patientInfoMessage.IsMale,
                Height = patientInfoMessage.Height,
                Weight = patientInfoMessage.Weight
            };

            ReportPatientURInfoMessage patientUrInfo = patientInfoMessage.PatientUrInfo;
            patientInfo.PatientUrInfo = new PatientURInfo
            {
                PPSACoefficient = patientUrInfo.PPSACoefficient,
                PSA = patientUrInfo.PSA
            };

            ReportPatientGYNInfoMessage patientGynInfo = patientInfoMessage.PatientGynInfo;
            patientInfo.PatientGynInfo = new PatientGYNInfo
            {
                AB = patientGynInfo.AB,
                Ectopic = patientGynInfo.Ectopic,
                Gravida = patientGynInfo.Gravida,
                LMP = patientGynInfo.LMP?.ToLocalTime(),
                Para = patientGynInfo.Para
            };

            ReportPatientOBInfoMessage patientObInfo = patientInfoMessage.PatientObInfo;
            patientInfo.PatientObInfo = new PatientOBInfo
            {
                AB = patientObInfo.AB,
                Ectopic = patientObInfo.Ectopic,
                Gravida = patientObInfo.Gravida,
                LMP = patientObInfo.LMP?.ToLocalTime(),
                Para = patientObInfo.Para,
                BBT = patientObInfo.BBT?.ToLocalTime(),
                EstimateDueDate = patientObInfo.EstimateDueDate?.ToLocalTime(),
                FetusNumber = patientObInfo.FetusNumber,
                GestationalAge = patientObInfo.GestationalAge,
                GestationalAgeOrigin = patientObInfo.GestationalAgeOrigin
            };

            var examData = new ExamData()
            {
                Id = dataMessage.Id,
                Index = index,
                DataType = dataMessage.DataType,
                Application = dataMessage.Application == "From agent" ? TranslateHelper.Translate(dataMessage.Application) : dataMessage.Application,
                PreviewFileTokenString = dataMessage.PreviewFileToken,
                PatientInfo = patientInfo,
                CreateTime = dataMessage.CreateTime
            };

            // Without Carotid3DInfo, CarotidInfo stays unset on the result. The token record
            // reuses the data item's Id, and both file tokens are reduced by GetFileTokenName.
            if (dataMessage.Carotid3DInfo != null)
            {
                Carotid3DTokensInfo carotid3DTokensInfo = new Carotid3DTokensInfo
                {
                    Id = dataMessage.Id,
                    SurfaceFileToken = GetFileTokenName(dataMessage.Carotid3DInfo.Carotid3DSurfaceFileToken),
                    MdlFileToken = GetFileTokenName(dataMessage.Carotid3DInfo.Carotid3DMdlFileToken)
                };

                examData.CarotidInfo = new CarotidInfo
                {
                    CarotidScanType = dataMessage.Carotid3DInfo.CarotidScanType,
                    CarotidScanDirection = dataMessage.Carotid3DInfo.CarotidScanDirection,
                    Carotid3DTokens = carotid3DTokensInfo
                };
            }

            IReadOnlyList<ImageFileMessage> dataFiles = dataMessage.Files;
            foreach (var file in dataFiles)
            {
                examData.Files.Add(new ExamDataFileInfo
                {
                    Id = file.Id,
                    FileTokenString = file.FileName,
                    ImageQuality = file.ImageQuality
                });
            }

            IReadOnlyList<ImageCommentMessage> dataComments = dataMessage.Comments;
            foreach (var comment in dataComments)
            {
                examData.Comments.Add(new ExamDataComment
                {
                    Id = comment.Id,
                    Content = comment.Description,
                    CreateTime = comment.CreateTime.ToLocalTime(),
                    Score = comment.Score.GetValueOrDefault(),
                    ModifyTime = comment.ModifyTime.ToLocalTime(),
                    CreatorId = comment.User.Id,
                    ExamDataId = examData.Id
                });
            }

            return examData;
        }

        /// <summary>
        /// The first call after start-up or after Dispose blocks on DisplayServerUrl's server
        /// request and throws if it fails. The channel is handed the shared _clientLeaf together
        /// with a TcpCreator for the display address.
        /// </summary>
        public IDisplayChannel CreateDisplayChannel(ExamData examData, ImageQuality imageQuality, string cacheFolder)
        {
            return new DisplayChannel(_clientLeaf, cacheFolder, examData, imageQuality, new TcpCreator(DisplayServerUrl()));
        }

        /// <summary>
        /// Wraps the same synchronous construction in Task.Run so the blocking address lookup runs
        /// on the thread pool; an exception from it surfaces at the await.
        /// </summary>
        public async Task<IDisplayChannel> CreateDisplayChannelAsync(ExamData examData, ImageQuality imageQuality,
            string cacheFolder)
        {
            IDisplayChannel displayChannel = null;
            await Task.Run(() =>
            {
                displayChannel = new DisplayChannel(_clientLeaf, cacheFolder, examData, imageQuality, new TcpCreator(DisplayServerUrl()));
            });

            return displayChannel;
        }

        /// <summary>
        /// Clears the static URL caches for every instance, not just this one, and drops the leaf
        /// and account. After this, most methods fail on the null leaf, while the two
        /// Online-checking data methods return empty results.
        /// </summary>
        public void Dispose()
        {
            _storageServerUrl = string.Empty;
            _displayServerUrl = string.Empty;
            _clientLeaf = null;
            _accountId = string.Empty;
        }

        /// <summary>
        /// Returns true only when the reply converts to a result that compares equal to CCR.OK; any
        /// other reply gives false rather than an exception.
        /// </summary>
        public async Task<bool> CheckRecordFinishedOrNotAsync(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<CheckFinishedRecordRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = examRecordId;
                var result = await _clientLeaf.SendAsync(request, 10000);
                var resultMessage = ResultMessage.Convert(result);
                return CCR.OK == resultMessage;
            }
        }

        /// <summary>
        /// Marks the record finished for the current account, throwing InvalidOperationException
        /// unless the reply compares equal to CCR.OK.
        /// </summary>
        public async Task FinishExamRecordAsync(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<FinishRecordRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = examRecordId;
                var result = await _clientLeaf.SendAsync(request, 10000);
                var resultMessage = ResultMessage.Convert(result);
                if (CCR.OK != resultMessage)
                {
                    throw new InvalidOperationException("FinishExamRecordAsync");
                }
            }
        }

        /// <summary>
        /// Blocking version of FinishExamRecordAsync with the same request fields and the same
        /// exception on a non-OK reply.
        /// </summary>
        public void FinishExamRecord(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<FinishRecordRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = examRecordId;
                var result = _clientLeaf.Send(request, 10000);
                var resultMessage = ResultMessage.Convert(result);
                if (CCR.OK != resultMessage)
                {
                    throw new InvalidOperationException("FinishExamRecord");
                }
            }
        }

        /// <summary>
        /// Sends a DeleteFinishedRecordRequest for the current account and record, throwing
        /// InvalidOperationException unless the reply compares equal to CCR.OK.
        /// </summary>
        public async Task RecoverFinishedExamRecordAsync(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<DeleteFinishedRecordRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = examRecordId;
                var result = await _clientLeaf.SendAsync(request, 10000);
                var resultMessage = ResultMessage.Convert(result);
                if (CCR.OK != resultMessage)
                {
                    throw new InvalidOperationException("RecoverFinishedExamRecord");
                }
            }
        }

        /// <summary>
        /// Creates a comment and builds the local copy from the server's echo, so Id and both times
        /// come from the server. ExamDataId is not set on the returned comment.
        /// </summary>
        public async Task<ExamDataComment> AddExamDataCommentAsync(string examDataId, double score, string comment)
        {
            using (var request = MessagePool.GetMessage<AddRecordDataCommentRequest>())
            {
                request.UserId = _accountId;
                request.TerminalDataId = examDataId;
                request.Score = score;
                request.Description = comment;

                var result = await _clientLeaf.SendAsync(request, 10000);
                var addExamDataCommentSuccess = AddRecordDataCommentSuccess.Convert(result);
                if (addExamDataCommentSuccess == null)
                {
                    throw new InvalidOperationException("AddExamDataComment");
                }

                // A missing score in the echo becomes 0, and the times are converted with
                // ToLocalTime, as in the converters.
                var commentMsg = addExamDataCommentSuccess.TerminalDataComment;
                return new ExamDataComment
                {
                    Id = commentMsg.Id,
                    Score = commentMsg.Score.GetValueOrDefault(),
                    Content = commentMsg.Description,
                    CreateTime = commentMsg.CreateTime.ToLocalTime(),
                    ModifyTime = commentMsg.ModifyTime.ToLocalTime(),
                    CreatorId = commentMsg.User.Id
                };
            }
        }

        /// <summary>
        /// Returns the server's ModifyTime as received; unlike the other times in this class, it is
        /// not passed through ToLocalTime.
        /// </summary>
        public async Task<DateTime> UpdateExamDataCommentAsync(string examDataCommentId, double score, string comment)
        {
            using (var request = MessagePool.GetMessage<UpdateRecordDataCommentRequest>())
            {
                request.TerminalDataCommentId = examDataCommentId;
                request.Score = score;
                request.Description = comment;
                var result = await _clientLeaf.SendAsync(request, 10000);
                var updateExamDataCommentSuccess = UpdateRecordDataCommentSuccess.Convert(result);
                if (updateExamDataCommentSuccess == null)
                {
                    throw new InvalidOperationException("UpdateExamDataComment.");
                }

                return updateExamDataCommentSuccess.ModifyTime;
            }
        }

        public async Task DeleteExamDataCommentAsync(string examDataCommentId)
        {
            using (var request = MessagePool.GetMessage<DeleteRecordDataCommentRequest>())
            {
                request.CommentId = examDataCommentId;
                var msgResult = await _clientLeaf.SendAsync(request, 10000);
                // This throws when no reply comes back or when the reply is a result other than
                // OK.
                if (msgResult == null)
                {
                    throw new InvalidOperationException("DeleteExamDataComment");
                }

                var resultMessage = ResultMessage.Convert(msgResult);
                // A reply that is not a ResultMessage converts to null and is accepted without an
                // exception; only a result other than OK throws.
                if (resultMessage != null && CCR.OK != resultMessage)
                {
                    throw new InvalidOperationException("DeleteExamDataComment");
                }
            }
        }

        /// <summary>
        /// Sends a delete for the record with its finished flag. It reports the outcome as a bool:
        /// true only when the reply compares equal to CCR.OK, and false otherwise without throwing.
        /// </summary>
        public async Task<bool> DeleteTerminalRecordAsync(string examRecordId, bool isFinish)
        {
            // The full name picks the DeleteRecordRequest type from the
            // Terminal.Remedical.TerminialReords namespace.
            using (var request = MessagePool.GetMessage<Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminialReords.DeleteRecordRequest>())
            {
                // The record id goes into the field named TerminalDataId.
                request.TerminalDataId = examRecordId;
                request.IsFinished = isFinish;
                Message msgResult = await _clientLeaf.SendAsync(request, 10000);

                if (CCR.OK == ResultMessage.Convert(msgResult))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Variant of GetExamDatasAsync that also returns the record's carotid 3D entries as a
        /// separate list. It uses the same offline check, nearest fallback, patient-info
        /// carry-forward and numbering from maxIndex.
        /// </summary>
        public async Task<ExamDataIncludeCarotidInfos> GetExamDataIncludeCarotidInfosAsync(string examRecordId, DateTime? nearest = null, int maxIndex = 1)
        {
            var examDatas = new List<ExamData>();
            var carotidInfos = new List<CarotidInfo>();

            if (_clientLeaf != null && _clientLeaf.Online)
            {
                using (var request = MessagePool.GetMessage<GetPatientRecordDatasRequest4>())
                {
                    request.TerminalRecordId = examRecordId;
                    request.CreateTime = nearest ?? DateTime.MinValue;
                    Message msgResult = await _clientLeaf.SendAsync(request, 10000);
                    GetPatientRecordDatasSuccess4 success = GetPatientRecordDatasSuccess4.Convert(msgResult);
                    if (success != null)
                    {
                        ReportPatientInfoMessage lastPatientInfoMessage = null;
                        foreach (var dataMessage in success.Datas)
                        {
                            ReportPatientInfoMessage reportPatientInfoMessage = dataMessage.PatientInfo;
                            if (reportPatientInfoMessage == null)
                            {
                                reportPatientInfoMessage = lastPatientInfoMessage;
                            }
                            else
                            {
                                lastPatientInfoMessage = reportPatientInfoMessage;
                            }

                            var examData = ConvertExamDataMessageToExam(dataMessage, maxIndex++, reportPatientInfoMessage);
                            examData.ExamRecordId = examRecordId;
                            examDatas.Add(examData);
                        }

                        // Carotid entries arrive in their own list, separate from the data items.
                        // Each one is tied to its data item only through TerminalDataId, which is
                        // copied into the token record's Id.
                        foreach (Carotid3DInfo1Message carotidInfoMessage in success.Carotid3DDatas)
                        {
                            var carotid3DTokens = new Carotid3DTokensInfo
                            {
                                Id = carotidInfoMessage.TerminalDataId,
                                SurfaceFileToken = GetFileTokenName(carotidInfoMessage.Carotid3DSurfaceFileToken),
                                MdlFileToken = GetFileTokenName(carotidInfoMessage.Carotid3DMdlFileToken)
                            };

                            var carotidInfo = new CarotidInfo
                            {
                                CarotidScanType = carotidInfoMessage.CarotidScanType,
                                CarotidScanDirection = carotidInfoMessage.CarotidScanDirection,
                                Carotid3DTokens = carotid3DTokens
                            };

                            carotidInfos.Add(carotidInfo);
                        }
                    }
                }
            }

            return new ExamDataIncludeCarotidInfos(examDatas, carotidInfos);
        }

        /// <summary>
        /// Keeps only the part after the slash when the token has exactly one slash: "a/b" gives
        /// "b". "a/b/c" and "ab" are returned unchanged, and a null or empty token is returned as
        /// it was given.
        /// </summary>
        private static string GetFileTokenName(string fileToken)
        {
            string result = fileToken;
            if (string.IsNullOrEmpty(fileToken)) return result;
            
            string[] tokens = fileToken.Split('/');
            if (tokens.Length == 2)
            {
                result = tokens[1];
            }

            return result;
        }

        #endregion
    }
}
