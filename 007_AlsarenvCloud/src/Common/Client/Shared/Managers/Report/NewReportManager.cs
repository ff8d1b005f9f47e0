/*
 * Builds, caches, saves and lists reports for exam records, combining locally stored reports with
 * reports from the server. The list of ReportInfo entries is refilled for the currently selected
 * exam record, either by the selection-change handler through a sequence executor or by
 * GetReortInfosAsync, and every single add or remove is filtered by that record's id. The working
 * draft lives in _reportData. InitializeReportData builds it from a passed report, a
 * ReportCache.json draft or a fresh template, and InitializeReportDataFromServer then completes
 * exam data, merges AI results and earlier AI adoptions, and fills image buffers. AI findings
 * adopted while no draft is open are kept in AIAdoptReportCache.json and folded into the next
 * newly generated draft. Report images are matched to loaded images by name and are fetched from
 * the server only when they are not already in the local RemoteImage store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    /// <summary>
    /// Implements INewReportManager and ILoadDataBeforeShowMainPageManager. Through the second
    /// interface, startup code can have the uploader's InitializeReports run before the main page
    /// shows.
    /// </summary>
    public class NewReportManager : ClientManager, INewReportManager, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// Name of the per-record draft file. SaveReportCache(reportInfo) writes it and
        /// InitializeReportData reads it. It sits in AccountIdFolder/ExamRecords/&lt;record
        /// id&gt;/ReportStorage.ReportFolder, and SaveReport deletes it once the report is stored.
        /// </summary>
        private const string ReportCacheFileName = "ReportCache.json";
        /// <summary>
        /// Name of the per-record file that holds AI descriptions and images adopted while no draft
        /// was open. It lives in the same folder as the draft file. InitializeReportDataFromServer
        /// merges it into a newly generated PC report and then deletes it.
        /// </summary>
        private const string AIAdoptReportCacheFileName = "AIAdoptReportCache.json";
        private readonly IAccountManager _accountManager;
        private readonly IPlatformManager _platformManager;
        private readonly IvCloudClientManager _cloudClientManager;
        /// <summary>
        /// Reports shown for the selected exam record. Its change callback forwards to
        /// ReportInfosCollectionChanged. AddReportInfo, AddRangeReportInfo and RemoveReportInfo
        /// skip any report whose RecordId is not the selected record's id; only Clear bypasses that
        /// filter.
        /// </summary>
        private readonly NotificationList<ReportInfo> _reportInfos;
        private readonly IReportTemplateManager _reportTemplateManager;
        private readonly IExamRecordManager _examRecordManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IExamDataManager _examDataManager;
        private readonly ILocalExamImageManager _localExamImageManager;
        private readonly ISystemManager _systemManager;
        /// <summary>
        /// Read once in the constructor and may be null. InitializeAIDiagnosReportInfo treats null
        /// or false as AI diagnosis switched off.
        /// </summary>
        private readonly BoolParameter _aiDiagnosis;
        /// <summary>
        /// The draft being edited. It is null until InitializeReportData succeeds, and null again
        /// after RestReportData. While it is null, the two AI adopt methods write to the AI adopt
        /// cache file instead of to a draft.
        /// </summary>
        private ReportData _reportData;
        private readonly NewReportUploader _reportUploader;
        private bool _stopQueryRequest;
        /// <summary>
        /// Tags that RemoveUnusedElementValues keeps even when the report template does not use
        /// them. This lets record id, exam id, creator, times, type, physician and the AI flag
        /// survive pruning before a save or cache write.
        /// </summary>
        private readonly IEnumerable<ElementTag> _definedElementTags = new List<ElementTag>()
        {
            ElementTag.RecordId,
            ElementTag.ExamId,
            ElementTag.CreateUserId,
            ElementTag.CreateTime,
            ElementTag.UpdateTime,
            ElementTag.ReportType,
            ElementTag.ReportPhysician,
            ElementTag.AIIndexFlag
        };

        /// <summary>
        /// Receives a GetReortInfos request for each non-null selection change in
        /// OnSelectedExamRecordChanged. GetReortInfos itself abandons work for a record that is no
        /// longer selected.
        /// </summary>
        private SequenceExecutor<ExamRecord> _queryReportSequenceExecutor =
            new SequenceExecutor<ExamRecord>("QueryReports");

        public event EventHandler<CollectionChangedArgs<ReportInfo>> ReportInfosCollectionChanged;

        public NewReportUploader ReportUploader => _reportUploader;

        public IEnumerable<ReportInfo> ReportInfos => _reportInfos;

        public ReportData ReportData => _reportData;

        /// <summary>
        /// Resolves every collaborator from AppManager, so those managers must be registered before
        /// this one is built. The list is created before the selection handler is attached, because
        /// the handler clears it. The handler is detached again in OnDisposeManagedResource. The
        /// uploader is created last and receives this fully set-up instance.
        /// </summary>
        public NewReportManager() : base()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            _reportInfos = new NotificationList<ReportInfo>(ReportCollectionChangedCallback);
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _aiDiagnosis = _systemManager.GetParameter<BoolParameter>("AIDiagnosis");
            _examRecordManager.SelectedExamRecordChanged += OnSelectedExamRecordChanged;
            _reportUploader = new NewReportUploader(this);
        }

        /// <summary>
        /// Adds the AI image at imageIndex of examData to a report. With an open draft, the image
        /// goes straight into the draft in memory. Otherwise it goes into the AI adopt cache of
        /// examData's record, which is created with only a RecordId if absent, and that cache file
        /// is saved. Errors are logged and not thrown.
        /// </summary>
        public void AdoptAIDiagnosisImage(ExamData examData, int imageIndex)
        {
            try
            {
                bool createNewReport = false;
                bool hasReportData = false;
                var reportInfo = _reportData?.NewReportInfo;
                if (reportInfo == null)
                {
                    createNewReport = true;
                    // Earlier adoptions for the same record are reloaded, so several adopted
                    // images and texts accumulate in one cache file.
                    reportInfo = GetReportCache(examData.ExamRecordId, AIAdoptReportCacheFileName);
                    if (reportInfo == null)
                    {
                        reportInfo = GenerateReportInfo();
                        reportInfo.ElementValues.Add(ElementTag.RecordId, new TextElementValue(examData.ExamRecordId));
                    }
                }
                else
                {
                    hasReportData = true;
                }

                var imageInfos = new List<ImageInfo>();
                // The draft's loaded images are searched by name prefix. For example, exam data id
                // "d1" with index 3 matches any image name starting with "d1-3".
                if (hasReportData)
                {
                    imageInfos = _reportData.Images
                        .Where(i => i.Name.StartsWith($"{examData.Id}-{imageIndex}")).ToList();
                }

                // Without a draft, or when no loaded image matched, the image is generated through
                // LocalImageCreator. It is also recorded in the draft's image list when a draft
                // exists, so later prefix lookups find it.
                if (!imageInfos.Any())
                {
                    imageInfos.AddRange(LocalImageCreator.Instance.GetRemoteImagesForAIReport(examData, new List<int>()
                        { imageIndex }));
                    _reportData?.Images.AddRange(imageInfos);
                }

                var imageValues = imageInfos.Select(i => new FileImageValue(i.Name) { ImageBuffer = i.ImageBuffer });
                // Appends to an existing image list rather than replacing it, so images already in
                // the report are kept. The cast assumes the ReportImages value is an
                // ImageListElementValue.
                if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
                {
                    var imageListElements = reportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                    foreach (var imageValue in imageValues)
                    {
                        imageListElements.AddValue(imageValue);
                    }
                }
                else
                {
                    var reportImages = new ImageListElementValue(imageValues);
                    reportInfo.ElementValues.Add(ElementTag.ReportImages, reportImages);
                }

                // Only the cache path writes to disk. A draft keeps the change in memory until the
                // user saves or caches it.
                if (createNewReport)
                {
                    SaveReportCache(reportInfo, true);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"AdoptAIDiagnosisImage error {e}");
            }
        }

        /// <summary>
        /// Adds an AI description to the report description. It chooses the open draft, or else the
        /// record's AI adopt cache, in the same way as AdoptAIDiagnosisImage, and saves only in the
        /// cache case. Errors are logged and not thrown.
        /// </summary>
        public void AdoptAIDiagnosisDescription(ExamData examData, string description)
        {
            try
            {
                bool createNewReport = false;
                var reportInfo = _reportData?.NewReportInfo;
                if (reportInfo == null)
                {
                    createNewReport = true;
                    reportInfo = GetReportCache(examData.ExamRecordId, AIAdoptReportCacheFileName);
                    if (reportInfo == null)
                    {
                        reportInfo = GenerateReportInfo();
                        reportInfo.ElementValues.Add(ElementTag.RecordId, new TextElementValue(examData.ExamRecordId));
                    }
                }

                if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
                {
                    var descText = reportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
                    // Text that is already contained anywhere in the description is not added
                    // again. For example, existing "A" plus "B" gives "A\r\nB", while adding "A"
                    // again leaves "A".
                    if (!descText.Contains(description))
                    {
                        descText = descText + "\r\n" + description;
                    }
                    // The value is written back through SetValueWithValueChanged even when the
                    // containment check left it unchanged.
                    reportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(descText);
                }
                else
                {
                    // A report without a description element, such as a fresh cache entry, starts
                    // its description with exactly the adopted text.
                    reportInfo.ElementValues.Add(ElementTag.ReportDescription, new TextElementValue(description));
                }

                if (createNewReport)
                {
                    SaveReportCache(reportInfo, true);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"AdoptAIDiagnosisDescription error {e}");
            }
        }

        /// <summary>
        /// Builds _reportData for examRecord from one of three sources: the given reportInfo, else
        /// the ReportCache.json draft, else a new report from the default template. Exam data and
        /// patient info come from the exam data manager only if it currently holds data of this
        /// record. A null record returns with no change. Errors are logged, and an error before the
        /// assignment below leaves the previous _reportData in place.
        /// </summary>
        public void InitializeReportData(ExamRecord examRecord, ReportInfo reportInfo = null)
        {
            try
            {
                if (examRecord == null) return;
                var examDatas = _examDataManager.ExamDatas.ToList();
                // If none of the loaded exam data belongs to this record, for example because
                // another record's data is still loaded, the draft starts with no exam data.
                // InitializeReportDataFromServer fetches that data later. If any item matches, the
                // whole loaded list is kept.
                if (examDatas.All(d => d.ExamRecordId != examRecord.Id))
                {
                    examDatas = new List<ExamData>();
                }

                var patientInfo = examDatas.FirstOrDefault()?.PatientInfo;
                bool createNewReportInfo = false;
                if (reportInfo == null)
                {
                    var reportCache = GetReportCache(examRecord.Id, ReportCacheFileName);
                    if (reportCache == null)
                    {
                        // Only a report built from scratch is flagged as new. That flag later
                        // decides whether AI results and the AI adopt cache are merged in.
                        createNewReportInfo = true;
                        reportInfo = GenerateReportInfo();
                    }
                    else
                    {
                        reportInfo = reportCache;
                    }
                }

                // Age must become text before the defaults are filled, because
                // InitializeReportDataFromServer only refreshes an age held as a TextElementValue.
                ChangePatientAgeToTextElementValue(reportInfo);
                InitializeDefaultElementValues(reportInfo, examRecord, patientInfo);
                var reportData = new ReportData()
                {
                    NewReportInfo = reportInfo,
                    ExamDatas = examDatas,
                    IsNewGeneratedReportInfo = createNewReportInfo
                };
                // Local images are added before remote previews. When names are equal, the local
                // entry is the one FirstOrDefault finds during image matching.
                var localImageInfos = GetLocalImages(examRecord.Id);
                var remoteImageInfos = GetRemoteImages(examDatas);
                reportData.Images.AddRange(localImageInfos);
                reportData.Images.AddRange(remoteImageInfos);
                // Assigned before image matching, so _reportData is set even if the matching step
                // throws.
                _reportData = reportData;
                InitializeReportInfoImages(_reportData.NewReportInfo, reportData.Images);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"InitializeReportData error {e}");
            }
        }

        /// <summary>
        /// Second stage after InitializeReportData. It requires _reportData and returns at once
        /// without it. It completes missing exam data, merges AI content into new PC drafts, and
        /// loads image buffers, downloading missing ones synchronously. It can block, both in the
        /// AI wait loop and in the downloads, and it ends by raising the draft's data-updated
        /// notification.
        /// </summary>
        public void InitializeReportDataFromServer(ExamRecord examRecord)
        {
            try
            {
                if (_reportData == null)
                {
                    return;
                }

                // Exam data that was missing at the first stage is fetched now, and remote
                // previews and the patient age are filled from it. Age counts calendar years only:
                // a birth year three years before the current one gives "3" whatever the month. A
                // missing birthday gives an empty age.
                if (!_reportData.ExamDatas.Any())
                {
                    var examDatas = _examDataManager.GetExamDatasByExamRecordId(examRecord.Id);
                    var examDataList = examDatas.ToList();
                    _reportData.ExamDatas = examDataList;
                    var remoteImageInfos = GetRemoteImages(examDataList);
                    _reportData.Images.AddRange(remoteImageInfos);

                    if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.PatientAge) &&
                        _reportData.NewReportInfo.ElementValues[ElementTag.PatientAge] is TextElementValue textElementValue)
                    {
                        var patientInfo = examDataList.FirstOrDefault()?.PatientInfo;
                        if (patientInfo != null)
                        {
                            textElementValue.Value = !patientInfo.Birthday.HasValue
                                ? string.Empty
                                : (DateTime.Now.Year - patientInfo.Birthday.Value.Year).ToString();
                        }
                    }
                }

                // AI results and adopted AI content go only into drafts created from scratch on
                // PC. A cached or passed report is not extended with them.
                if (_platformManager.OSType == OSType.PC && _reportData.IsNewGeneratedReportInfo)
                {
                    InitializeAIDiagnosReportInfo(examRecord);
                    AdoptAIDescriptionAndImages(_reportData.NewReportInfo, examRecord.Id);
                }
                // The AI adopt cache is deleted in every run that reaches this point, including
                // non-PC platforms and reports that were not newly generated.
                CleanReportCache(examRecord.Id, AIAdoptReportCacheFileName);
                // Runs after the AI merge, so images that the AI step added to the report also get
                // buffers, or get downloaded.
                InitializeReportInfoImagesFromServer(_reportData.NewReportInfo, _reportData.Images);
                _reportData.RaiseDataUpdated();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"InitializeReportDataAsync error {e}");
            }
        }

        /// <summary>
        /// Fills image buffers for any report, not only the draft. It uses the local images of the
        /// report's own record plus the previews of whatever exam data the exam data manager
        /// currently holds. It requires a RecordId element, and errors are logged.
        /// </summary>
        public void InitializeReportInfoImages(ReportInfo reportInfo)
        {
            try
            {
                var examRecordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                var localImages = GetLocalImages(examRecordId).ToList();
                var remoteImages = GetRemoteImages(_examDataManager.ExamDatas);
                localImages.AddRange(remoteImages);
                InitializeReportInfoImages(reportInfo, localImages);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"InitializeReportInfoImages error {e}");
            }
        }

        /// <summary>
        /// Stores reportInfo locally and shows it in the list. A server report becomes a new local
        /// report with a fresh Id, which leaves the server copy in place. A local report replaces
        /// the stored report that has the same Id. If ReportType does not parse as a ReportType
        /// name, nothing is saved and no error is logged.
        /// </summary>
        public void SaveReport(ReportInfo reportInfo)
        {
            try
            {
                // Pruning runs first, so the stored report holds only template tags and defined
                // tags.
                RemoveUnusedElementValues(reportInfo);
                var terminalRecordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                if (Enum.TryParse(reportInfo.ElementValues[ElementTag.ReportType].GetValue().ToString(),
                    out ReportType reportType))
                {
                    if (reportType == ReportType.RemoteReport)
                    {
                        // The enum value is stored here, while InitializeDefaultElementValues
                        // stores the enum name as text. The TryParse above reads either one
                        // through ToString.
                        reportInfo.ElementValues[ElementTag.ReportType].SetValue(ReportType.LocalReport);
                        reportInfo.Id = IdHelper.Generate<string>();
                    }
                    else
                    {
                        // Delete then store keeps a single copy per Id, both in the list and in
                        // the local store.
                        var existReportInfo = _reportInfos.FirstOrDefault(r => r.Id == reportInfo.Id);
                        if (existReportInfo != null)
                        {
                            RemoveReportInfo(existReportInfo);
                            _localDataManager.Delete(existReportInfo);
                        }
                    }

                    // Only UpdateTime is refreshed; CreateTime keeps the value it got when the
                    // draft was first filled.
                    reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
                    _localDataManager.Store(reportInfo);
                    AddReportInfo(reportInfo);
                    // Saving ends the draft, so the per-record draft file is removed. The AI adopt
                    // cache is not touched here.
                    CleanReportCache(terminalRecordId);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SaveReport error {e}");
            }
        }

        /// <summary>
        /// Replaces the listed entry that has the same Id with newReportInfo, without storing
        /// anything locally. A report of another record is neither removed nor added, because of
        /// the selected-record filter.
        /// </summary>
        public void UpdateRemoteReportInfo(ReportInfo newReportInfo)
        {
            try
            {
                var oldReportInfo = _reportInfos.FirstOrDefault(r => r.Id == newReportInfo.Id);
                if (oldReportInfo != null)
                {
                    RemoveReportInfo(oldReportInfo);
                }

                AddReportInfo(newReportInfo);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"UpdateRemoteReportInfo error {e}");
            }
        }

        public void ClearCache()
        {
        }

        /// <summary>
        /// Drops element values whose tag is neither in _definedElementTags nor used by the
        /// template. The matches are materialized with ToList before removal, because the
        /// collection cannot change while it is being enumerated. A null Template throws, and the
        /// error is logged with all values kept.
        /// </summary>
        public void RemoveUnusedElementValues(ReportInfo reportInfo)
        {
            try
            {
                var usedTags = reportInfo.Template.GetAllTags();
                var unUsedTags = reportInfo.ElementValues.Where(v =>
                    !_definedElementTags.Contains(v.Key) && !usedTags.Contains(v.Key)).ToList();
                foreach (var unUsedTag in unUsedTags)
                {
                    reportInfo.ElementValues.Remove(unUsedTag.Key);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RemoveUnusedElementValues for report info {e}");
            }
        }

        /// <summary>
        /// Deletes from the local store first, then from the displayed list if the report belongs
        /// to the selected record.
        /// </summary>
        public void DeleteLocalReport(ReportInfo reportInfo)
        {
            try
            {
                _localDataManager.Delete(reportInfo);
                RemoveReportInfo(reportInfo);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"DeleteLocalReport error {e}");
            }
        }

        /// <summary>
        /// Deletes every stored report whose RecordId text equals terminalRecordId. The displayed
        /// list is not updated here.
        /// </summary>
        public void DeleteLocalReports(string terminalRecordId)
        {
            _localDataManager.Delete<ReportInfo>(m =>
                m.ElementValues[ElementTag.RecordId].GetValue().ToString() == terminalRecordId);
        }

        /// <summary>
        /// Writes the draft to ReportCache.json after pruning unused values. The pruning changes
        /// the passed report.
        /// </summary>
        public void SaveReportCache(ReportInfo reportInfo)
        {
            SaveReportCache(reportInfo, false);
        }

        public void CleanReportCache(string recordId)
        {
            CleanReportCache(recordId, ReportCacheFileName);
        }

        /// <summary>
        /// Runs on a pool thread and removes the draft file of the record that is selected at that
        /// moment. It does nothing when no record is selected.
        /// </summary>
        public async Task CleanReportCacheAsync()
        {
            try
            {
                await Task.Run(() =>
                {
                    var examRecord = _examRecordManager.SelectedExamRecord;
                    if (examRecord != null)
                    {
                        CleanReportCache(examRecord.Id);
                    }
                });
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CleanReportCacheAsync error {e}");
            }
        }

        /// <summary>
        /// Deletes the UploadInfo stored under the record id key.
        /// </summary>
        public void DeleteUploadInfo(string terminalRecordId)
        {
            _localDataManager.Delete<UploadInfo>(terminalRecordId);
        }

        /// <summary>
        /// Gives server reports that lack a template the default template. On failure the error is
        /// logged and an empty list is returned, so callers see no reports rather than an
        /// exception.
        /// </summary>
        public async Task<IEnumerable<ReportInfo>> GetServerReports(string terminalRecordId)
        {
            try
            {
                var reports = await _cloudClientManager.Report.NewGetReportsAsync(terminalRecordId);
                var serverReportList = reports.ToList();
                foreach (var serverReport in serverReportList)
                {
                    if (serverReport.Template == null)
                    {
                        serverReport.Template = _reportTemplateManager.DefaultReportTemplate;
                    }
                }

                return serverReportList;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetServerReports of record {terminalRecordId} error {e}");
            }

            return new List<ReportInfo>();
        }

        /// <summary>
        /// Refills the list for recordId with server reports first, then local ones. Both pass the
        /// selected-record filter, so reports appear only when recordId is the selected record's
        /// id. Unlike GetReortInfos, it does not stop when the selection changes midway.
        /// </summary>
        public async Task GetReortInfosAsync(string recordId)
        {
            try
            {
                using (_reportInfos.LockOnCollectionChanged())
                {
                    _reportInfos.Clear();
                    var serverReports = await GetServerReports(recordId);
                    AddRangeReportInfo(serverReports);
                    AddRangeReportInfo(GetLocalReports(recordId));
                    // Local reports may lack a template, so the default is set here after both
                    // sources are merged. Server reports already got one in GetServerReports.
                    var noTemplateReportInfos = _reportInfos.Where(r => r.Template == null);
                    foreach (var noTemplateReportInfo in noTemplateReportInfos)
                    {
                        noTemplateReportInfo.Template = _reportTemplateManager.DefaultReportTemplate;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetReortInfosAsync of record {recordId} error {e}");
            }
        }

        /// <summary>
        /// Fills the buffers of the given image values. It looks first for a RemoteImage stored
        /// under "&lt;recordId&gt;|&lt;image name&gt;", and otherwise downloads from the server and
        /// stores any non-empty result under that key. A value whose download is null or empty
        /// keeps its buffer. An error stops the loop and is logged, and earlier values keep their
        /// buffers.
        /// </summary>
        public async Task DownloadReportImagesAsync(IEnumerable<FileImageValue> imageValues, string recordId)
        {
            try
            {
                foreach (var imageValue in imageValues)
                {
                    var examDataId = GetImageName(imageValue);
                    var remoteImage = _localDataManager.Get<RemoteImage>(recordId + "|" + examDataId);
                    if (remoteImage == null)
                    {
                        byte[] imageData = new byte[0];
                        // A value tied to exam data is fetched by that exam data id. Otherwise its
                        // Value is used as the server file name.
                        if (!string.IsNullOrEmpty(imageValue.ExamDataId))
                        {
                            imageData = await _cloudClientManager.Report.GetFileByExamDataIdAsync(imageValue.ExamDataId);
                        }
                        else
                        {
                            imageData = await _cloudClientManager.Report.GetFileAsync(imageValue.Value);
                        }

                        if (imageData != null && imageData.Length != 0)
                        {
                            imageValue.ImageBuffer = new ByteBuffer(imageData);
                            remoteImage = new RemoteImage()
                            {
                                TerminalDataId = examDataId,
                                TerminalRecordId = recordId,
                                ImageBytes = imageData
                            };
                            _localDataManager.Store(remoteImage);
                        }
                    }
                    else
                    {
                        imageValue.ImageBuffer = new ByteBuffer(remoteImage.ImageBytes);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"DownloadRemoteImagesAsync Error:{e}");
            }
        }

        public void LoadDataBeforeShowMainPage()
        {
            // Delegates startup loading to the uploader.
            _reportUploader?.InitializeReports();
        }

        public string GetReportUrl()
        {
            return _cloudClientManager.Report.GetReportUrl();
        }

        /// <summary>
        /// Downloads each preview image by name, in order. On an error, the images fetched so far
        /// are returned and the rest are skipped.
        /// </summary>
        public async Task<IEnumerable<byte[]>> GetReportPreviewImagesAsync(ReportInfo reportInfo)
        {
            var imageSources = new List<byte[]>();
            try
            {
                foreach (var previewImage in reportInfo.PreviewImages)
                {
                    var imageData = await _cloudClientManager.Report.GetFileAsync(previewImage.Name);
                    imageSources.Add(imageData);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetReportPreviewImagesAsync error {e}");
            }

            return imageSources;
        }

        /// <summary>
        /// Blocking counterpart of DownloadReportImagesAsync, with the same cache key, download
        /// choice and store rules. InitializeReportInfoImagesFromServer uses it.
        /// </summary>
        private void DownloadReportImages(IEnumerable<FileImageValue> imageValues, string recordId)
        {
            try
            {
                foreach (var imageValue in imageValues)
                {
                    var examDataId = GetImageName(imageValue);
                    var remoteImage = _localDataManager.Get<RemoteImage>(recordId + "|" + examDataId);
                    if (remoteImage == null)
                    {
                        byte[] imageData = new byte[0];
                        if (!string.IsNullOrEmpty(imageValue.ExamDataId))
                        {
                            imageData = _cloudClientManager.Report.GetFileByExamDataId(imageValue.ExamDataId);
                        }
                        else
                        {
                            imageData = _cloudClientManager.Report.GetFile(imageValue.Value);
                        }

                        if (imageData != null && imageData.Length != 0)
                        {
                            imageValue.ImageBuffer = new ByteBuffer(imageData);
                            remoteImage = new RemoteImage()
                            {
                                TerminalDataId = examDataId,
                                TerminalRecordId = recordId,
                                ImageBytes = imageData
                            };
                            _localDataManager.Store(remoteImage);
                        }
                    }
                    else
                    {
                        imageValue.ImageBuffer = new ByteBuffer(remoteImage.ImageBytes);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"DownloadRemoteImagesAsync Error:{e}");
            }
        }

        /// <summary>
        /// Adds AI findings to the new draft. It runs only when the account has AI diagnosis, the
        /// AIDiagnosis parameter is set and true, and the record's status is not NoAI. Within a
        /// label range it picks one result per label, then adds a numbered lesion description and
        /// an image for each, and finally the joined descriptions and summaries.
        /// </summary>
        private void InitializeAIDiagnosReportInfo(ExamRecord examRecord)
        {
            if (_accountManager.HasAIDiagnosis && _aiDiagnosis != null && _aiDiagnosis.Value &&
                examRecord.AIDiagnosisStatus != AIDiagnosisStatus.NoAI)
            {
                // Polls until the AI work on all exam data is finished or the counter reaches 100.
                // Starting at 1, at most 99 sleeps of 100 ms run, about 9.9 seconds, and they
                // block the calling thread. After the wait it goes on with whatever results are
                // present.
                var onAIDiagnosisTimes = 1;
                while (!_examDataManager.CheckAllExamDataAIFinished())
                {
                    if (onAIDiagnosisTimes >= 100)
                    {
                        break;
                    }

                    Thread.Sleep(100);
                    onAIDiagnosisTimes++;
                }

                // Only results with a positive PriorityScore count, ordered highest first, so each
                // label below takes its highest-scored qualifying result. The query is deferred
                // and is evaluated again on each FirstOrDefault.
                var AIDiagResults = _reportData.ExamDatas.Where(d => d.AIDiagResults != null)
                    .SelectMany(d => d.AIDiagResults).Where(r => r.AIDiagResult.PriorityScore > 0f)
                    .OrderByDescending(r => r.AIDiagResult.PriorityScore);
                if (!AIDiagResults.Any())
                {
                    return;
                }

                var sortedDiagResults = new List<AIDiagResultInfo>();
                var sortedImageInfos = new List<ImageInfo>();
                var sortedAiReportDescriptionInfos = new List<AIReportDescriptionInfo>();
                // The label the scan starts at depends on the record's AI status. Labels are then
                // walked in enum order up to NormalAlveolarSliding, so the enum's declared order
                // decides which labels are included.
                var statusBegin = examRecord.AIDiagnosisStatus ==
                                  AIDiagnosisStatus.NoPneumothoraxAndAbnormalUltrasounds
                    ? AILabelEnum.A
                    : AILabelEnum.Kbline;
                for (var status = statusBegin; status <= AILabelEnum.NormalAlveolarSliding; status++)
                {
                    var data = AIDiagResults.FirstOrDefault(a => ExistAIData(a.AIDiagResult.OrganDiagResults, status));
                    if (data != null)
                    {
                        // A result that matches several labels is listed once, identified by its
                        // exam data id and image index.
                        if (!sortedDiagResults.Any(a => a.ExamDataId == data.ExamDataId && a.Index == data.Index))
                        {
                            sortedDiagResults.Add(data);
                        }
                    }
                }

                var lesionNumber = 1;
                foreach (var data in sortedDiagResults)
                {
                    // Default used when no pixel length can be read from an image.
                    double pixelLength = 0.1;
                    var existImageInfo = _reportData.Images.FirstOrDefault(a => a.Name.StartsWith($"{data.ExamDataId}-{data.Index}"));
                    if (existImageInfo == null)
                    {
                        var examData = _reportData.ExamDatas.FirstOrDefault(d => d.Id == data.ExamDataId);
                        if (examData != null)
                        {
                            var remoteImageInfos =
                                LocalImageCreator.Instance.GetRemoteImagesForAIReport(examData,
                                    new List<int>() { data.Index });
                            if (remoteImageInfos.Count > 0)
                            {
                                // A newly generated image carries its own pixel length, which is
                                // taken from the first generated entry.
                                pixelLength = remoteImageInfos[0].PixelLength;
                            }

                            sortedImageInfos.AddRange(remoteImageInfos);
                        }
                    }
                    else
                    {
                        try
                        {
                            // For an image already in the draft, the last 8 bytes of its buffer
                            // are read as a double pixel length. Buffers of 8 bytes or fewer keep
                            // the default, and a read error is logged with the default kept.
                            var bytes = existImageInfo.ImageBuffer.GetBytes();
                            if (bytes.Length > 8)
                            {
                                using (var stream = new MemoryStream(bytes))
                                {
                                    var length = stream.Position - 8;
                                    var lengthBytes = bytes.Skip(bytes.Length - 8).ToArray();
                                    pixelLength = BitConverter.ToDouble(lengthBytes, 0);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($"Get image pixel length fail," + e);
                        }

                        sortedImageInfos.Add(existImageInfo);
                    }
                    // lesionNumber is the 1-based lesion number. It follows the order of sortedDiagResults,
                    // so the description numbering matches the order in which the images are added
                    // below.
                    sortedAiReportDescriptionInfos.Add(AIReportDescriptionBuilder.GetLesionDescription( data, lesionNumber, pixelLength));
                    lesionNumber++;
                }
                // The descriptions and summaries are written before the images are attached. Image
                // order follows sortedDiagResults, like the lesion numbering.
                SetAIReportInfo(sortedAiReportDescriptionInfos);
                var imageValues = sortedImageInfos.Select(i => new FileImageValue(i.Name)
                { ImageBuffer = i.ImageBuffer });
                if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
                {
                    var imageListElements =
                        _reportData.NewReportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                    foreach (var imageValue in imageValues)
                    {
                        imageListElements.AddValue(imageValue);
                    }
                }
                else
                {
                    var reportImages = new ImageListElementValue(imageValues);
                    _reportData.NewReportInfo.ElementValues.Add(ElementTag.ReportImages, reportImages);
                }

                // The added images are recorded in the draft's image list, so later name lookups
                // search them too.
                _reportData.Images.AddRange(sortedImageInfos);
            }
        }

        /// <summary>
        /// Returns true when some organ result has an object with this label and all of that
        /// organ's objects are valid. A single invalid object disqualifies the whole organ result
        /// for every label. A null organ list, or organs without objects, give false.
        /// </summary>
        private bool ExistAIData(IEnumerable<AIDiagResultPerOrganInfo> organDiagResults, AILabelEnum status)
        {
            if (organDiagResults == null) return false;
            foreach (var organ in organDiagResults)
            {
                if (organ.DetectedObjects == null)
                {
                    continue;
                }

                if (organ.DetectedObjects.Any(a => a.Label == status) && organ.DetectedObjects.All(d => IsValidDetectedObjectInfo(d)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An object is valid only if it has a LesionSize description whose JSON gives non-zero
        /// vertical and horizontal pixel lengths. Having no descriptions or no such entry makes it
        /// invalid. A JSON parse failure is not caught here.
        /// </summary>
        private bool IsValidDetectedObjectInfo(DetectedObjectInfo detectedObjectInfo)
        {
            if (detectedObjectInfo.Descriptions == null || !detectedObjectInfo.Descriptions.Any())
            {
                return false;
            }
            var description = detectedObjectInfo.Descriptions.FirstOrDefault(d => d.DescriptionType == EnumDescriptionType.LesionSize);
            if (description == null)
            {
                return false;
            }
            var lesionInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<AILesionSizeInfo>(description.Description);
            if (lesionInfo.VerticalLengthInPixel == 0 || lesionInfo.HorizontalLengthInPixel == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the line labelled with the given image index from both the description and the
        /// summary of the draft, and renumbers later lines through GetNewDescription. It does
        /// nothing without a draft, and skips either text when it is empty.
        /// </summary>
        public void RemoveDescription(int index)
        {
            if (_reportData == null || _reportData.NewReportInfo == null) return;
            if (_reportData.NewReportInfo.ElementValues != null)
            {
                if(_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
                {
                    var old = _reportData.NewReportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
                    if (!string.IsNullOrEmpty(old))
                    {
                        var newDescription = GetNewDescription(index, old);
                        _reportData.NewReportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(newDescription);
                    }
                }
                if(_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
                {
                    var old = _reportData.NewReportInfo.ElementValues[ElementTag.ReportSummary].GetValue().ToString();
                    if (!string.IsNullOrEmpty(old))
                    {
                        var newDescription = GetNewDescription(index, old);
                        _reportData.NewReportInfo.ElementValues[ElementTag.ReportSummary].SetValueWithValueChanged(newDescription);
                    }
                }
            }
        }
        /// <summary>
        /// Splits the text into CRLF lines and removes the first line that contains the translated
        /// ImageIndex format filled with index. Later lines whose label equals their own 1-based
        /// position are relabelled one lower. For example, lines labelled 1, 2, 3 with index 2
        /// become two lines labelled 1 and 2. With no match the text is rejoined unchanged, and any
        /// error returns the original text.
        /// </summary>
        private string GetNewDescription(int index, string description)
        {
            try
            {
                string descriptionStr = string.Empty;
                var imageIndexText = TranslateHelper.Translate("ImageIndex");
                var descriptions = System.Text.RegularExpressions.Regex.Split(description, "\\r\\n").ToList();
                var findIndex = descriptions.FindIndex(a => a.Contains(string.Format(imageIndexText, index)));
                if (findIndex >= 0)
                {
                    for (int i = findIndex + 1; i < descriptions.Count; i++)
                    {
                        if (descriptions[i].Contains(string.Format(imageIndexText, (i + 1))))
                        {
                            descriptions[i] = descriptions[i].Replace(string.Format(imageIndexText, (i + 1)), string.Format(imageIndexText, i));
                        }
                    }
                    descriptions.RemoveAt(findIndex);
                }
                descriptionStr = string.Join("\r\n", descriptions);
                return descriptionStr;
            }
            catch (Exception)
            {
                return description;
            }
        }
        /// <summary>
        /// Joins the lesion descriptions and summaries with CRLF. The descriptions are appended
        /// directly after any existing description text with no separator, while the summary
        /// replaces the existing one.
        /// </summary>
        private void SetAIReportInfo(IEnumerable<AIReportDescriptionInfo> aIReportDescriptionInfos)
        {
            var description = string.Join("\r\n", aIReportDescriptionInfos.Select(i => i.Description));
            var summary = string.Join("\r\n", aIReportDescriptionInfos.Select(i => i.Summary));
            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                var newDescription = _reportData.NewReportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString() + description;
                _reportData.NewReportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(newDescription);
            }
            else
            {
                _reportData.NewReportInfo.ElementValues.Add(ElementTag.ReportDescription, new TextElementValue(description));
            }
            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
            {
                _reportData.NewReportInfo.ElementValues[ElementTag.ReportSummary].SetValueWithValueChanged(summary);
            }
            else
            {
                _reportData.NewReportInfo.ElementValues.Add(ElementTag.ReportSummary, new TextElementValue(summary));
            }
        }

        /// <summary>
        /// A report stored with an integer age is converted to a text value holding the same
        /// number, or null text when the integer is null. Other age value types are left as they
        /// are.
        /// </summary>
        private void ChangePatientAgeToTextElementValue(ReportInfo reportInfo)
        {
            if (reportInfo.ElementValues.TryGetValue(ElementTag.PatientAge, out IElementValue elementValue))
            {
                if (elementValue is IntegerElementValue integerElementValue)
                {
                    var textElementValue = new TextElementValue(integerElementValue.Value?.ToString());
                    reportInfo.ElementValues.Remove(ElementTag.PatientAge);
                    reportInfo.ElementValues.Add(ElementTag.PatientAge, textElementValue);
                }
            }
        }

        /// <summary>
        /// Forwards list changes with this manager as the sender.
        /// </summary>
        private void ReportCollectionChangedCallback(object sender, CollectionChangedArgs<ReportInfo> collectionChangedArgs)
        {
            ReportInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// Copies a buffer onto each file image value whose resolved name, from GetImageName,
        /// exactly equals an ImageInfo name. Unmatched values keep their current buffer, and a null
        /// report is ignored.
        /// </summary>
        private void InitializeReportInfoImages(ReportInfo reportInfo, List<ImageInfo> imaageInfos)
        {
            if (reportInfo == null)
            {
                return;
            }

            var imageValues = reportInfo.GetAllFileImageValues();
            foreach (var imageValue in imageValues)
            {
                var imageName = GetImageName(imageValue);
                var imageInfo = imaageInfos.FirstOrDefault(i => i.Name == imageName);
                if (imageInfo != null)
                {
                    imageValue.ImageBuffer = imageInfo.ImageBuffer;
                }
            }
        }

        /// <summary>
        /// Works like the method above, but skips values whose Value is empty and downloads buffers
        /// for the unmatched ones. The download runs synchronously and uses the report's RecordId.
        /// Errors are logged.
        /// </summary>
        private void InitializeReportInfoImagesFromServer(ReportInfo reportInfo, List<ImageInfo> imageInfos)
        {
            try
            {
                if (reportInfo == null)
                {
                    return;
                }

                var allImages = reportInfo.GetAllFileImageValues().Where(i => !string.IsNullOrEmpty(i.Value));
                var noneImageInfoValues = new List<FileImageValue>();
                foreach (var imageValue in allImages)
                {
                    var imageName = GetImageName(imageValue);
                    var imageInfo = imageInfos.FirstOrDefault(i => i.Name == imageName);
                    if (imageInfo == null)
                    {
                        noneImageInfoValues.Add(imageValue);
                    }
                    else
                    {
                        imageValue.ImageBuffer = imageInfo.ImageBuffer;
                    }
                }

                DownloadReportImages(noneImageInfoValues,
                    reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString());
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"InitializeReportInfoImagesAsync error {e}");
            }
        }

        /// <summary>
        /// Local store query that compares the RecordId element text of each stored report.
        /// </summary>
        private IEnumerable<ReportInfo> GetLocalReports(string terminalRecordId)
        {
            var localReports = _localDataManager.GetMany<ReportInfo>(m =>
                m.ElementValues[ElementTag.RecordId].GetValue().ToString() == terminalRecordId);
            return localReports;
        }

        /// <summary>
        /// Creates a report with only the default template. InitializeDefaultElementValues or the
        /// adopt methods add its elements.
        /// </summary>
        private ReportInfo GenerateReportInfo()
        {
            var newReportInfo = new ReportInfo
            {
                Template = _reportTemplateManager.DefaultReportTemplate,
            };
            return newReportInfo;
        }

        /// <summary>
        /// Adds each element only when it is missing, so values in a cached or passed report are
        /// kept. The physician is also filled when the element is present but blank.
        /// PersonalComputer logins add hospital, birthday and obstetric fields, but return before
        /// any patient field when the report has no template. Other logins add the performing
        /// physician instead of those fields.
        /// </summary>
        private void InitializeDefaultElementValues(ReportInfo reportInfo, ExamRecord examRecord,
            PatientInfo patientInfo)
        {
            // Counts calendar years only. A birth year ten years before the current year gives
            // "10" whatever the month, and a missing patient or birthday gives an empty string.
            var age = (patientInfo == null || !patientInfo.Birthday.HasValue)
                ? string.Empty
                : (DateTime.Now.Year - patientInfo.Birthday.Value.Year).ToString();
            var gender = string.Empty;
            if (patientInfo != null && patientInfo.IsMale.HasValue)
            {
                // Gender is stored as the untranslated text "Male" or "Female", and stays empty
                // when unknown.
                gender = patientInfo.IsMale.Value ? "Male" : "Female";
            }

            var physician = GetCurrentUserName();

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.RecordId))
            {
                reportInfo.ElementValues.Add(ElementTag.RecordId, new TextElementValue(examRecord.Id));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ExamId))
            {
                reportInfo.ElementValues.Add(ElementTag.ExamId, new TextElementValue(examRecord.ExamId));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.CreateUserId))
            {
                reportInfo.ElementValues.Add(ElementTag.CreateUserId, new TextElementValue(_localDataManager.AccountId));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.CreateTime))
            {
                reportInfo.ElementValues.Add(ElementTag.CreateTime, new DateTimeElementValue(DateTime.Now));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.UpdateTime))
            {
                reportInfo.ElementValues.Add(ElementTag.UpdateTime, new DateTimeElementValue(DateTime.Now));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportType))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportType, new TextElementValue(ReportType.LocalReport.ToString()));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportPhysician))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportPhysician, new TextElementValue(physician));
            }
            else if (string.IsNullOrWhiteSpace(reportInfo.ElementValues[ElementTag.ReportPhysician].GetValue()
                .ToString()))
            {
                reportInfo.ElementValues[ElementTag.ReportPhysician].SetValue(physician);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportImages,
                    new ImageListElementValue(new List<IImageElementValue>()));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportDescription, new TextElementValue(string.Empty));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportSummary, new TextElementValue(string.Empty));
            }

            // LoginSource.PersonalComputer selects the fuller field set; every other login source
            // takes the else branch.
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                if (reportInfo.Template == null)
                {
                    return;
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.HospitalName))
                {
                    // An empty organization description gives an empty hospital name.
                    var hospitalName = string.IsNullOrEmpty(examRecord.OrgnizationDescription)
                        ? string.Empty
                        : examRecord.OrgnizationDescription;
                    reportInfo.ElementValues.Add(ElementTag.HospitalName, new TextElementValue(hospitalName));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientId))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientId, new TextElementValue(examRecord.PatientId));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientName))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientName, new TextElementValue(examRecord.PatientName));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientAge))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientAge, new TextElementValue(age.ToString()));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientGender))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientGender, new TextElementValue(gender));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientExamDate))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientExamDate, new DateTimeElementValue(examRecord.CreateTime));
                }

                var patientInfoPatientObInfo = patientInfo?.PatientObInfo;
                if (patientInfoPatientObInfo != null)
                {
                    if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientLMP))
                    {
                        if (patientInfoPatientObInfo.LMP.HasValue)
                        {
                            // The stored LMP and EDD values are converted to local time before
                            // they are put into the report.
                            var lmp = patientInfoPatientObInfo.LMP.Value.ToLocalTime();
                            reportInfo.ElementValues.Add(ElementTag.PatientLMP, new DateTimeElementValue(lmp));
                        }
                    }

                    if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientGA))
                    {
                        var gestationalAge = GetGestationAge(patientInfoPatientObInfo);
                        reportInfo.ElementValues.Add(ElementTag.PatientGA,
                            new TextElementValue(gestationalAge));
                    }

                    if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientEDD))
                    {
                        if (patientInfoPatientObInfo.EstimateDueDate.HasValue)
                        {
                            var edd = patientInfoPatientObInfo.EstimateDueDate.Value.ToLocalTime();
                            reportInfo.ElementValues.Add(ElementTag.PatientEDD, new DateTimeElementValue(edd));
                        }
                    }
                }

                // The birthday element is added even when the birthday is unknown, holding a null
                // date.
                if (!reportInfo.ElementValues
                    .ContainsKey(ElementTag.PatientBirthday))
                {
                    var patientBirthday = patientInfo?.Birthday;
                    reportInfo.ElementValues.Add(ElementTag.PatientBirthday, new DateTimeElementValue(patientBirthday));
                }
            }
            else
            {
                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientId))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientId, new TextElementValue(examRecord.PatientId));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientName))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientName, new TextElementValue(examRecord.PatientName));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientAge))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientAge, new TextElementValue(age.ToString()));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientPerfPhysician))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientPerfPhysician, new TextElementValue(physician));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientExamDate))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientExamDate, new DateTimeElementValue(examRecord.CreateTime));
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientGender))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientGender, new TextElementValue(gender));
                }
            }
        }

        /// <summary>
        /// Formats a total day count as weeks and days using translated unit words. For example, 45
        /// days gives "6" Week "3" Day, 14 gives "2" Week, 5 gives "5" Day, and 0 or a null age
        /// gives an empty string.
        /// </summary>
        private string GetGestationAge(PatientOBInfo patientObInfo)
        {
            var gestationalAge = patientObInfo.GestationalAge;
            var gestationAgeView = string.Empty;
            if (gestationalAge != null)
            {
                var totalDays = (int)gestationalAge;
                var week = totalDays / 7;
                var day = totalDays % 7;
                if (week == 0 && day != 0)
                {
                    gestationAgeView = $"{day}{TranslateHelper.Translate("Day")}";
                }
                else if (week != 0 && day == 0)
                {
                    gestationAgeView = $"{week}{TranslateHelper.Translate("Week")}";
                }
                else if (week != 0 && day != 0)
                {
                    gestationAgeView = $"{week}{TranslateHelper.Translate("Week")}{day}{TranslateHelper.Translate("Day")}";
                }
            }

            return gestationAgeView;
        }

        /// <summary>
        /// Reads the display name from the current account detail, which must be set.
        /// </summary>
        private string GetCurrentUserName()
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var accountDetail = accountManager.CurrentAccountDetail;
            return accountDetail.DisplayName;
        }

        /// <summary>
        /// Builds one ImageInfo per exam data, named by the exam data id and typed Remote. The
        /// buffer is set only when preview bytes exist, so entries can have a null buffer.
        /// </summary>
        private IEnumerable<ImageInfo> GetRemoteImages(IEnumerable<ExamData> examDatas)
        {
            var imageInfos = new List<ImageInfo>();
            foreach (var examData in examDatas)
            {
                var imageInfo = new ImageInfo();
                imageInfo.Name = examData.Id;
                imageInfo.Type = ImageType.Remote;
                if (examData.PreviewImageBytes != null)
                {
                    imageInfo.ImageBuffer = new ByteBuffer(examData.PreviewImageBytes);
                }

                imageInfos.Add(imageInfo);
            }

            return imageInfos;
        }

        /// <summary>
        /// Converts the record's local exam images into ImageInfo entries named by image id. The
        /// type is chosen by exact runtime type comparison, so any class other than the three
        /// listed stays Local.
        /// </summary>
        private IEnumerable<ImageInfo> GetLocalImages(string examRecordId)
        {
            var imageInfos = new List<ImageInfo>();
            var localImages = _localExamImageManager.GetLocalExamImageByExamRecordId(examRecordId, true);
            foreach (var localImage in localImages)
            {
                var type = localImage.GetType();
                var imageInfo = new ImageInfo()
                {
                    ImageBuffer = new ByteBuffer(localImage.ImageBytes),
                    Name = localImage.Id,
                    Type = ImageType.Local,
                };
                if (type == typeof(WorkSheetImage))
                {
                    imageInfo.Type = ImageType.WorkSheet;
                }
                else if (type == typeof(ObGraphImage))
                {
                    imageInfo.Type = ImageType.Ob;
                }
                else if (type == typeof(AIDiagnosisImage))
                {
                    imageInfo.Type = ImageType.AIDiagnosis;
                }

                imageInfos.Add(imageInfo);
            }

            return imageInfos;
        }

        /// <summary>
        /// Resolves the key used to match an image value, in order: its ExamDataId, else the name
        /// ImageMappingManager maps its Value to, else the Value itself.
        /// </summary>
        private string GetImageName(FileImageValue imageValue)
        {
            var examDataId = imageValue.ExamDataId;
            if (string.IsNullOrEmpty(examDataId))
            {
                examDataId = ImageMappingManager.GetImageName(imageValue.Value);
            }

            if (string.IsNullOrEmpty(examDataId))
            {
                examDataId = imageValue.Value;
            }

            return examDataId;
        }

        /// <summary>
        /// Loads the named cache file for the record, or returns null when the file does not exist.
        /// </summary>
        private ReportInfo GetReportCache(string examRecordId, string reportCacheFileName)
        {
            var terminalDownloadPath = Path.Combine(
                _platformManager.AccountIdFolder,
                "ExamRecords",
                examRecordId,
                ReportStorage.ReportFolder);
            var filePath = Path.Combine(terminalDownloadPath, reportCacheFileName);
            if (File.Exists(filePath))
            {
                var reportInfo = ReportInfoSerializer.DeSerialize(filePath);
                // The stored template reference is replaced by the loaded template with the same
                // Id, or by the default template when that Id is unknown.
                var folder = _reportTemplateManager.ReportTemplates.FirstOrDefault(t => t.Id == reportInfo.Template.Id);
                if (folder == null)
                {
                    folder = _reportTemplateManager.DefaultReportTemplate;
                }

                reportInfo.Template = folder;
                return reportInfo;
            }

            return null;
        }

        /// <summary>
        /// Acts only for PersonalComputer logins. A cleared selection empties the list at once, and
        /// any other selection queues a refill on the sequence executor.
        /// </summary>
        private void OnSelectedExamRecordChanged(object sender, EventArgs e)
        {
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                if (_examRecordManager.SelectedExamRecord == null)
                {
                    _reportInfos.Clear();
                }
                else
                {
                    _stopQueryRequest = true;
                    _queryReportSequenceExecutor.Add(GetReortInfos, _examRecordManager.SelectedExamRecord);
                }
            }
        }

        /// <summary>
        /// Runs on the sequence executor. It clears the list, then after each slow step checks that
        /// terminalRecord is still the selected record; if not, it stops early with the list partly
        /// filled or empty. It returns true in every case, errors included.
        /// </summary>
        private bool GetReortInfos(ExamRecord terminalRecord)
        {
            try
            {
                using (_reportInfos.LockOnCollectionChanged())
                {
                    _reportInfos.Clear();
                    if (terminalRecord == null || _examRecordManager.SelectedExamRecord != terminalRecord)
                    {
                        return true;
                    }
                    // Blocking server call; the selection may change while it runs, hence the
                    // check that follows.
                    var reports = _cloudClientManager.Report.NewGetReports(terminalRecord.Id);

                    if (_examRecordManager.SelectedExamRecord != terminalRecord)
                    {
                        return true;
                    }
                    var serverReportList = reports.ToList();
                    foreach (var serverReport in serverReportList)
                    {
                        if (_examRecordManager.SelectedExamRecord != terminalRecord)
                        {
                            return true;
                        }
                        if (serverReport.Template == null)
                        {
                            serverReport.Template = _reportTemplateManager.DefaultReportTemplate;
                        }
                    }

                    if (_examRecordManager.SelectedExamRecord != terminalRecord)
                    {
                        return true;
                    }
                    AddRangeReportInfo(serverReportList);
                    AddRangeReportInfo(GetLocalReports(terminalRecord.Id));
                    var noTemplateReportInfos = _reportInfos.Where(r => r.Template == null);
                    if (_examRecordManager.SelectedExamRecord != terminalRecord)
                    {
                        return true;
                    }
                    foreach (var noTemplateReportInfo in noTemplateReportInfos)
                    {
                        if (_examRecordManager.SelectedExamRecord != terminalRecord)
                        {
                            return true;
                        }
                        noTemplateReportInfo.Template = _reportTemplateManager.DefaultReportTemplate;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetReortInfos of record {terminalRecord?.Id} error {e}");
            }

            return true;
        }

        /// <summary>
        /// Fills the buffers of the report's image values. It first downloads values that have no
        /// buffer, then overrides them with preview images regenerated for the exam data whose ids
        /// are among the image names, when those previews have a buffer.
        /// </summary>
        public async Task UpdateRemoteImagesAsync(ReportInfo reportInfo, Action remoteImagesCompleted)
        {
            try
            {
                var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                var allFileImageValues = reportInfo.GetAllFileImageValues()
                    .Where(f => !string.IsNullOrEmpty(f.Value)).ToList();
                // Deferred query, evaluated again for each exam data that the filter below checks.
                var allImageNames = allFileImageValues.Select(GetImageName);
                var needDownloadedRemoteImageValues =
                    allFileImageValues.Where(i => i.ImageBuffer == null).ToList();
                if (needDownloadedRemoteImageValues.Any())
                {
                    await DownloadReportImagesAsync(needDownloadedRemoteImageValues, recordId);
                }

                var selectedExamDatas =
                    _examDataManager.ExamDatas.Where(d => allImageNames.Contains(d.Id));
                var remoteImages = await LocalImageCreator.Instance.GetRemoteImagesAsync(selectedExamDatas);
                foreach (var remoteImage in remoteImages)
                {
                    var imageValue = allFileImageValues.FirstOrDefault(i => GetImageName(i) == remoteImage.Name);
                    if (imageValue != null)
                    {
                        if (remoteImage != null && remoteImage.ImageBuffer != null)
                        {
                            imageValue.ImageBuffer = remoteImage.ImageBuffer;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Download report remote images error {e}");
            }
            finally
            {
                // The callback runs in every case, so the caller is notified even after a failure.
                remoteImagesCompleted?.Invoke();
            }
        }

        /// <summary>
        /// Adds the report only when it belongs to the selected record, so reports of other records
        /// never enter the list.
        /// </summary>
        private void AddReportInfo(ReportInfo reportInfo)
        {
            if (_examRecordManager.SelectedExamRecord != null &&
                reportInfo.ElementValues.TryGetValue(ElementTag.RecordId, out IElementValue recordId) &&
                recordId.GetValue().ToString() == _examRecordManager.SelectedExamRecord.Id)
            {
                _reportInfos.Add(reportInfo);
            }
        }

        /// <summary>
        /// Applies the same selected-record filter as AddReportInfo to each report.
        /// </summary>
        private void AddRangeReportInfo(IEnumerable<ReportInfo> reportInfos)
        {
            foreach (var reportInfo in reportInfos)
            {
                if (_examRecordManager.SelectedExamRecord != null &&
                    reportInfo.ElementValues.TryGetValue(ElementTag.RecordId, out IElementValue recordId) &&
                    recordId.GetValue().ToString() == _examRecordManager.SelectedExamRecord.Id)
                {
                    _reportInfos.Add(reportInfo);
                }
            }
        }

        /// <summary>
        /// Removes the report only when it belongs to the selected record.
        /// </summary>
        private void RemoveReportInfo(ReportInfo reportInfo)
        {
            if (_examRecordManager.SelectedExamRecord != null &&
                reportInfo.ElementValues.TryGetValue(ElementTag.RecordId, out IElementValue recordId) &&
                recordId.GetValue().ToString() == _examRecordManager.SelectedExamRecord.Id)
            {
                _reportInfos.Remove(reportInfo);
            }
        }

        protected override void OnDisposeManagedResource()
        {
            // Detaches the handler attached in the constructor.
            _examRecordManager.SelectedExamRecordChanged -= OnSelectedExamRecordChanged;
        }

        /// <summary>
        /// Prunes unused values, which changes the passed report, then creates the record's report
        /// folder if needed. It serializes to ReportCache.json, or to AIAdoptReportCache.json when
        /// isAdoptedAIReportCache is set. Errors are logged.
        /// </summary>
        private void SaveReportCache(ReportInfo reportInfo, bool isAdoptedAIReportCache)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);
                var terminalRecordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                var terminalDownloadPath = Path.Combine(
                    platformManager.AccountIdFolder,
                    "ExamRecords",
                    terminalRecordId,
                    ReportStorage.ReportFolder);
                if (!Directory.Exists(terminalDownloadPath))
                {
                    Directory.CreateDirectory(terminalDownloadPath);
                }

                string filePath = Path.Combine(terminalDownloadPath, ReportCacheFileName);
                if (isAdoptedAIReportCache)
                {
                    filePath = Path.Combine(terminalDownloadPath, AIAdoptReportCacheFileName);
                }
                ReportInfoSerializer.Serialize(filePath, reportInfo);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SaveReportCache error {e}");
            }
        }

        /// <summary>
        /// Deletes the named cache file of recordId. A missing folder means there is nothing to
        /// delete, and errors are logged.
        /// </summary>
        private void CleanReportCache(string recordId, string reprotCacheFileName)
        {
            try
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                var terminalDownloadPath = Path.Combine(
                    platformManager.AccountIdFolder,
                    "ExamRecords",
                    recordId,
                    ReportStorage.ReportFolder);
                if (!Directory.Exists(terminalDownloadPath))
                {
                    return;
                }

                var filePath = Path.Combine(terminalDownloadPath, reprotCacheFileName);
                FileHelper.DeleteFile(filePath);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CleanReportCache exception: {e}");
            }
        }

        /// <summary>
        /// Merges the AI adopt cache into reportInfo. The cached description is appended on a new
        /// line unless it is already contained, and the cached images are appended to the report
        /// images. It relies on ReportDescription and ReportImages being present in reportInfo,
        /// which InitializeDefaultElementValues adds.
        /// </summary>
        private void AdoptAIDescriptionAndImages(ReportInfo reportInfo, string examRecordId)
        {
            var adoptAIReportInfo = GetReportCache(examRecordId, AIAdoptReportCacheFileName);
            if (adoptAIReportInfo == null)
            {
                return;
            }
            if (adoptAIReportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                var descText = adoptAIReportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
                var oldDescText = reportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
                if (!oldDescText.Contains(descText))
                {
                    oldDescText = oldDescText + "\r\n" + descText;
                }
                reportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(oldDescText);
            }

            if (adoptAIReportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
            {
                var adoptAIImages = adoptAIReportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                var originImages =
                    reportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                foreach (var imageElementValue in adoptAIImages.Value)
                {
                    originImages.AddValue(imageElementValue);
                }
            }
        }

        /// <summary>
        /// Drops the draft. Afterwards, AI adoptions go to the AI adopt cache, and
        /// InitializeReportDataFromServer and RemoveDescription return at once.
        /// </summary>
        public void RestReportData()
        {
            _reportData = null;
        }


    }
}
