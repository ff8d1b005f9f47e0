/*
 * Client-side wrapper that turns exam-record, exam-data, comment, quality-control and
 * report-packing calls into request messages sent through a ClientLeaf, then maps the replies into
 * client models such as ExamRecord and ExamData. Initialize must run first: it stores the account
 * id and leaf that nearly every method uses, and it fills the per-instance storage-info cache and
 * the display-server cache, which is static and so shared by all instances until Dispose clears
 * it. Most requests are rented from MessagePool inside using blocks, and each reply is checked
 * through its message type's Convert. A null conversion counts as failure, which different methods
 * report as false, null, an empty list or an InvalidOperationException. All four exam-data
 * listings pass each item through ConvertExamDataMessageToExam1 and carry the last seen patient
 * info forward to items that lack it, while several UI flag properties simply raise an event on
 * every set.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Common.Storage.Upload;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDataComments;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords;
using Alsaren.vCloud.Protocol.Messages.Report;
using Alsaren.vCloud.Protocol.Messages.Terminal.Remedical;
using Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminalDatas;
using Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminialReords;
using static Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.CarotidAIImageTokenParser;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Holds one ClientLeaf and account id per Initialize call. Blocking methods use Send and most
    /// async ones use SendAsync, but the QC methods with a Task return type call Send inside, so
    /// they block the caller.
    /// </summary>
    public class Remedical : IRemedical, IFeature, IDisposable
    {
        #region LocalClass
        /// <summary>
        /// Cached result of GetDisplayServerInfo: the URL used to open a TCP display channel, and
        /// the storage type that decides between that channel and a UFile channel.
        /// </summary>
        private class DisplayServerInfo
        {
            public string DisplayServerUrl { get; set; }
            public StorageType StorageType { get; set; }
        }

        /// <summary>
        /// Binds an exam id to the ClientLeaf opened for that exam's legacy file downloads, so
        /// GetFiles can reuse the connection while the same exam stays selected and its leaf stays
        /// online.
        /// </summary>
        private class ExamCleint
        {
            public string ExamId { get; }
            public ClientLeaf ClientLeaf { get; }

            public ExamCleint(string examId, ClientLeaf clientLeaf)
            {
                ExamId = examId;
                ClientLeaf = clientLeaf;
            }
        }
        #endregion

        /// <summary>
        /// Static, so the first successful fetch by any instance is reused by all of them. Dispose
        /// on any instance clears it for everyone, and the next GetDisplayServerInfo call fetches
        /// it again.
        /// </summary>
        private static DisplayServerInfo _displayServerInfo;
        /// <summary>
        /// Set by Initialize and set to null by Dispose; after Dispose, methods that dereference it
        /// throw NullReferenceException until Initialize runs again.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Per-instance lazy cache filled by GetStorageInfo. Initialize resets it to null before
        /// fetching, so each Initialize call asks the server again.
        /// </summary>
        private StorageInfo _storageInfo;
        /// <summary>
        /// Separate lock objects, so a storage-info fetch and a display-server fetch never wait on
        /// each other.
        /// </summary>
        private object _storageInfoLocker = new object();
        private object _displayServerInfoLocker = new object();
        private string _accountId;
        /// <summary>
        /// Exam whose legacy download connection is currently open. GetFiles replaces it when the
        /// exam id changes or the cached leaf has gone offline.
        /// </summary>
        private ExamCleint _currentExamCleint;
        private string _ifShowTextBox;
        private string _ifShowReportTextBox;
        private bool _loadOpinionIntoTextkBox;
        private bool _loadOpinionIntoReportTextkBox;
        private bool _IfDeleteQC;
        private bool _IfDeleteReportQC;
        /// <summary>
        /// The setter raises IfShowTextBoxHandler on every assignment, even when the value is
        /// unchanged. The new value is passed as the event sender with EventArgs.Empty, so handlers
        /// must cast the sender to read it.
        /// </summary>
        public string IfShowTextBox
        {
            get { return _ifShowTextBox; }
            set
            {
                if (_ifShowTextBox != value)
                {
                    _ifShowTextBox = value;
                }
                IfShowTextBoxHandler?.Invoke(value, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same always-raise pattern as IfShowTextBox, using IfShowReportTextBoxHandler; the string
        /// value travels as the sender.
        /// </summary>
        public string IfShowReportTextBox
        {
            get { return _ifShowReportTextBox; }
            set
            {
                if (_ifShowReportTextBox != value)
                {
                    _ifShowReportTextBox = value;
                }
                IfShowReportTextBoxHandler?.Invoke(value, EventArgs.Empty);
            }
        }

        public event EventHandler IfShowTextBoxHandler;
        public event EventHandler IfShowReportTextBoxHandler;
        public event EventHandler LoadOpinionIntoTextboxHandler;
        public event EventHandler LoadOpinionIntoReportTextboxHandler;
        public event EventHandler OnDeleteQC;
        public event EventHandler OnDeleteReportQC;

        /// <summary>
        /// Raises LoadOpinionIntoTextboxHandler on every set with the boxed bool as the sender, so
        /// assigning the same value again still notifies listeners.
        /// </summary>
        public bool LoadOpinionIntoTextbox
        {
            get { return _loadOpinionIntoTextkBox; }
            set
            {
                if (_loadOpinionIntoTextkBox != value)
                {
                    _loadOpinionIntoTextkBox = value;
                }
                LoadOpinionIntoTextboxHandler?.Invoke(value, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Report-side twin of LoadOpinionIntoTextbox; every set raises
        /// LoadOpinionIntoReportTextboxHandler with the boxed bool as the sender.
        /// </summary>
        public bool LoadOpinionIntoReportTextbox
        {
            get { return _loadOpinionIntoReportTextkBox; }
            set
            {
                if (_loadOpinionIntoReportTextkBox != value)
                {
                    _loadOpinionIntoReportTextkBox = value;
                }
                LoadOpinionIntoReportTextboxHandler?.Invoke(value, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Every set raises OnDeleteQC with the boxed bool as the sender, whether or not the stored
        /// value changed.
        /// </summary>
        public bool IfDeleteQC
        {
            get { return _IfDeleteQC; }
            set
            {
                if (_IfDeleteQC != value)
                {
                    _IfDeleteQC = value;
                }
                OnDeleteQC?.Invoke(value, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Every set raises OnDeleteReportQC with the boxed bool as the sender, whether or not the
        /// stored value changed.
        /// </summary>
        public bool IfDeleteReportQC
        {
            get { return _IfDeleteReportQC; }
            set
            {
                if (_IfDeleteReportQC != value)
                {
                    _IfDeleteReportQC = value;
                }
                OnDeleteReportQC?.Invoke(value, EventArgs.Empty);
            }
        }

        #region This property is used to control whether the display name is refreshed when the display in the preview area changes in Consultation Form.
        public event EventHandler IfChangeDescriptionOfTabItemHandler;
        private bool _IfChangeDescriptionOfTabItem;
        /// <summary>
        /// Same always-raise pattern: each assignment raises IfChangeDescriptionOfTabItemHandler
        /// with the boxed bool as the sender.
        /// </summary>
        public bool IfChangeDescriptionOfTabItem
        {
            get { return _IfChangeDescriptionOfTabItem; }
            set
            {
                if (_IfChangeDescriptionOfTabItem != value)
                {
                    _IfChangeDescriptionOfTabItem = value;
                }
                IfChangeDescriptionOfTabItemHandler?.Invoke(value, EventArgs.Empty);
            }
        }
        #endregion
        public string SelectedImgId { get; set; }
        /// <summary>
        /// Order matters here: the leaf and account id are stored before the two fetches because
        /// both fetches send through _clientLeaf. Only the storage cache is reset. If another
        /// instance has already filled the static display-server cache, GetDisplayServerInfo
        /// returns it without sending a request, and StorageType on this instance stays at its
        /// default.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _storageInfo = null;
            _clientLeaf = clientLeaf;
            _accountId = accountId;

            GetStorageInfo();
            GetDisplayServerInfo();
        }

        /// <summary>
        /// Assigned only as a side effect of a display-server fetch that this instance performs
        /// itself.
        /// </summary>
        public StorageType StorageType { get; private set; }

        /// <summary>
        /// Lazy fetch under a lock. The first caller sends GetDisplayServerInfoRequest
        /// synchronously and caches the reply, and concurrent callers wait on the lock and then see
        /// the cached value. A reply that doesn't convert leaves the cache null, so each later call
        /// asks the server again and returns null until one succeeds.
        /// </summary>
        private DisplayServerInfo GetDisplayServerInfo()
        {
            lock (_displayServerInfoLocker)
            {
                if (_displayServerInfo == null)
                {
                    using (var request = MessagePool.GetMessage<GetDisplayServerInfoRequest>())
                    {
                        var result = GetDisplayServerInfoResult.Convert(_clientLeaf.Send(request));
                        if (result != null)
                        {
                            var displayServerUrl = result.DisplayServerUrl;
                            StorageType = result.StorageType;
                            _displayServerInfo = new DisplayServerInfo()
                            {
                                DisplayServerUrl = displayServerUrl,
                                StorageType = StorageType,
                            };
                        }
                    }
                }

                return _displayServerInfo;
            }
        }
        /// <summary>
        /// Blocking page query. It copies the filter into a RecordFilterMessage, converts the start
        /// offset into a page number, sends GetRecords8Request and maps each returned terminal
        /// record to an ExamRecord stamped with the current account as ExpertId.
        /// </summary>
        public IEnumerable<ExamRecord> GetExamRecords(IExamRecordFilter examRecordFilter)
        {
            var examrecords = new List<ExamRecord>();
            var startTime = examRecordFilter.StartTime;
            var endTime = examRecordFilter.EndTime;
            var keyword = examRecordFilter.Keyword;
            var organizationIds = examRecordFilter.OrganizationIds;
            var terminalIds = examRecordFilter.TerminalIds;
            var assignedToMe = examRecordFilter.AssignedToMe;
            var recordState = examRecordFilter.ExamRecordState;
            var index = examRecordFilter.StartIndex;
            var count = examRecordFilter.Count;
            // Page number is StartIndex divided by Count, rounded up. For example, StartIndex 20
            // with Count 10 gives 2, StartIndex 25 with Count 10 gives 3, and StartIndex 0 gives
            // 0. A Count of 0 throws DivideByZeroException.
            var pageIndex = index % count == 0 ? index / count : index / count + 1;
            // Null organization or terminal id collections stay null in the filter; non-null ones
            // are copied into new lists with ToList.
            var filter = new RecordFilterMessage()
            {
                StartDateTime = startTime,
                EndDateTime = endTime,
                OrganizationIds = organizationIds?.ToList(),
                TerminalIds = terminalIds?.ToList(),
                IsFilterByCurrentUser = assignedToMe,
                Keyword = keyword,
                FilterType = recordState
            };

            using (var request = MessagePool.GetMessage<GetRecords8Request>())
            {
                request.UserId = _accountId;
                request.Filter = filter;
                request.PageIndex = pageIndex;
                request.PageSize = count;
                // Send blocks until the reply arrives. A reply that doesn't convert leaves the
                // list empty instead of throwing.
                var result = GetRecords8Success.Convert(_clientLeaf.Send(request));
                if (result != null)
                {
                    foreach (var terminialRecord in result.TerminalRecords)
                    {
                        var id = terminialRecord.Id;
                        // Server times are converted to local time before they reach the model.
                        var createTime = terminialRecord.CreateTime.ToLocalTime();
                        var patientId = terminialRecord.PatientId;
                        var firstName = terminialRecord.PatientFirstName;
                        var lastName = terminialRecord.PatientLastName;
                        var examId = terminialRecord.ExamId;
                        var accessionNumber = terminialRecord.AccessionNumber;
                        var organizationInfo = terminialRecord.OrganizationDesc;
                        var terminalInfo = terminialRecord.TerminalDesc;
                        examrecords.Add(new ExamRecord
                        {
                            PatientId = patientId,
                            PatientFirstName = firstName,
                            PatientLastName = lastName,
                            OrgnizationDescription = organizationInfo,
                            TerminalDescription = terminalInfo,
                            CreateTime = createTime,
                            ExamId = examId,
                            AccessionNumber = accessionNumber,
                            Id = id,
                            ExpertId = _accountId,
                            HasCarotid3D = terminialRecord.HasCarotid3D,
                            ReportUploaded = terminialRecord.ReportUploadStatus,
                            QualifiedState = terminialRecord.QualifiedState,
                            QualityType = terminialRecord.QualityType,
                            AIDiagnosisRecordInfos = AIDiagnosisMessage(terminialRecord.AIDiagnosisStatusList),
                        });
                    }
                }

                return examrecords;
            }

        }

        /// <summary>
        /// Maps each AI diagnosis status (organ, status and error text) to the client model
        /// one-for-one, keeping the order. A null input gives an empty list, never null.
        /// </summary>
        private IList<AIDiagnosisRecordInfo> AIDiagnosisMessage(IReadOnlyList<AIDiagnosisRecordInfoMessage> aIDiagnosisStatusList)
        {
            var res = new List<AIDiagnosisRecordInfo>();
            if (aIDiagnosisStatusList != null)
            {
                foreach (var item in aIDiagnosisStatusList)
                {
                    res.Add(new AIDiagnosisRecordInfo
                    {
                        Organ = item.Organ,
                        Status = item.Status,
                        ErrMessage = item.ErrMessage
                    });
                }
            }
            return res;
        }

        /// <summary>
        /// Creates an exam record on the server from the patient form. It returns true when the
        /// reply converts to AddRecordSuccess and false otherwise, and the new record id in the
        /// reply is not passed back. IsAutomaticForwarding is sent as ToExperts, and examId and
        /// workOrderId default to empty strings.
        /// </summary>
        public async Task<bool> CreateExamRecord(PatientInfo patientInfo, string prelDiagnosis, bool IsAutomaticForwarding = false,string examId="",string workOrderId="")
        {
            GenderType gender = GenderType.Male;
            // IsMale is read with .Value, so a patient with no gender throws
            // InvalidOperationException here before anything is sent. Otherwise true maps to Male
            // and false to Female.
            if (patientInfo.IsMale.Value)
            {
                gender = GenderType.Male;
            }
            else
            {
                gender = GenderType.Female;

            }
            using (var serverRequest = MessagePool.GetMessage<AddRecordRequest3>())
            {
                serverRequest.TerminalRecordId = patientInfo.Id;
                serverRequest.PatientId = patientInfo.PatientId;
                serverRequest.FirstName = patientInfo.FirstName;
                serverRequest.LastName = patientInfo.LastName;
                serverRequest.ExamId = examId;
                serverRequest.WorkOrderId = workOrderId;
                // A missing birthday is sent as default(DateTime), which is DateTime.MinValue.
                serverRequest.Birthday = patientInfo.Birthday ?? default;
                serverRequest.Gender = gender;
                serverRequest.AccountId = _accountId;
                serverRequest.PrelDiagnosis = prelDiagnosis;
                serverRequest.Mobile = patientInfo.Mobile;
                serverRequest.ExamDoctor = patientInfo.ExamDoctor;
                serverRequest.TerminalRecordSource = TerminalRecordSource.SonoSite;
                serverRequest.Age = patientInfo.Age;
                serverRequest.ToExperts = IsAutomaticForwarding;
                var result = AddRecordSuccess.Convert(await _clientLeaf.SendAsync(serverRequest));
                if (result != null)

                {

                    var terminalRecordId = result.TerminalRecordId;
                    return true;

                }

                return false;

            }
        }

        /// <summary>
        /// Fetches the experts directly above the current account and returns them as id and name
        /// pairs sorted by name. When no reply arrives the list is empty.
        /// </summary>
        public async Task<IEnumerable<LocalGroupAddress>> GetAllSuperiorExpert()
        {
            var listLocalGroupAddress = new List<LocalGroupAddress>();
            using (var request = MessagePool.GetMessage<FindDirectExpertsRequest>())
            {
                request.AccountId = _accountId;
                // The raw reply is checked for null before conversion, so a lost reply gives an
                // empty result instead of an exception.
                var message = await _clientLeaf.SendAsync(request);
                if (message != null)
                {
                    foreach (UserAddressWithFullNameMessage userAddressWithFullName in FindDirectExpertsResult.Convert(message).Addresses)
                    {
                        listLocalGroupAddress.Add(new LocalGroupAddress()
                        {
                            Id = userAddressWithFullName.Id,
                            Name = (!string.IsNullOrEmpty(userAddressWithFullName.FullName) ? userAddressWithFullName.FullName : (!string.IsNullOrEmpty(userAddressWithFullName.NickName) ? userAddressWithFullName.NickName : userAddressWithFullName.Name))
                        });
                    }
                }
                // OrderBy uses the default culture-sensitive string comparer and is stable, so
                // entries with equal names keep the order the server sent.
                listLocalGroupAddress = listLocalGroupAddress.OrderBy((LocalGroupAddress x) => x.Name).ToList();
                return listLocalGroupAddress;
            }
        }


        /// <summary>
        /// Returns true only when the reply converts to CCR.OK; any other result gives false.
        /// </summary>
        public async Task<bool> ShareExamRecord(string terminalRecordId, List<string> receiverIds)
        {
            using (var request = MessagePool.GetMessage<ShareExamRecordRequest>())
            {
                request.TerminalRecordId = terminalRecordId;
                request.AccountId = this._accountId;
                request.ReceiverIds = receiverIds;
                var result = ResultMessage.Convert(await this._clientLeaf.SendAsync(request));
                if (result != CCR.OK)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Synchronously attaches one image or video token (info) of the given type to record
        /// consulationId, together with a patient-info snapshot; Application is sent empty. Returns
        /// true when the reply converts to AddRecordDataSuccess.
        /// </summary>
        public bool UploadConsulationImages(string consulationId, PatientInfo patientInfo, VidType vidType, string info)
        {
            using (var request = MessagePool.GetMessage<AddRecordDataRequest1>())
            {
                request.TerminalRecordId = consulationId;
                request.DataType = vidType;
                request.Application = string.Empty;
                request.ImageFileToken = info;
                request.PatientInfo = CreateReportPatientInfoMessage(patientInfo);
                var result = AddRecordDataSuccess.Convert(_clientLeaf.Send(request));
                if (result == null)
                {
                    return false;
                }
                return true;
            }

        }

        /// <summary>
        /// Builds the patient snapshot in a pooled message. PatientName fills FirstName and no last
        /// name is set, and Id is empty. Nullable fields that are absent become their defaults: a
        /// DateTime.MinValue birthday, IsMale false, and Height and Weight 0.
        /// </summary>
        private ReportPatientInfoMessage1 CreateReportPatientInfoMessage(PatientInfo patientInfo)
        {
            var message = MessagePool.GetMessage<ReportPatientInfoMessage1>();
            message.Id = string.Empty;
            message.PatientId = patientInfo.PatientId;
            message.FirstName = patientInfo.PatientName;
            message.Birthday = patientInfo.Birthday ?? default;
            message.IsMale = patientInfo.IsMale ?? default;
            message.Height = patientInfo.Height ?? default;
            message.Weight = patientInfo.Weight ?? default;
            message.Age = patientInfo.Age;
            return message;
        }

        /// <summary>
        /// Async page query. It sends GetClientRecord11Request, created with new instead of taken
        /// from the pool, with a RecordWithLabelsFilterMessage whose CustomLabels is left unset. It
        /// maps more fields than GetExamRecords: sharing, report, patient contact, QC and custom
        /// doctor or organization data. No reply gives an empty list.
        /// </summary>
        public async Task<IEnumerable<ExamRecord>> GetExamRecordsAsync(IExamRecordFilter examRecordFilter)
        {
            var examrecords = new List<ExamRecord>();
            var startTime = examRecordFilter.StartTime;
            var endTime = examRecordFilter.EndTime;
            var keyword = examRecordFilter.Keyword;
            var organizationIds = examRecordFilter.OrganizationIds;
            var terminalIds = examRecordFilter.TerminalIds;
            var assignedToMe = examRecordFilter.AssignedToMe;
            var recordState = examRecordFilter.ExamRecordState;
            var index = examRecordFilter.StartIndex;
            var count = examRecordFilter.Count;
            // Same rounded-up page number as GetExamRecords.
            var pageIndex = index % count == 0 ? index / count : index / count + 1;
            var filter = new RecordWithLabelsFilterMessage()
            {
                StartDateTime = startTime,
                EndDateTime = endTime,
                OrganizationIds = organizationIds?.ToList(),
                TerminalIds = terminalIds?.ToList(),
                IsFilterByCurrentUser = assignedToMe,
                Keyword = keyword,
                FilterType = recordState
            };

            var request = new GetClientRecord11Request
            {
                UserId = _accountId,
                Filter = filter,
                PageIndex = pageIndex,
                PageSize = count
            };
            var result = GetRecords11Success.Convert(await _clientLeaf.SendAsync(request));
            if (result != null)
            {
                foreach (var terminialRecord in result.TerminalRecords)
                {
                    var id = terminialRecord.Id;
                    var createTime = terminialRecord.CreateTime.ToLocalTime();
                    var patientId = terminialRecord.PatientId;
                    var firstName = terminialRecord.PatientFirstName;
                    var lastName = terminialRecord.PatientLastName;
                    var examId = terminialRecord.ExamId;
                    var accessionNumber = terminialRecord.AccessionNumber;
                    var organizationInfo = terminialRecord.OrganizationDesc;
                    var terminalInfo = terminialRecord.TerminalDesc;
                    var sharerIds = terminialRecord.SharerIds;
                    var mobile = terminialRecord.PatientMobile;
                    var preldiagnosis = terminialRecord.PrelDiagnosis;
                    var examdoctor = terminialRecord.ExamDoctor;
                    var birthday = terminialRecord.PatientBirthday;
                    var hasReport = terminialRecord.HasReport;
                    var age = terminialRecord.PatientAge;
                    var male = terminialRecord.PatientGender;

                    var customDoctor = terminialRecord.CustomDoctor;
                    var customOrganzation = terminialRecord.CustomOrganzation;

                    // Ownership tag: Mine when CreatorUserId contains the current account id,
                    // otherwise Shared when the sharer ids contain it. When neither matches, or
                    // CreatorUserId is null, it stays default(ExamDatasource). Mine is checked
                    // first, so a record that the account both created and was shared wins as
                    // Mine.
                    var examDatasource = default(ExamDatasource);
                    if (terminialRecord.CreatorUserId != null)
                    {
                        if (terminialRecord.CreatorUserId.Contains(_accountId))
                        {
                            examDatasource = ExamDatasource.Mine;
                        }
                        else if (sharerIds.Contains(_accountId))
                        {
                            examDatasource = ExamDatasource.Shared;
                        }
                    }

                    // Rounded to one decimal with Math.Round's default to-even midpoint rule. For
                    // example, 87.46 becomes 87.5, and 2.25 becomes 2.2 rather than 2.3.
                    double qualifiedScore = Math.Round(terminialRecord.QualifiedScore, 1);
                    // QC flag. Without a report, it is true only when at least one image or video
                    // has been quality-checked (VidQualifiedCount above 0). With a report, it is
                    // also true when QualifiedState is AllQualifiedWithQC or PartQualifiedWithQC.
                    // For example, a report with count 0 and PartQualifiedWithQC gives true, while
                    // no report with that same state gives false.
                    var qcState = hasReport
                        ? terminialRecord.VidQualifiedCount > 0 ||
                          terminialRecord.QualifiedState == QualifiedState.AllQualifiedWithQC ||
                          terminialRecord.QualifiedState == QualifiedState.PartQualifiedWithQC
                        : terminialRecord.VidQualifiedCount > 0;
                    examrecords.Add(new ExamRecord
                    {
                        PatientId = patientId,
                        PatientFirstName = firstName,
                        PatientLastName = lastName,
                        OrgnizationDescription = organizationInfo,
                        TerminalDescription = terminalInfo,
                        CreateTime = createTime,
                        ExamId = examId,
                        AccessionNumber = accessionNumber,
                        Id = id,
                        ExpertId = _accountId,
                        SharerIds = sharerIds.ToList(),
                        ExamDatasource = examDatasource,
                        //报告需求2.0新字段
                        Mobile = mobile,
                        PrelDiagnosis = preldiagnosis,
                        ExamDoctor = examdoctor,
                        Birthday = birthday,
                        Age = age,
                        Male = male.ToString(),

                        HasReport = hasReport,
                        HasCarotid3D = terminialRecord.HasCarotid3D,
                        ReportUploaded = terminialRecord.ReportUploadStatus,
                        QualifiedState = terminialRecord.QualifiedState,
                        QualityType = terminialRecord.QualityType,
                        AIDiagnosisRecordInfos = AIDiagnosisMessage(terminialRecord.AIDiagnosisStatusList),
                        //C8新加字段
                        VidQualifiedCount = terminialRecord.VidQualifiedCount,
                        QCState = qcState,
                        QualifiedScore = qualifiedScore,
                        CustomDoctor = customDoctor,
                        CustomOrganzation = customOrganzation
                    });
                }
            }

            return examrecords;
        }

        /// <summary>
        /// Blocking single-record lookup. Id comes from the argument, not the reply, and only the
        /// basic fields plus Has3DData are mapped. A reply that doesn't convert throws
        /// InvalidOperationException carrying the method name, unlike GetExamRecordAsync, which
        /// returns null.
        /// </summary>
        public ExamRecord GetExamRecord(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<GetExamRecord1Request>())
            {
                request.ExamRecordId = examRecordId;
                var result = GetExamRecord1Result.Convert(_clientLeaf.Send(request));
                if (result != null)

                {

                    var id = examRecordId;

                    var createTime = result.CreateTime.ToLocalTime();

                    var patientId = result.PatientId;

                    var firstName = result.PatientFirstName;

                    var lastName = result.PatientLastName;

                    var examId = result.ExamId;

                    var accessionNumber = result.AccessionNumber;

                    var organizationInfo = result.OrganizationDesc;

                    var terminalInfo = result.TerminalDesc;

                    return new ExamRecord
                    {
                        PatientId = patientId,
                        PatientFirstName = firstName,
                        PatientLastName = lastName,
                        OrgnizationDescription = organizationInfo,
                        TerminalDescription = terminalInfo,
                        CreateTime = createTime,
                        ExamId = examId,
                        AccessionNumber = accessionNumber,
                        Id = id,
                        ExpertId = _accountId,
                        HasCarotid3D = result.Has3DData
                    };
                }
            }

            throw new InvalidOperationException(nameof(GetExamRecord));
        }

        /// <summary>
        /// Same mapping as GetExamRecord, but it awaits SendAsync and returns null when the reply
        /// doesn't convert.
        /// </summary>
        public async Task<ExamRecord> GetExamRecordAsync(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<GetExamRecord1Request>())
            {
                request.ExamRecordId = examRecordId;
                var result = GetExamRecord1Result.Convert(await _clientLeaf.SendAsync(request));
                if (result != null)
                {
                    var id = examRecordId;
                    var createTime = result.CreateTime.ToLocalTime();
                    var patientId = result.PatientId;
                    var firstName = result.PatientFirstName;
                    var lastName = result.PatientLastName;
                    var examId = result.ExamId;
                    var accessionNumber = result.AccessionNumber;
                    var organizationInfo = result.OrganizationDesc;
                    var terminalInfo = result.TerminalDesc;

                    return new ExamRecord
                    {
                        PatientId = patientId,
                        PatientFirstName = firstName,
                        PatientLastName = lastName,
                        OrgnizationDescription = organizationInfo,
                        TerminalDescription = terminalInfo,
                        CreateTime = createTime,
                        ExamId = examId,
                        AccessionNumber = accessionNumber,
                        Id = id,
                        ExpertId = _accountId,
                        HasCarotid3D = result.Has3DData
                    };
                }
            }
            return null;
        }

        /// <summary>
        /// Blocking listing of a record's data items. Items are numbered from 1 in reply order and
        /// each is tagged with examRecordId. CreateTime is sent as DateTime.MinValue, the same
        /// value GetExamDatasAsync sends when no nearest time is given.
        /// </summary>
        public IEnumerable<ExamData> GetExamDatas(string examRecordId)
        {
            List<ExamData> examDatas = new List<ExamData>();
            using (var requestMessage = MessagePool.GetMessage<GetPatientRecordDatasRequest11>())
            {
                requestMessage.TerminalRecordId = examRecordId;
                requestMessage.CreateTime = DateTime.MinValue;
                var message = _clientLeaf?.Send(requestMessage);
                var resultMessage = GetPatientRecordDatasSuccess9.Convert(message);
                if (resultMessage != null)
                {
                    var index = 1;
                    ReportPatientInfoMessage1 prePis = null;
                    // Patient info carries forward: an item without PatientInfo reuses the last
                    // non-null one seen earlier in the list. For items A(p1), B(null), C(p2),
                    // D(null), B gets p1 and D gets p2. Leading items with none get an empty
                    // PatientInfo from the converter.
                    foreach (var data in resultMessage.Datas)
                    {
                        var pis = data.PatientInfo;
                        if (pis == null)
                        {
                            pis = prePis;
                        }
                        else
                        {
                            prePis = pis;
                        }
                        // The score is rounded in place on the reply message before conversion, so
                        // CurrentQCScore receives the one-decimal value.
                        data.QualityControlScore = Math.Round(data.QualityControlScore, 1);
                        var examData = ConvertExamDataMessageToExam1(data, index++, pis);
                        examData.ExamRecordId = examRecordId;
                        examDatas.Add(examData);
                    }
                }

                return examDatas;
            }
        }
        /// <summary>
        /// Async listing that returns an empty list, without sending anything, when the leaf is
        /// null or offline. When nearest is given it is sent as CreateTime. maxIndex is the number
        /// given to the first item, so passing 6 numbers three items 6, 7 and 8.
        /// </summary>
        public async Task<IEnumerable<ExamData>> GetExamDatasAsync(string examRecordId, DateTime? nearest = null, int maxIndex = 1)
        {
            List<ExamData> examDatas = new List<ExamData>();
            if (_clientLeaf is ClientLeaf leaf && leaf.Online)
            {
                using (var requestMessage = MessagePool.GetMessage<GetPatientRecordDatasRequest11>())
                {
                    requestMessage.TerminalRecordId = examRecordId;
                    requestMessage.CreateTime = nearest.HasValue ? nearest.Value : DateTime.MinValue;
                    var resultMessage = GetPatientRecordDatasSuccess9.Convert(await leaf.SendAsync(requestMessage));
                    if (resultMessage != null)
                    {
                        ReportPatientInfoMessage1 prePis = null;
                        foreach (var data in resultMessage.Datas)
                        {
                            var pis = data.PatientInfo;
                            if (pis == null)
                            {
                                pis = prePis;
                            }
                            else
                            {
                                prePis = pis;
                            }
                            data.QualityControlScore = Math.Round(data.QualityControlScore, 1);
                            var examData = ConvertExamDataMessageToExam1(data, maxIndex++, pis);
                            examData.ExamRecordId = examRecordId;
                            examDatas.Add(examData);
                        }
                    }
                }
            }

            return examDatas;
        }

        /// <summary>
        /// Downloads the files behind the tokens through DownloadHelper, and returns an empty list
        /// at once if the source is already cancelled. The storage type is read from the first
        /// token only, so all tokens are treated as sharing it. An empty token list makes First
        /// throw InvalidOperationException.
        /// </summary>
        public IEnumerable<byte[]> GetFiles(string examId, IList<string> tokens, CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
            {
                return new List<byte[]>();
            }
            //convert token to object
            var token = new FileTokenInfo(tokens.First());
            if (token.StorageType == StorageType.Legacy)
            {
                // For legacy storage, one connection per exam is kept. It is rebuilt when none
                // exists yet, when examId differs from the cached one, or when the cached leaf
                // exists but is offline; otherwise the open leaf is reused across calls for the
                // same exam.
                if (_currentExamCleint == null || _currentExamCleint.ExamId != examId || (_currentExamCleint != null && _currentExamCleint.ClientLeaf != null && !_currentExamCleint.ClientLeaf.Online))
                {
                    // The previous exam's leaf is closed before it is replaced.
                    _currentExamCleint?.ClientLeaf?.Close();
                    // token.Url is read as host:port: the text before the first colon is the host
                    // and the second part is parsed as an int port. A URL without a colon makes
                    // urlInfo[1] throw IndexOutOfRangeException, and a non-numeric port throws
                    // FormatException.
                    var urlInfo = token.Url.Split(':');
                    var ip = urlInfo[0];
                    var port = Convert.ToInt32(urlInfo[1]);
                    var clientLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Passive, new TcpCreator(ip, port));
                    _currentExamCleint = new ExamCleint(examId, clientLeaf);
                }
            }

            // For other storage types the cached exam client is left as it is, so whatever leaf it
            // holds, or null, is passed to DownloadHelper.
            return DownloadHelper.GetFiles(tokens, cancelTokenSource, _currentExamCleint?.ClientLeaf);
        }

        /// <summary>
        /// Builds an ExamData from the wire message. Without patient info, PatientInfo is an empty
        /// PatientInfo; otherwise its UR, GYN and OB sub-objects are dereferenced directly. Dates
        /// are converted to local time, and a null date stays null.
        /// </summary>
        private ExamData ConvertExamDataMessageToExam1(ImageData7Message dataMessage, int index, ReportPatientInfoMessage1 reportPatientInfo)
        {
            var patientInfo = reportPatientInfo;
            // AnimalDetail is read through ?., so a missing animal block still yields a
            // PatientAnimalDetailInfo whose Breed, Species and Owner are null.
            var pisExamData = patientInfo == null ? new PatientInfo() : new PatientInfo
            {
                Id = patientInfo.Id,
                PatientId = patientInfo.PatientId,
                FirstName = patientInfo.FirstName,
                LastName = patientInfo.LastName,
                Birthday = ((DateTime?)patientInfo.Birthday)?.ToLocalTime(),
                IsMale = patientInfo.IsMale,
                Height = patientInfo.Height,
                Weight = patientInfo.Weight,
                Age = patientInfo.Age,
                PatientAnimalDetailInfo = new PatientAnimalDetailInfo() { Breed = patientInfo.AnimalDetail?.Breed, Species = patientInfo.AnimalDetail?.Species, Owner = patientInfo.AnimalDetail?.Owner },
                PatientUrInfo = new PatientURInfo
                {
                    PPSACoefficient = patientInfo.PatientUrInfo.PPSACoefficient,
                    PSA = patientInfo.PatientUrInfo.PSA,
                },
                PatientGynInfo = new PatientGYNInfo
                {
                    AB = patientInfo.PatientGynInfo.AB,
                    Ectopic = patientInfo.PatientGynInfo.Ectopic,
                    Gravida = patientInfo.PatientGynInfo.Gravida,
                    LMP = patientInfo.PatientGynInfo.LMP?.ToLocalTime(),
                    Para = patientInfo.PatientGynInfo.Para,
                },
                PatientObInfo = new PatientOBInfo
                {
                    AB = patientInfo.PatientObInfo.AB,
                    Ectopic = patientInfo.PatientObInfo.Ectopic,
                    Gravida = patientInfo.PatientObInfo.Gravida,
                    LMP = patientInfo.PatientObInfo.LMP?.ToLocalTime(),
                    Para = patientInfo.PatientObInfo.Para,
                    BBT = patientInfo.PatientObInfo.BBT?.ToLocalTime(),
                    EstimateDueDate = patientInfo.PatientObInfo.EstimateDueDate?.ToLocalTime(),
                    FetusNumber = patientInfo.PatientObInfo.FetusNumber,
                    GestationalAge = patientInfo.PatientObInfo.GestationalAge,
                    GestationalAgeOrigin = patientInfo.PatientObInfo.GestationalAgeOrigin,
                }
            };
            // Index comes from the caller's running counter, and IfShowQCLogo is true exactly when
            // QualityControlCount is above zero. CreateTime is copied without local-time
            // conversion, unlike the comment times below. Only the literal "From agent" is passed
            // through Translate(); every other application name is kept as sent.
            ExamData examData = new ExamData
            {
                Id = dataMessage.Id,
                Index = index,
                DataType = dataMessage.DataType,
                Application = dataMessage.Application == "From agent" ? dataMessage.Application.Translate() : dataMessage.Application,//AI设备兼容转换为中文,
                PreviewFileTokenString = dataMessage.PreviewFileToken,
                PatientInfo = pisExamData,
                CreateTime = dataMessage.CreateTime,
                QualityControlCount = dataMessage.QualityControlCount,
                IfShowQCLogo = dataMessage.QualityControlCount > 0 ? true : false,
                CurrentQCScore = dataMessage.QualityControlScore
            };
            // The location message is tried as a breast, liver and position type, in that order,
            // and each match overwrites ImageLocation, so if a message matched more than one type
            // the position form would win. With no location message, ImageLocation is left unset.
            if (dataMessage.ImageLocaltionMessage != null)
            {
                var breastLocation = dataMessage.ImageLocaltionMessage as BreastImageLocationMessage;
                if (breastLocation != null)
                {
                    var breastImageLocalionInfo = new BreastImageLocationInfo(breastLocation.Position, breastLocation.Quadrant);
                    examData.ImageLocation = breastImageLocalionInfo;
                }
                var liverImageLocation = dataMessage.ImageLocaltionMessage as LiverImageLocationMessage;
                if (liverImageLocation != null)
                {
                    var liverImageLalionInfo = new LiverImageLocationInfo(liverImageLocation.Position);
                    examData.ImageLocation = liverImageLalionInfo;
                }
                var positionLocation = dataMessage.ImageLocaltionMessage as PositionImageLocationMessage;
                if (positionLocation != null)
                {
                    var ImageLalionInfo = new PositionImageLocationInfo(positionLocation.Group, positionLocation.Position);
                    examData.ImageLocation = ImageLalionInfo;
                }
            }
            // 3D carotid data keeps its surface and model tokens unchanged (GetFileTokenName
            // returns its input). Its AI image tokens are split by Deparse from
            // CarotidAIImageTokenParser, and its measurement result is parsed from JSON.
            if (dataMessage.Carotid3DInfo != null)
            {
                Carotid3DTokensInfo carotid3DTokensInfo = new Carotid3DTokensInfo()
                {
                    Id = dataMessage.Id,
                    SurfaceFileToken = GetFileTokenName(dataMessage.Carotid3DInfo.Carotid3DSurfaceFileToken),
                    MdlFileToken = GetFileTokenName(dataMessage.Carotid3DInfo.Carotid3DMdlFileToken)
                };
                examData.CarotidInfo = new CarotidInfo
                {
                    CarotidScanType = dataMessage.Carotid3DInfo.CarotidScanType,
                    CarotidScanDirection = dataMessage.Carotid3DInfo.CarotidScanDirection,
                    CarotidAIImages = Deparse(dataMessage.Carotid3DInfo.CarotidAIMeasureImageToken),
                    CarotidAIMeasureResult = ConvertStringToCarotidAIMeasureResult(dataMessage.Carotid3DInfo.CarotidAIMeasureResult),
                    Carotid3DTokens = carotid3DTokensInfo
                };
            }
            // Files keep reply order, and each FileName is stored as FileTokenString alongside its
            // id and image quality.
            foreach (var file in dataMessage.Files)
            {
                examData.Files.Add(new ExamDataFileInfo
                {
                    Id = file.Id,
                    FileTokenString = file.FileName,
                    ImageQuality = file.ImageQuality
                });
            }

            // Comment times are converted to local time and a null score becomes 0 through
            // GetValueOrDefault. comment.User is dereferenced for CreatorId, and ExamDataId links
            // each comment back to this item.
            foreach (var comment in dataMessage.Comments)
            {
                examData.Comments.Add(new ExamDataComment
                {
                    Id = comment.Id,
                    Content = comment.Description,
                    CreateTime = comment.CreateTime.ToLocalTime(),
                    Score = comment.Score.GetValueOrDefault(),
                    ModifyTime = comment.ModifyTime.ToLocalTime(),
                    CreatorId = comment.User.Id,
                    ExamDataId = examData.Id,
                });
            }

            return examData;
        }

        /// <summary>
        /// Picks the viewer channel from the cached display-server info. UFile storage gets a
        /// UFileDisplayChannel over the cache folder; any other storage type gets the TCP display
        /// channel, which connects to DisplayServerUrl and also holds the main leaf. Returns null
        /// when the display-server info can't be fetched.
        /// </summary>
        public IDisplayChannel CreateDisplayChannel(ExamData examData, string cacheFolder)
        {
            IDisplayChannel displayChannel = null;
            var displayServerInfo = GetDisplayServerInfo();
            if (displayServerInfo != null)
            {
                if (displayServerInfo.StorageType == StorageType.UFile)
                {
                    displayChannel = new UFileDisplayChannel(cacheFolder, examData);
                }
                else
                {
                    var url = displayServerInfo.DisplayServerUrl;
                    displayChannel = new AlsarenDisplayChannel(_clientLeaf, cacheFolder, examData, new TcpCreator(url));
                }


            }
            return displayChannel;
        }

        /// <summary>
        /// Makes the same choice as CreateDisplayChannel, but runs it on a thread-pool task because
        /// GetDisplayServerInfo may block on the lock and on a synchronous Send. The lambda assigns
        /// the captured local, which is read after the await completes.
        /// </summary>
        public async Task<IDisplayChannel> CreateDisplayChannelAsync(ExamData examData, string cacheFolder)
        {
            IDisplayChannel displayChannel = null;
            await Task.Run(() =>
           {
               var displayServerInfo = GetDisplayServerInfo();
               if (displayServerInfo != null)
               {
                   if (displayServerInfo.StorageType == StorageType.UFile)
                   {
                       displayChannel = new UFileDisplayChannel(cacheFolder, examData);
                   }
                   else
                   {
                       var url = displayServerInfo.DisplayServerUrl;
                       displayChannel = new AlsarenDisplayChannel(_clientLeaf, cacheFolder, examData, new TcpCreator(url));
                   }


               }
           });
            return displayChannel;
        }

        /// <summary>
        /// Clears the static display-server cache under its lock, which affects every instance,
        /// then drops the leaf and blanks the account id. The leaf is dropped, not closed, and
        /// _currentExamCleint and _storageInfo keep their values.
        /// </summary>
        public void Dispose()
        {
            lock (_displayServerInfoLocker)
            {
                _displayServerInfo = null;
            }
            _clientLeaf = null;
            _accountId = string.Empty;
        }



        /// <summary>
        /// Returns false both when the record is unfinished and when the reply doesn't convert, so
        /// a failed call looks the same as an unfinished record.
        /// </summary>
        public async Task<bool> CheckRecordFinishedOrNotAsync(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<CheckFinishedRecordRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = examRecordId;
                var result = CheckFinishRecordResult.Convert(await _clientLeaf.SendAsync(request));
                return result != null && result.IsFinishRecord;
            }
        }

        /// <summary>
        /// Marks the record finished for the current account. Any converted result other than
        /// CCR.OK throws InvalidOperationException named after the method.
        /// </summary>
        public async Task FinishExamRecordAsync(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<FinishRecordRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = examRecordId;
                var result = ResultMessage.Convert(await _clientLeaf.SendAsync(request));
                if (CCR.OK != result)
                {
                    throw new InvalidOperationException(nameof(FinishExamRecordAsync));
                }
            }
        }
        /// <summary>
        /// Blocking twin of FinishExamRecordAsync with the same failure rule.
        /// </summary>
        public void FinishExamRecord(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<FinishRecordRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = examRecordId;
                var result = ResultMessage.Convert(_clientLeaf.Send(request));
                if (CCR.OK != result)
                {
                    throw new InvalidOperationException(nameof(FinishExamRecord));
                }
            }
        }

        /// <summary>
        /// Reverses a finish by sending DeleteFinishedRecordRequest for the current account; a
        /// non-OK result throws InvalidOperationException.
        /// </summary>
        public async Task RecoverFinishedExamRecordAsync(string examRecordId)
        {
            using (var request = MessagePool.GetMessage<DeleteFinishedRecordRequest>())
            {
                request.UserId = _accountId;
                request.TerminalRecordId = examRecordId;
                var result = ResultMessage.Convert(await _clientLeaf.SendAsync(request));
                if (CCR.OK != result)
                {
                    throw new InvalidOperationException("RecoverFinishedExamRecord");
                }
            }
        }

        /// <summary>
        /// Adds a scored comment by the current account and returns it with the server-assigned id
        /// and with times converted to local time; a null score becomes 0. A reply that doesn't
        /// convert throws InvalidOperationException. ExamDataId is left unset on the returned
        /// comment, unlike comments built by ConvertExamDataMessageToExam1.
        /// </summary>
        public async Task<ExamDataComment> AddExamDataCommentAsync(string examDataId, double score, string comment)
        {
            using (var request = MessagePool.GetMessage<AddRecordDataCommentRequest>())
            {
                request.UserId = _accountId;
                request.TerminalDataId = examDataId;
                request.Score = score;
                request.Description = comment;
                var result = AddRecordDataCommentSuccess.Convert(await _clientLeaf.SendAsync(request));
                if (result == null)
                {
                    throw new InvalidOperationException("AddExamDataComment");
                }
                var message = result.TerminalDataComment;
                return new ExamDataComment
                {
                    Id = message.Id,
                    Score = message.Score.GetValueOrDefault(),
                    Content = message.Description,
                    CreateTime = message.CreateTime.ToLocalTime(),
                    ModifyTime = message.ModifyTime.ToLocalTime(),
                    CreatorId = message.User.Id
                };
            }
        }

        /// <summary>
        /// Returns the server's new ModifyTime exactly as received, without the ToLocalTime
        /// conversion that AddExamDataCommentAsync applies.
        /// </summary>
        public async Task<DateTime> UpdateExamDataCommentAsync(string examDataCommentId, double score, string comment)
        {
            using (var request = MessagePool.GetMessage<UpdateRecordDataCommentRequest>())
            {
                request.TerminalDataCommentId = examDataCommentId;
                request.Score = score;
                request.Description = comment;
                var result = UpdateRecordDataCommentSuccess.Convert(await _clientLeaf.SendAsync(request));
                if (result == null)
                {
                    throw new InvalidOperationException("UpdateExamDataComment.");
                }
                return result.ModifyTime;
            }
        }

        /// <summary>
        /// Throws when no reply comes back or when the reply is a result other than OK.
        /// </summary>
        public async Task DeleteExamDataCommentAsync(string examDataCommentId)
        {
            using (var request = MessagePool.GetMessage<DeleteRecordDataCommentRequest>())
            {
                request.CommentId = examDataCommentId;
                var result = await _clientLeaf.SendAsync(request);
                if (result == null)
                {
                    throw new InvalidOperationException("DeleteExamDataComment");
                }
                // A reply that ResultMessage.Convert maps to null passes without an exception;
                // only a converted non-OK result throws.
                var resultMessage = ResultMessage.Convert(result);
                if (resultMessage != null && CCR.OK != resultMessage)
                {
                    throw new InvalidOperationException("DeleteExamDataComment");
                }
            }
        }

        /// <summary>
        /// Deletes a whole record: the record id goes in the TerminalDataId field together with the
        /// isFinish flag. Returns true only on CCR.OK.
        /// </summary>
        public async Task<bool> DeleteTerminalRecordAsync(string examRecordId, bool isFinish)
        {
            using (var request = MessagePool.GetMessage<DeleteRecordRequest>())
            {
                request.TerminalDataId = examRecordId;
                request.IsFinished = isFinish;
                var message = await _clientLeaf.SendAsync(request);
                if (CCR.OK == ResultMessage.Convert(message))
                    return true;
                else
                    return false;
            }
        }
        #region Carotid
        /// <summary>
        /// One request returns both the record's data items and its 3D carotid datasets, and both
        /// lists are built from that reply. Both lists stay empty when the leaf is null or offline
        /// or the reply doesn't convert. onlyQualitied is forwarded as OnlyQualitied, and nearest
        /// and maxIndex work as in GetExamDatasAsync.
        /// </summary>
        public async Task<ExamDataIncludeCarotidInfos> GetExamDataIncludeCarotidInfosAsync(string examRecordId,
            bool onlyQualitied, DateTime? nearest = null, int maxIndex = 1)
        {
            List<ExamData> examDatas = new List<ExamData>();
            List<CarotidInfo> carotidInfos = new List<CarotidInfo>();
            if (_clientLeaf is ClientLeaf leaf && leaf.Online)
            {
                using (var request = MessagePool.GetMessage<GetPatientRecordDatasRequest11>())
                {
                    request.TerminalRecordId = examRecordId;
                    request.CreateTime = nearest ?? DateTime.MinValue;
                    request.OnlyQualitied = onlyQualitied;
                    var result = GetPatientRecordDatasSuccess9.Convert(await leaf.SendAsync(request));
                    if (result != null)
                    {
                        ReportPatientInfoMessage1 prePis = null;
                        foreach (var data in result.Datas)
                        {
                            // Same carry-forward of patient info as GetExamDatas, written with ??:
                            // when the item has no info, assigning pis back to prePis leaves
                            // prePis unchanged.
                            var pis = data.PatientInfo ?? prePis;
                            prePis = pis;
                            data.QualityControlScore = Math.Round(data.QualityControlScore, 1);
                            var examData = ConvertExamDataMessageToExam1(data, maxIndex++, pis);
                            examData.ExamRecordId = examRecordId;
                            examDatas.Add(examData);
                        }

                        // Each 3D dataset becomes a CarotidInfo whose token Id is the owning data
                        // item's id, built the same way as the Carotid3DInfo mapping in
                        // ConvertExamDataMessageToExam1.
                        foreach (var carotid3DDatum in result.Carotid3DDatas)
                        {
                            Carotid3DTokensInfo carotid3DTokensInfo = new Carotid3DTokensInfo()
                            {
                                Id = carotid3DDatum.TerminalDataId,
                                SurfaceFileToken = GetFileTokenName(carotid3DDatum.Carotid3DSurfaceFileToken),
                                MdlFileToken = GetFileTokenName(carotid3DDatum.Carotid3DMdlFileToken),
                            };
                            var carotidInfo = new CarotidInfo()
                            {
                                CarotidScanType = carotid3DDatum.CarotidScanType,
                                CarotidScanDirection = carotid3DDatum.CarotidScanDirection,
                                Carotid3DTokens = carotid3DTokensInfo,
                                CarotidAIImages = Deparse(carotid3DDatum.CarotidAIMeasureImageToken),
                                CarotidAIMeasureResult =
                                    ConvertStringToCarotidAIMeasureResult(carotid3DDatum.CarotidAIMeasureResult)
                            };
                            carotidInfos.Add(carotidInfo);
                        }
                    }
                }
            }

            return new ExamDataIncludeCarotidInfos(examDatas, carotidInfos);
        }

        /// <summary>
        /// Blocking version of the carotid listing. It doesn't set OnlyQualitied, so the request
        /// carries that field's default. It checks that leaf is online but sends through
        /// _clientLeaf, which is the same object.
        /// </summary>
        public ExamDataIncludeCarotidInfos GetExamDataIncludeCarotidInfos(string examRecordId, DateTime? nearest = null,
                                                                          int maxIndex = 1)
        {
            List<ExamData> examDatas = new List<ExamData>();
            List<CarotidInfo> carotidInfos = new List<CarotidInfo>();
            if (_clientLeaf is ClientLeaf leaf && leaf.Online)
            {
                using (var request = MessagePool.GetMessage<GetPatientRecordDatasRequest11>())
                {
                    request.TerminalRecordId = examRecordId;
                    request.CreateTime = nearest ?? DateTime.MinValue;
                    var result = GetPatientRecordDatasSuccess9.Convert(_clientLeaf.Send(request));
                    if (result != null)
                    {
                        ReportPatientInfoMessage1 prePis = null;
                        foreach (var data in result.Datas)
                        {
                            var pis = data.PatientInfo ?? prePis;
                            prePis = pis;
                            data.QualityControlScore = Math.Round(data.QualityControlScore, 1);
                            var examData = ConvertExamDataMessageToExam1(data, maxIndex++, pis);
                            examData.ExamRecordId = examRecordId;
                            examDatas.Add(examData);
                        }

                        foreach (var carotid3DDatum in result.Carotid3DDatas)
                        {
                            Carotid3DTokensInfo carotid3DTokensInfo = new Carotid3DTokensInfo()
                            {
                                Id = carotid3DDatum.TerminalDataId,
                                SurfaceFileToken = GetFileTokenName(carotid3DDatum.Carotid3DSurfaceFileToken),
                                MdlFileToken = GetFileTokenName(carotid3DDatum.Carotid3DMdlFileToken),
                            };
                            var carotidInfo = new CarotidInfo()
                            {
                                CarotidScanType = carotid3DDatum.CarotidScanType,
                                CarotidScanDirection = carotid3DDatum.CarotidScanDirection,
                                Carotid3DTokens = carotid3DTokensInfo,
                                CarotidAIImages = Deparse(carotid3DDatum.CarotidAIMeasureImageToken),
                                CarotidAIMeasureResult =
                                    ConvertStringToCarotidAIMeasureResult(carotid3DDatum.CarotidAIMeasureResult)
                            };
                            carotidInfos.Add(carotidInfo);
                        }
                    }
                }
            }

            return new ExamDataIncludeCarotidInfos(examDatas, carotidInfos);
        }
        #endregion

        /// <summary>
        /// Identity mapping: the token is returned unchanged.
        /// </summary>
        private static string GetFileTokenName(string fileToken)
        {
            return fileToken;
        }
        /// <summary>
        /// Parses the reply's JSON into a CarotidAIMeasureResult with Newtonsoft defaults.
        /// Malformed JSON throws a JsonException out of whichever listing is converting the item.
        /// </summary>
        private static CarotidAIMeasureResult ConvertStringToCarotidAIMeasureResult(string aiMeasureResult)
        {
            return JsonConvert.DeserializeObject<CarotidAIMeasureResult>(aiMeasureResult);
        }
        /// <summary>
        /// Per-instance lazy fetch of the storage server URL, storage type and config string,
        /// locked so that concurrent callers run the request one at a time. A reply that doesn't
        /// convert leaves the cache null, so the next call retries. Within this class only
        /// Initialize calls it, and it discards the return value.
        /// </summary>
        private StorageInfo GetStorageInfo()
        {
            lock (_storageInfoLocker)
            {
                if (_storageInfo == null)
                {
                    using (var request = MessagePool.GetMessage<GetRemedicalStorageInfoRequest>())
                    {
                        var result = GetServiceStorageInfoResult.Convert(_clientLeaf.Send(request));
                        if (result != null)
                        {
                            var storageServerUrl = result.StorageServerUrl;
                            StorageType storageType = result.StorageType;
                            string configStr = result.Config;
                            _storageInfo = new StorageInfo()
                            {
                                Url = storageServerUrl,
                                StorageType = storageType,
                                Config = configStr
                            };
                        }
                    }
                }

                return _storageInfo;
            }
        }

        #region QualityControl  质控项新增

        /// <summary>
        /// Fetches the QC entries of one data item and rounds each Score to one decimal in place
        /// before handing the list on. Any exception returns null, including the
        /// NullReferenceException raised when the reply doesn't convert.
        /// </summary>
        public GetQCDataByIdResult GetQualityControlDatasById(string id)
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetQualityControlByDataIdRequest2>())
                {
                    request.TerminalDataId = id;
                    var result = GetQualityControlByDataIdResult2.Convert(_clientLeaf.Send(request));
                    GetQCDataByIdResult QCDataByIdResult = new GetQCDataByIdResult();
                    QCDataByIdResult.ErrMessage = result.ErrMessage;
                    QCDataByIdResult.IsSuccess = result.IsSuccess;
                    foreach (var item in result.QualityControlDatas)
                    {
                        item.Score = Math.Round(item.Score, 1);
                    }
                    QCDataByIdResult.QualityControlDatas = result.QualityControlDatas;
                    return QCDataByIdResult;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Report counterpart of GetQualityControlDatasById, without the score rounding. It
        /// contains no await, so the Send blocks the calling thread and the returned task is
        /// already complete. Any error gives a null result.
        /// </summary>
        public async Task<ReportGetQCDataByIdResult> ReportGetQualityControlDatasById(string id)
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetReportQualityControlByDataIdRequest>())
                {
                    request.ReportId = id;
                    var result = GetReportQualityControlByDataIdResult.Convert(_clientLeaf.Send(request));
                    ReportGetQCDataByIdResult QCDataByIdResult = new ReportGetQCDataByIdResult();
                    QCDataByIdResult.ErrMessage = result.ErrMessage;
                    QCDataByIdResult.IsSuccess = result.IsSuccess;
                    QCDataByIdResult.QualityControlDatas = result.QualityControlDatas;
                    return QCDataByIdResult;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a QC review of a data item by ControlPersonId, with an opinion and score items, and
        /// returns the reply's IsSuccess. Any exception, including one from a reply that doesn't
        /// convert, gives false. Like the other QC methods below, the body runs synchronously
        /// despite the Task return type.
        /// </summary>
        public async Task<bool> AddQC(string TerminalDataId, string ControlPersonId, string Opinion, List<QualityControlScoreItemClientMessage> ScoreItems)
        {
            try
            {
                using (var request = MessagePool.GetMessage<AddQualityControlRequest2>())
                {
                    request.TerminalDataId = TerminalDataId;
                    request.ControlPersonId = ControlPersonId;
                    request.Opinion = Opinion;
                    request.ScoreItems = ScoreItems;
                    var result = _clientLeaf.Send(request);
                    return AddQualityControlResult.Convert(result).IsSuccess;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Report-level version of AddQC, keyed by ReportId, with the same success and failure
        /// rule.
        /// </summary>
        public async Task<bool> ReportAddQC(string ReportId, string ControlPersonId, string Opinion, List<ReportQualityControlScoreItemClientMessage> ScoreItems)
        {
            try
            {
                using (var request = MessagePool.GetMessage<AddReportQualityControlRequest>())
                {
                    request.ReportId = ReportId;
                    request.ControlPersonId = ControlPersonId;
                    request.Opinion = Opinion;
                    request.ScoreItems = ScoreItems;
                    var result = _clientLeaf.Send(request);
                    return AddReportQualityControlResult.Convert(result).IsSuccess;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces a data item's QC review; returns the reply's IsSuccess, or false on any
        /// exception.
        /// </summary>
        public async Task<bool> EditQC(string TerminalDataId, string ControlPersonId, string Opinion, List<QualityControlScoreItemClientMessage> ScoreItems)
        {
            try
            {
                using (var request = MessagePool.GetMessage<UpdateQualityControlRequest2>())
                {
                    request.TerminalDataId = TerminalDataId;
                    request.ControlPersonId = ControlPersonId;
                    request.Opinion = Opinion;
                    request.ScoreItems = ScoreItems;
                    var result = _clientLeaf.Send(request);
                    return UpdateQualityControlResult.Convert(result).IsSuccess;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Report-level version of EditQC, keyed by ReportId; returns IsSuccess, or false on any
        /// exception.
        /// </summary>
        public async Task<bool> ReportEditQC(string ReportId, string ControlPersonId, string Opinion, List<ReportQualityControlScoreItemClientMessage> ScoreItems)
        {
            try
            {
                using (var request = MessagePool.GetMessage<UpdateReportQualityControlRequest>())
                {
                    request.ReportId = ReportId;
                    request.ControlPersonId = ControlPersonId;
                    request.Opinion = Opinion;
                    request.ScoreItems = ScoreItems;
                    var result = _clientLeaf.Send(request);
                    return UpdateReportQualityControlResult.Convert(result).IsSuccess;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes ControlPersonId's QC review from a data item; returns IsSuccess, or false on any
        /// exception.
        /// </summary>
        public async Task<bool> DeleteQC(string TerminalDataId, string ControlPersonId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<DeleteQualityControlRequest>())
                {
                    request.TerminalDataId = TerminalDataId;
                    request.ControlPersonId = ControlPersonId;
                    var result = _clientLeaf.Send(request);
                    return DeleteQualityControlResult.Convert(result).IsSuccess;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes ControlPersonId's QC review from a report; returns IsSuccess, or false on any
        /// exception.
        /// </summary>
        public async Task<bool> DeleteReportQC(string ReportId, string ControlPersonId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<DeleteReportQualityControlRequest>())
                {
                    request.ReportId = ReportId;
                    request.ControlPersonId = ControlPersonId;
                    var result = _clientLeaf.Send(request);
                    return DeleteReportQualityControlResult.Convert(result).IsSuccess;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes QC from a report by report id alone, without a reviewer id; returns IsSuccess,
        /// or false on any exception.
        /// </summary>
        public async Task<bool> DeleteReportQCByReportId(string ReportId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<DeleteReportQualityControlByIdRequest>())
                {
                    request.ReportId = ReportId;
                    var result = _clientLeaf.Send(request);
                    return DeleteReportQualityControlByIdResult.Convert(result).IsSuccess;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the current account's feature list has an entry named exactly
        /// QualityControl, matched with ordinal, case-sensitive string equality. A null feature
        /// list gives false, and a missing account detail is logged as an error and also gives
        /// false.
        /// </summary>
        public bool IfCurrenntAccountHasQualityControlJurisdiction()
        {
            if (AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail != null)
            {
                var isFeature = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Features?.FirstOrDefault(x => x.Name == "QualityControl");
                if (isFeature != null)
                {
                    return true;
                }
            }
            else
            {
                Logger.WriteLineError($"AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail is null! In Remedical.cs's IfCurrenntAccountHasQualityControlJurisdiction() !");
            }
            return false;
        }


        #endregion

        #region C8新增接口
        /// <summary>
        /// 根据创建时间，检索类型，机构 带标签条件获取病例信息
        /// </summary>
        /// <param name="examRecordFilter"></param>
        /// <returns></returns>
        public IEnumerable<ExamRecord> GetExamWithLabelsRecords(IExamRecordWithLabelsFilter examRecordFilter)
        {
            // Blocking labeled query: like GetExamRecords, but CustomLabels is added to the filter
            // and GetRecords9Request is sent. The reply is read with GetRecords8Success, so the
            // same subset of fields as in GetExamRecords is mapped.
            var examrecords = new List<ExamRecord>();
            var startTime = examRecordFilter.StartTime;
            var endTime = examRecordFilter.EndTime;
            var keyword = examRecordFilter.Keyword;
            var organizationIds = examRecordFilter.OrganizationIds;
            var terminalIds = examRecordFilter.TerminalIds;
            var assignedToMe = examRecordFilter.AssignedToMe;
            var recordState = examRecordFilter.ExamRecordState;
            var index = examRecordFilter.StartIndex;
            var count = examRecordFilter.Count;
            //C8新增筛选条件标签
            var customLabels = examRecordFilter.CustomLabels;

            // Same rounded-up page number as the other queries. For example, StartIndex 30 with
            // Count 15 gives 2, while StartIndex 31 gives 3.
            var pageIndex = index % count == 0 ? index / count : index / count + 1;
            var filter = new RecordWithLabelsFilterMessage()
            {
                StartDateTime = startTime,
                EndDateTime = endTime,
                OrganizationIds = organizationIds?.ToList(),
                TerminalIds = terminalIds?.ToList(),
                IsFilterByCurrentUser = assignedToMe,
                Keyword = keyword,
                FilterType = recordState,
                //C8新增筛选条件标签
                CustomLabels = customLabels
            };

            using (var request = MessagePool.GetMessage<GetRecords9Request>())
            {
                request.UserId = _accountId;
                request.Filter = filter;
                request.PageIndex = pageIndex;
                request.PageSize = count;
                //请求
                var result = GetRecords8Success.Convert(_clientLeaf.Send(request));
                if (result != null)
                {
                    foreach (var terminialRecord in result.TerminalRecords)
                    {
                        var id = terminialRecord.Id;
                        var createTime = terminialRecord.CreateTime.ToLocalTime();
                        var patientId = terminialRecord.PatientId;
                        var firstName = terminialRecord.PatientFirstName;
                        var lastName = terminialRecord.PatientLastName;
                        var examId = terminialRecord.ExamId;
                        var accessionNumber = terminialRecord.AccessionNumber;
                        var organizationInfo = terminialRecord.OrganizationDesc;
                        var terminalInfo = terminialRecord.TerminalDesc;
                        examrecords.Add(new ExamRecord
                        {
                            PatientId = patientId,
                            PatientFirstName = firstName,
                            PatientLastName = lastName,
                            OrgnizationDescription = organizationInfo,
                            TerminalDescription = terminalInfo,
                            CreateTime = createTime,
                            ExamId = examId,
                            AccessionNumber = accessionNumber,
                            Id = id,
                            ExpertId = _accountId,
                            HasCarotid3D = terminialRecord.HasCarotid3D,
                            ReportUploaded = terminialRecord.ReportUploadStatus,
                            QualifiedState = terminialRecord.QualifiedState,
                            QualityType = terminialRecord.QualityType,
                            AIDiagnosisRecordInfos = AIDiagnosisMessage(terminialRecord.AIDiagnosisStatusList)
                        });
                    }
                }

                return examrecords;
            }

        }

        /// <summary>
        /// Async labeled query that returns the page together with AllTerminalRecordIds from the
        /// reply, which is null when the reply doesn't convert. The mapping matches
        /// GetExamRecordsAsync except that QualifiedScore is copied unrounded and CustomDoctor and
        /// CustomOrganzation are not set.
        /// </summary>
        public async Task<(IEnumerable<ExamRecord>, IReadOnlyList<string>)> GetExamWithLabelsRecordsAsync(IExamRecordWithLabelsFilter examRecordFilter)
        {
            var examrecords = new List<ExamRecord>();
            var startTime = examRecordFilter.StartTime;
            var endTime = examRecordFilter.EndTime;
            var keyword = examRecordFilter.Keyword;
            var organizationIds = examRecordFilter.OrganizationIds;
            var terminalIds = examRecordFilter.TerminalIds;
            var assignedToMe = examRecordFilter.AssignedToMe;
            var recordState = examRecordFilter.ExamRecordState;
            var index = examRecordFilter.StartIndex;
            var count = examRecordFilter.Count;
            //C8新增筛选条件标签
            var customLabels = examRecordFilter.CustomLabels;

            var pageIndex = index % count == 0 ? index / count : index / count + 1;
            var filter = new RecordWithLabelsFilterMessage()
            {
                StartDateTime = startTime,
                EndDateTime = endTime,
                OrganizationIds = organizationIds?.ToList(),
                TerminalIds = terminalIds?.ToList(),
                IsFilterByCurrentUser = assignedToMe,
                Keyword = keyword,
                FilterType = recordState,
                //C8新增筛选条件标签
                CustomLabels = customLabels
            };

            // Created with new rather than taken from MessagePool, so no using block disposes it.
            var request = new GetClientRecord10Request
            {
                UserId = _accountId,
                Filter = filter,
                PageIndex = pageIndex,
                PageSize = count
            };
            //请求
            var result = GetRecords10Success.Convert(await _clientLeaf.SendAsync(request));
            IReadOnlyList<string> allTerminalRecordIds = result?.AllTerminalRecordIds;
            if (result != null)
            {
                foreach (var terminialRecord in result.TerminalRecords)
                {
                    var id = terminialRecord.Id;
                    var createTime = terminialRecord.CreateTime.ToLocalTime();
                    var patientId = terminialRecord.PatientId;
                    var firstName = terminialRecord.PatientFirstName;
                    var lastName = terminialRecord.PatientLastName;
                    var examId = terminialRecord.ExamId;
                    var accessionNumber = terminialRecord.AccessionNumber;
                    var organizationInfo = terminialRecord.OrganizationDesc;
                    var terminalInfo = terminialRecord.TerminalDesc;

                    var sharerIds = terminialRecord.SharerIds;
                    var mobile = terminialRecord.PatientMobile;
                    var preldiagnosis = terminialRecord.PrelDiagnosis;
                    var examdoctor = terminialRecord.ExamDoctor;
                    var birthday = terminialRecord.PatientBirthday;
                    var hasReport = terminialRecord.HasReport;
                    var age = terminialRecord.PatientAge;
                    var male = terminialRecord.PatientGender;
                    // Same Mine, Shared or default ownership rule as GetExamRecordsAsync, with
                    // Mine checked first.
                    var examDatasource = default(ExamDatasource);
                    if (terminialRecord.CreatorUserId != null)
                    {
                        if (terminialRecord.CreatorUserId.Contains(_accountId))
                        {
                            examDatasource = ExamDatasource.Mine;
                        }
                        else if (sharerIds.Contains(_accountId))
                        {
                            examDatasource = ExamDatasource.Shared;
                        }
                    }

                    // Same QC flag rule as GetExamRecordsAsync: a report widens the flag to the
                    // two with-QC qualified states.
                    var qcState = hasReport
                        ? terminialRecord.VidQualifiedCount > 0 ||
                          terminialRecord.QualifiedState == QualifiedState.AllQualifiedWithQC ||
                          terminialRecord.QualifiedState == QualifiedState.PartQualifiedWithQC
                        : terminialRecord.VidQualifiedCount > 0;
                    examrecords.Add(new ExamRecord
                    {
                        PatientId = patientId,
                        PatientFirstName = firstName,
                        PatientLastName = lastName,
                        OrgnizationDescription = organizationInfo,
                        TerminalDescription = terminalInfo,
                        CreateTime = createTime,
                        ExamId = examId,
                        AccessionNumber = accessionNumber,
                        Id = id,
                        ExpertId = _accountId,
                        SharerIds = sharerIds.ToList(),
                        ExamDatasource = examDatasource,
                        //报告需求2.0新字段
                        Mobile = mobile,
                        PrelDiagnosis = preldiagnosis,
                        ExamDoctor = examdoctor,
                        Birthday = birthday,
                        Age = age,
                        Male = male.ToString(),
                        HasReport = hasReport,
                        HasCarotid3D = terminialRecord.HasCarotid3D,
                        ReportUploaded = terminialRecord.ReportUploadStatus,
                        QualifiedState = terminialRecord.QualifiedState,
                        QualityType = terminialRecord.QualityType,
                        AIDiagnosisRecordInfos = AIDiagnosisMessage(terminialRecord.AIDiagnosisStatusList),
                        //C8新加字段
                        VidQualifiedCount = terminialRecord.VidQualifiedCount,
                        QCState = qcState,
                        QualifiedScore = terminialRecord.QualifiedScore
                    });
                }
            }
            return (examrecords, allTerminalRecordIds);
        }

        /// <summary>
        /// Asks the server to pack the reports of the given records for the current account and
        /// returns the reply's ReportToken, the kind of value GetPackingReportFile takes. Returns
        /// null when the reply doesn't convert or any exception occurs.
        /// </summary>
        public string PackingReport(List<string> TerminalRecordIds)
        {
            try
            {
                using (var request = MessagePool.GetMessage<PackingReportRequest>())
                {
                    request.TerminalRecordIds = TerminalRecordIds;
                    request.UserId = _accountId;
                    var result = PackingReportResult.Convert(_clientLeaf.Send(request));
                    if (result != null)
                    {
                        return result.ReportToken;
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Requests the packed file at filePosition for a report token and copies the reply's
        /// FileData, FilePosition and CountSize. Returns null when the reply doesn't convert or any
        /// exception occurs.
        /// </summary>
        public GetPackingReportFileInfos GetPackingReportFile(string reportToken, long filePosition)
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetPackingReportFileRequest>())
                {
                    request.ReportToken = reportToken;
                    request.FilePosition = filePosition;
                    var result = GetPackingReportFileResult.Convert(_clientLeaf.Send(request));
                    if (result != null)
                    {
                        return new GetPackingReportFileInfos()
                        {
                            FileData = result.FileData,
                            FilePosition = result.FilePosition,
                            CountSize = result.CountSize
                        };
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Fetches the grouped QC data of a record's images and videos and copies the groups into a
        /// list. Returns null when the reply doesn't convert or any exception occurs, including a
        /// null group list, which makes ToList throw ArgumentNullException.
        /// </summary>
        public GetAllQCInfosOfPicAndVideoByRecordIdReturnResult GetAllQCInfosOfPicAndVideoByRecordId(string terminalRecordId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetQualityControlByRecordIdRequest2>())
                {
                    request.TerminalRecordId = terminalRecordId;
                    var result = GetQualityControlByRecordIdResult2.Convert(_clientLeaf.Send(request));
                    if (result != null)
                    {
                        GetAllQCInfosOfPicAndVideoByRecordIdReturnResult get = new GetAllQCInfosOfPicAndVideoByRecordIdReturnResult
                        {
                            IsSuccess = result.IsSuccess,
                            ErrMessage = result.ErrMessage,
                            QualityControlGroupDatas = result.QualityControlGroupDatas.ToList()
                        };
                        return get;
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Report counterpart of GetAllQCInfosOfPicAndVideoByRecordId. Here the raw reply is
        /// checked for null before Convert, and both null cases return null.
        /// </summary>
        public GetReportQualityControlByRecordIdReturnResult GetAllQCInfosOfReportByRecordId(string terminalRecordId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<GetReportQualityControlByRecordIdRequest>())
                {
                    request.TerminalRecordId = terminalRecordId;
                    var result = _clientLeaf.Send(request);
                    if (result != null)
                    {
                        var getresult = GetReportQualityControlByRecordIdResult.Convert(result);
                        if (getresult != null)
                        {
                            GetReportQualityControlByRecordIdReturnResult get = new GetReportQualityControlByRecordIdReturnResult
                            {
                                IsSuccess = getresult.IsSuccess,
                                ErrMessage = getresult.ErrMessage,
                                QualityControlGroupDatas = getresult.QualityControlGroupDatas.ToList()
                            };
                            return get;
                        }
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 创建一个随访计划
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CreateRecordRequest(string patientId, string patientName, List<SelfBuiltCaseInfo> selfBuiltCaseInfos)
        {
            // Logs the request, then creates a record for the current account with one data entry
            // per case info: IsVideo picks Video or Picture, Url becomes ImageFileToken and AiType
            // becomes Application. Returns true only when the reply converts to AddRecordSuccess.
            // A missing or unconvertible reply, or any exception such as a null selfBuiltCaseInfos
            // reaching Count in the log line, is logged and gives false.
            try
            {
                Logger.WriteLineInfo($"Remedical CreateRecordRequest patientId:{patientId},patientName:{patientName},selfBuiltCaseInfos.count:{selfBuiltCaseInfos.Count}!");
                using (var request = MessagePool.GetMessage<AddUserRecordRequest>())
                {
                    request.AccountId = _accountId;
                    request.FirstName = patientName;
                    request.PatientId = patientId;
                    request.RecordDatas = selfBuiltCaseInfos.Select(f => new RecordDataBaseMessage()
                    {
                        DataType = f.IsVideo ? VidType.Video : VidType.Picture,
                        ImageFileToken = f.Url,
                        Application = f.AiType
                    }).ToList();

                    var result = await _clientLeaf.SendAsync(request);
                    if (result != null)
                    {
                        var resultMessage = AddRecordSuccess.Convert(result);
                        if (resultMessage != null)
                        {
                            Logger.WriteLineInfo($"Remedical CreateRecordRequest Success");
                            return true;
                        }
                        else
                        {
                            Logger.WriteLineError($"Remedical CreateRecordRequest addRecordSuccessResult:{resultMessage}");
                        }
                    }
                    else
                    {
                        Logger.WriteLineError($"Remedical CreateRecordRequest result:{result}");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Remedical CreateRecordRequest error:{e}");
            }
            return false;
        }
        #endregion
    }
}
