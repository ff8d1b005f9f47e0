/*
 * Builds and maintains the exam report for the selected exam record. InitializeReportData
 * assembles the report being edited (_reportData) from a caller's report, a draft cache file or a
 * new default-template report, then fills missing element values from the exam record and patient
 * and attaches local and remote images. InitializeReportDataFromServer is the second step: on PC,
 * for a freshly generated report, it writes description, summary and images from AI diagnosis
 * results, either through the carotid generator or through the breast-style path in this class.
 * Separately, the observable _reportInfos list holds the reports of the selected record, loaded
 * from the cloud and from local storage, and every add or remove is filtered by the record id.
 * Drafts live as cache files under the account folder per record, and SaveReport stores a report
 * locally and then deletes its draft.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Alsaren.IUS.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Report.Models;
using Alsaren.vCloud.Common.Storage;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;
using System.Collections.Concurrent;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Protocol.Infrastructures.CommonClass;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    /// <summary>
    /// Gets every collaborator from AppManager in the constructor. The state shared across methods
    /// is _reportData (the report being edited), _reportInfos (the list shown for the selected
    /// record) and the three description lists that the AI step rebuilds on each run.
    /// </summary>
    public class NewReportManager : ClientManager, INewReportManager
    {
        /// <summary>
        /// Forwarded from the NotificationList through ReportCollectionChangedCallback, so it fires
        /// for every change to _reportInfos, clears included.
        /// </summary>
        public event EventHandler<CollectionChangedArgs<ReportInfo>> ReportInfosCollectionChanged;

        /// <summary>
        /// Raised at most once per AI generation run, after the loop, when at least one AI image
        /// came back with DownLoadFail; the event args are null.
        /// </summary>
        public event EventHandler NotifyImageLoadFailed;
        /// <summary>
        /// Created in the constructor with this manager passed in; LoadDataBeforeShowMainPage calls
        /// its InitializeReports.
        /// </summary>
        public NewReportUploader ReportUploader
        {
            get
            {
                return _reportUploader;
            }
        }

        public IEnumerable<ReportInfo> ReportInfos
        {
            get
            {
                return _reportInfos;
            }
        }

        /// <summary>
        /// Null until InitializeReportData finishes without error, and null again after
        /// RestReportData; several public methods dereference it and so need it set first.
        /// </summary>
        public ReportData ReportData
        {
            get
            {
                return _reportData;
            }
        }

        public ICarotidReportGenerator CarotidReportGenerator
        {
            get
            {
                return _carotidReportGenerator;
            }
        }

        /// <summary>
        /// Null until the AI path calls GetAIReportSelectResult; it is overwritten on each AI
        /// generation run.
        /// </summary>
        public ReportAISelectResult ReportAISelectResult
        {
            get
            {
                return _reportAISelectResult;
            }
        }
        /// <summary>
        /// Two separate drafts per record: ReportCacheFileName holds the edited report, while
        /// AIAdoptReportCacheFileName holds AI descriptions that AdoptAIDiagnosisDescription
        /// adopted when no report was open.
        /// </summary>
        private const string ReportCacheFileName             = "ReportCache.json";
        private const string AIAdoptReportCacheFileName      = "AIAdoptReportCache.json";
        private readonly        IUIManager               _uiManager;
        private readonly        IAIDiagnosisManager      _aiDiagnosisManager;
        private readonly        IAccountManager          _accountManager;
        private readonly        IPlatformManager         _platformManager;
        private readonly        IvCloudClientManager     _cloudClientManager;
        private NotificationList<ReportInfo>             _reportInfos;
        private readonly        IReportTemplateManager   _reportTemplateManager;
        private readonly        IExamRecordManager       _examRecordManager;
        private readonly        ILocalDataManager        _localDataManager;
        private readonly        IExamDataManager         _examDataManager;
        private readonly        ILocalExamImageManager   _localExamImageManager;
        private readonly        ISystemManager           _systemManager;
        /// <summary>
        /// Read from the system manager under the key "AIDiagnosis"; InitializeAIDiagnosReportInfo
        /// checks it for null and for a true Value before running.
        /// </summary>
        private readonly        BoolParameter            _aiDiagnosis;
        private readonly        CarotidReportGenerator   _carotidReportGenerator;
        /// <summary>
        /// RemoveUnusedElementValues keeps these tags even when the template does not use them, so
        /// identity and bookkeeping values such as the record id and times survive saving. A tag
        /// left out of this list is stripped on save unless the template references it.
        /// </summary>
        private readonly        IEnumerable<ElementTag>  _definedElementTags = new List<ElementTag>()
                                                                               {
                                                                                   ElementTag.RecordId,
                                                                                   ElementTag.ExamId,
                                                                                   ElementTag.CreateUserId,
                                                                                   ElementTag.CreateTime,
                                                                                   ElementTag.UpdateTime,
                                                                                   ElementTag.ReportType,
                                                                                   ElementTag.ReportPhysician,
                                                                                   ElementTag.PatientExamDate,
                                                                                   ElementTag.AIIndexFlag,
                                                                                   ElementTag.EditReporttime
                                                                               };
        /// <summary>
        /// Replaced as a whole by InitializeReportData and cleared by RestReportData; the carotid
        /// generator is handed the same instance each time.
        /// </summary>
        private                 ReportData                      _reportData;
        private readonly        NewReportUploader               _reportUploader;
        /// <summary>
        /// OnSelectedExamRecordChanged queues GetReortInfos on this executor, one call per
        /// selection change, passing the newly selected record.
        /// </summary>
        private readonly        SequenceExecutor<ExamRecord>    _queryReportSequenceExecutor = new SequenceExecutor<ExamRecord>("QueryReports");
        /// <summary>
        /// Refreshed from the current account's SignatureImageToken at the start of each report
        /// initialization. InitializeDefaultElementValues then writes it into the DigitalSignature
        /// element, so it has to be set before that call.
        /// </summary>
        private                 string                          signitureToken               = "";
        private                 bool                            _stopQueryRequest;
        /// <summary>
        /// Rebuilt on each AI generation run: the lists are cleared, then each description goes to
        /// descriptionInfoLeft or descriptionInfoReght by the breast location position text, or to
        /// descriptionInfoOther when there is no such position.
        /// </summary>
        private                 List<AIReportDescriptionInfo>   descriptionInfoLeft  = new List<AIReportDescriptionInfo>();
        private                 List<AIReportDescriptionInfo>   descriptionInfoReght = new List<AIReportDescriptionInfo>();
        private                 List<AIReportDescriptionInfo>   descriptionInfoOther = new List<AIReportDescriptionInfo>();
        /// <summary>
        /// Copied from examRecord.HasCarotid3D in InitializeReportDataFromServer. It decides
        /// whether generation, description removal and image-loaded notifications go to the carotid
        /// generator or to this class's own AI text code.
        /// </summary>
        private                 bool                            _carotidAIDiagnosis;
        private                 ReportAISelectResult            _reportAISelectResult;

        /// <summary>
        /// Resolves collaborators through AppManager, so those managers must be registered before
        /// this one is built. The record-changed subscription made here is removed in
        /// OnDisposeManagedResource.
        /// </summary>
        public NewReportManager()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _aiDiagnosisManager = AppManager.Instance.GetManager<IAIDiagnosisManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            // The list is created with ReportCollectionChangedCallback, so each change is
            // re-raised as ReportInfosCollectionChanged from this manager.
            _reportInfos = new NotificationList<ReportInfo>(ReportCollectionChangedCallback, 4);
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _aiDiagnosis = _systemManager.GetParameter<BoolParameter>("AIDiagnosis");
            _examRecordManager.SelectedExamRecordChanged += OnSelectedExamRecordChanged;
            _reportUploader = new NewReportUploader(this);
            _carotidReportGenerator = new CarotidReportGenerator();
        }

        /// <summary>
        /// Only raises PreviewReportClosed with the record id; nothing in this class changes.
        /// </summary>
        public void PreviewReportClose(string recordId)
        {
            PreviewReportClosed?.Invoke(this, recordId);
        }
        /// <summary>
        /// Appends an AI description to the report's description text. When a report is open
        /// (_reportData.NewReportInfo), the open report is changed in memory. Otherwise the adopt
        /// cache of the exam's record is loaded, or a new report is created, and the result is
        /// written back to that cache. The duplicate check is a substring test: with "A" stored,
        /// adopting "B" gives "A\r\nB", and adopting "A" again leaves the text unchanged, though
        /// the value is still set.
        /// </summary>
        public void AdoptAIDiagnosisDescription(ExamData examData, string description)
        {
            try
            {
                bool isNewRportInfo = false;
                ReportInfo reportInfo = _reportData?.NewReportInfo;
                if (reportInfo == null)
                {
                    // The flag means the text goes to the adopt cache file rather than to the open
                    // report; it also decides whether anything is written to disk at the end.
                    isNewRportInfo = true;
                    reportInfo = GetReportCache(examData.ExamRecordId, AIAdoptReportCacheFileName);
                    if (reportInfo == null)
                    {
                        reportInfo = GenerateReportInfo();
                        // SaveReportCache builds the cache folder from the RecordId element, so a
                        // new report needs it before it is saved.
                        reportInfo.ElementValues.Add(ElementTag.RecordId, new TextElementValue(examData.ExamRecordId));
                    }
                }
                // A report that has no description element gets one holding just this description,
                // with no newline in front.
                if (reportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
                {
                    string newDescription = reportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
                    if (!newDescription.Contains(description))
                    {
                        newDescription = newDescription + "\r\n" + description;
                    }
                    reportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(newDescription);
                }
                else
                {
                    reportInfo.ElementValues.Add(ElementTag.ReportDescription, new TextElementValue(description));
                }
                if (isNewRportInfo)
                {
                    // Only cache-backed reports are written to disk; changes to an open report
                    // stay in memory until the editor saves or caches it.
                    SaveReportCache(reportInfo, true);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("AdoptAIDiagnosisDescription error {0}", ex));
            }
        }

        /// <summary>
        /// Builds one ReportData for each given report of a record without touching _reportData or
        /// the carotid generator. Local and remote images are gathered once and added to every
        /// ReportData. Each entry has IsNewGeneratedReportInfo false, so none of them leads to AI
        /// generation. On an exception the entries built so far are returned.
        /// </summary>
        public List<ReportData> GetRerportDataByRecordsAnReportsInfo(ExamRecord examRecord, List<ReportInfo> reportInfos)
        {
            List<ReportData> reportDatas = new List<ReportData>();
            try
            {
                if (examRecord == null)
                {
                    return reportDatas;
                }
                // Prefers the exam datas already loaded and fetches by record id only when none
                // are loaded. When the loaded ones belong to another record the list becomes
                // empty; it is not fetched again.
                List<ExamData> examDatas = _examDataManager.ExamDatas.ToList();
                if (examDatas.Count == 0)
                {
                    examDatas = _examDataManager.GetExamDatasByExamRecordId(examRecord.Id).ToList();
                }
                if (examDatas.All(d => d.ExamRecordId != examRecord.Id))
                {
                    examDatas = new List<ExamData>();
                }
                // Set before InitializeDefaultElementValues runs in the loop, which writes the
                // token into each report's DigitalSignature element.
                signitureToken              = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.SignatureImageToken;
                PatientInfo patientInfo     = examDatas.FirstOrDefault()?.PatientInfo;
                // Only exam datas that carry preview bytes become the report's ExamDatas; the
                // remote image lookup below still uses the full list.
                List<ExamData> previewDatas = examDatas.Where(c => c.PreviewImageBytes != null && c.PreviewImageBytes.Count() != 0)?.ToList();
                // Local images are added before remote ones. Name lookups later take the first
                // match, so a local image wins over a remote image with the same name.
                IEnumerable<ImageInfo> localReportImages  = GetLocalImages(examRecord.Id);
                IEnumerable<ImageInfo> remoteReportImages = GetRemoteImages(examDatas, examRecord.Id);
                bool isNewGeneratedReportInfo = false;
                foreach (var reportInfo in reportInfos)
                {
                    // Runs before the defaults so that an integer PatientAge from stored data
                    // becomes text; InitializeDefaultElementValues adds a text age only when the
                    // tag is missing.
                    ChangePatientAgeToTextElementValue(reportInfo);
                    InitializeDefaultElementValues(reportInfo, examRecord, patientInfo);
                    ReportData reportData = new ReportData()
                    {
                        NewReportInfo                   = reportInfo,
                        ExamDatas                       = previewDatas,
                        IsNewGeneratedReportInfo        = isNewGeneratedReportInfo,
                    };
                    reportData.Images.AddRange(localReportImages);
                    reportData.Images.AddRange(remoteReportImages);
                    // Fills image buffers for every file image value of the report and may
                    // download missing images synchronously on this thread.
                    InitializeReportInfoImagesFromServer(reportData.NewReportInfo, reportData.Images);
                    reportDatas.Add(reportData);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("InitializeReportData error {0}", ex));
            }
            return reportDatas;
        }

        /// <summary>
        /// Sets up _reportData for editing. The source is the caller's report if one is given, else
        /// the record's draft cache, else a new default-template report. Only the last case sets
        /// IsNewGeneratedReportInfo, and that flag later lets InitializeReportDataFromServer run AI
        /// generation. Call this before InitializeReportDataFromServer, RemoveDescription and
        /// CheckLoadAIReportData, all of which read _reportData. Errors are logged, and _reportData
        /// keeps its previous value if the failure happens before it is assigned.
        /// </summary>
        public void InitializeReportData(ExamRecord examRecord, ReportInfo reportInfo = null)
        {
            try
            {
                if (examRecord == null)
                {
                    return;
                }

                // Same exam data choice as GetRerportDataByRecordsAnReportsInfo: loaded data
                // first, a fetch only when none are loaded, and an empty list when the loaded data
                // is for another record.
                List<ExamData> examDatas = _examDataManager.ExamDatas.ToList();
                if (examDatas.Count == 0)
                {
                    examDatas = _examDataManager.GetExamDatasByExamRecordId(examRecord.Id).ToList();
                }

                if (examDatas.All(d => d.ExamRecordId != examRecord.Id))
                {
                    examDatas = new List<ExamData>();
                }
                signitureToken              = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.SignatureImageToken;
                PatientInfo patientInfo     = examDatas.FirstOrDefault()?.PatientInfo;
                bool isNewGeneratedReportInfo = false;

                if (reportInfo == null)
                {
                    ReportInfo cache = GetReportCache(examRecord.Id, ReportCacheFileName);
                    if (cache == null)
                    {
                        // Reports from the cache or the caller keep their content and are never
                        // regenerated from AI results.
                        isNewGeneratedReportInfo = true;
                        reportInfo = GenerateReportInfo();
                    }
                    else
                    {
                        reportInfo = cache;
                    }
                }

                // The age conversion has to come before the defaults, since the defaults only add
                // a text age when the tag is missing.
                ChangePatientAgeToTextElementValue(reportInfo);
                InitializeDefaultElementValues(reportInfo, examRecord, patientInfo);

                List<ExamData> previewDatas     = examDatas.Where(c => c.PreviewImageBytes != null && c.PreviewImageBytes.Count() != 0)?.ToList();
                ReportData     reportData       = new ReportData()
                {
                    NewReportInfo            = reportInfo,
                    ExamDatas                = previewDatas,
                    IsNewGeneratedReportInfo = isNewGeneratedReportInfo,
                };
                IEnumerable<ImageInfo> localReportImages  = GetLocalImages(examRecord.Id);
                IEnumerable<ImageInfo> remoteReportImages = GetRemoteImages(examDatas, examRecord.Id);
                reportData.Images.AddRange(localReportImages);
                reportData.Images.AddRange(remoteReportImages);
                // _reportData is assigned before the image step, so a failure there leaves a
                // usable report without image buffers; the carotid generator gets the same object.
                _reportData = reportData;
                _carotidReportGenerator.SetReportData(reportData);
                InitializeReportInfoImagesFromServer(_reportData.NewReportInfo, reportData.Images);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("InitializeReportData error {0}", ex));
            }
        }

        /// <summary>
        /// The second step after InitializeReportData. It returns early when there is no report
        /// data or no exam datas, or when the exam datas mix images with and without ImageLocation.
        /// Otherwise, on PC with a freshly generated report, it runs carotid generation
        /// (HasCarotid3D) or the AI diagnosis path. It then resolves image buffers and raises
        /// DataUpdated.
        /// </summary>
        public void InitializeReportDataFromServer(ExamRecord     examRecord)
        {
            try
            {
                if (_reportData == null)
                {
                    return;
                }

                if (_reportData.ExamDatas == null || _reportData.ExamDatas.Count==0)
                {
                    Logger.WriteLineError("NewReportManager:_reportData.ExamDatas is null");
                    return;
                }
                // Consistency check: every exam data must match the first in whether ImageLocation
                // is null. For example, if the first has a location and the third has none, the
                // method returns before any generation or DataUpdated.
                ImageLocationInfo imageLocationInfo = _reportData.ExamDatas[0].ImageLocation;
                foreach (var item in _reportData.ExamDatas)
                {
                    if (imageLocationInfo == null)
                    {
                        if (item.ImageLocation != null)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (item.ImageLocation == null)
                        {
                            return;
                        }
                    }
                        
                }
                // Set here and nowhere else, so RemoveDescription and GetNewDescription act on the
                // record most recently passed to this method.
                _carotidAIDiagnosis = examRecord.HasCarotid3D;
                if (!_reportData.ExamDatas.Any())
                {
                    var examDatas = _examDataManager.GetExamDatasByExamRecordId(examRecord.Id).ToList();
                    _reportData.ExamDatas = examDatas;
                    IEnumerable<ImageInfo> remoteReportImages = GetRemoteImages(examDatas, examRecord.Id);
                    _reportData.Images.AddRange(remoteReportImages);
                    if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.PatientAge))
                    {
                        var age = _reportData.NewReportInfo.ElementValues[ElementTag.PatientAge] as TextElementValue;
                        if (age != null)
                        {
                            PatientInfo patientInfo = examDatas.FirstOrDefault()?.PatientInfo;
                            if (patientInfo != null)
                            {
                                age.Value = patientInfo.Birthday.HasValue ? GetAge(patientInfo.Birthday.Value).ToString() : string.Empty;
                            }
                        }
                    }
                }
                // AI text is generated only on PC and only for a report that is still flagged as
                // freshly generated; the non-carotid path clears the flag when its main branch
                // runs, so a second call does not repeat it.
                if (_platformManager.OSType == OSType.PC && _reportData.IsNewGeneratedReportInfo)
                {
                    if (_carotidAIDiagnosis)
                    {
                        _carotidReportGenerator.Initialize();
                    }
                    else
                    {
                        InitializeAIDiagnosReportInfo(examRecord);
                    }
                }
                // Runs after generation so the image values added by the AI step are resolved
                // against _reportData.Images, which that step extends.
                InitializeReportInfoImagesFromServer(_reportData.NewReportInfo, _reportData.Images);
                // Raised only after every change above, so listeners see the finished report,
                // images included.
                _reportData.RaiseDataUpdated();
                if (_carotidAIDiagnosis)
                {
                    _carotidReportGenerator.RaiseImageLoaded();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("InitializeReportDataAsync error {0}", ex));
            }
        }
        /// <summary>
        /// Fills buffers for a given report from its record's local images plus images built from
        /// the currently loaded ExamDatas. It only matches existing images by exact name and never
        /// downloads; values with no match keep their current buffer.
        /// </summary>
        public void InitializeReportInfoImages(ReportInfo reportInfo)
        {
            try
            {
                string recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                List<ImageInfo> localImageInfos = GetLocalImages(recordId).ToList();
                IEnumerable<ImageInfo> remoteImageInfos = GetRemoteImages(_examDataManager.ExamDatas);
                localImageInfos.AddRange(remoteImageInfos);
                InitializeReportInfoImages(reportInfo, localImageInfos);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("InitializeReportInfoImages error {0}", ex));
            }
        }
        /// <summary>
        /// Saves a report to local storage. First the unused tags are stripped from the passed
        /// object. A ReportType that does not parse ends the method quietly: nothing is stored and
        /// the draft stays. A remote report becomes a new local report with a fresh id. A local
        /// report replaces its earlier stored version with the same id. The update time is then
        /// stamped, the report is stored, added to the list if autoAdd is set and it belongs to the
        /// selected record, and the record's draft cache is deleted.
        /// </summary>
        public void SaveReport(ReportInfo reportInfo, bool autoAdd = true)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);
                string terminalRecordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();

                Managers.vCloudClient.ReportType reportType;
                // remote report is changed to local report
                if (!Enum.TryParse(reportInfo.ElementValues[ElementTag.ReportType].GetValue().ToString(), out reportType))
                {
                    return;
                }

                if (reportType == Managers.vCloudClient.ReportType.RemoteReport)
                {
                    reportInfo.ElementValues[ElementTag.ReportType].SetValue(Managers.vCloudClient.ReportType.LocalReport);
                    // The fresh id keeps the local copy separate from the remote report it came
                    // from, which stays in _reportInfos under its old id.
                    reportInfo.Id                                          = IdHelper.Generate<string>();
                }
                else
                {
                    // Removing the earlier entry from both the list and the store before storing
                    // stops the list from showing two entries with the same id.
                    ReportInfo r = _reportInfos.FirstOrDefault(info => info.Id == reportInfo.Id);
                    if (r != null)
                    {
                        RemoveReportInfo(r);
                        _localDataManager.Delete(r);
                    }
                }
                reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
                _localDataManager.Store(reportInfo);
                if (autoAdd)
                {
                    AddReportInfo(reportInfo);
                }

                // The draft is deleted only once storing has succeeded; an exception earlier in
                // the method leaves the cache file in place.
                CleanReportCache(terminalRecordId);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("SaveReport error {0}", ex));
            }
        }

        /// <summary>
        /// Swaps the list entry that has the same id for the new report. Nothing is written to
        /// local storage, and the new report is added only if its RecordId matches the selected
        /// record.
        /// </summary>
        public void UpdateRemoteReportInfo(ReportInfo newReportInfo)
        {
            try
            {
                ReportInfo r = _reportInfos.FirstOrDefault(info => info.Id == newReportInfo.Id);
                if (r != null)
                {
                    RemoveReportInfo(r);
                }
                AddReportInfo(newReportInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("UpdateRemoteReportInfo error {0}", ex));
            }
        }
        public void ClearCache()
        {
        }
        /// <summary>
        /// Deletes every element value whose tag is neither in _definedElementTags nor returned by
        /// the template's GetAllTags. The pairs are copied with ToList before the removals, so the
        /// dictionary is not changed while it is being enumerated. A null template throws inside
        /// the try, and the values are left as they were.
        /// </summary>
        public void RemoveUnusedElementValues(ReportInfo reportInfo)
        {
            try
            {
                IEnumerable<ElementTag> usedTags = reportInfo.Template.GetAllTags();
                foreach (var kv in reportInfo.ElementValues.Where(v => !_definedElementTags.Contains(v.Key) && !usedTags.Contains(v.Key)).ToList())
                {
                    reportInfo.ElementValues.Remove(kv.Key);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("RemoveUnusedElementValues for report info {0}", ex));
            }
        }

        /// <summary>
        /// Removes the report from the store first and then from the list; the list removal happens
        /// only when the report belongs to the selected record.
        /// </summary>
        public void DeleteLocalReport(ReportInfo reportInfo)
        {
            try
            {
                _localDataManager.Delete(reportInfo);
                RemoveReportInfo(reportInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("DeleteLocalReport error {0}", ex));
            }
        }

        /// <summary>
        /// Deletes every stored report whose RecordId text equals the given id, by passing an
        /// expression to the local data manager. _reportInfos is not changed, so a caller showing
        /// the list must refresh it.
        /// </summary>
        public void DeleteLocalReports(string     terminalRecordId)
        {
            Expression<Func<ReportInfo, bool>> exp = m => (m.ElementValues[ElementTag.RecordId].GetValue().ToString() == terminalRecordId);
            _localDataManager.Delete(exp);
        }
        /// <summary>
        /// The public overload always writes the edit draft (ReportCacheFileName), never the adopt
        /// cache.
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
        /// Runs the cleanup on a thread-pool task. The selected record is read inside the task, so
        /// the record selected when the task runs is the one cleaned, and nothing happens when none
        /// is selected.
        /// </summary>
        public async Task CleanReportCacheAsync()
        {
            try
            {
                await Task.Run(() =>
                                 {
                                     ExamRecord selectedExamRecord = _examRecordManager.SelectedExamRecord;
                                     if (selectedExamRecord != null)
                                     {
                                         CleanReportCache(selectedExamRecord.Id);
                                     }
                                 });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("CleanReportCacheAsync error {0}", ex));
            }
        }

        /// <summary>
        /// Removes the stored UploadInfo whose key is the terminal record id.
        /// </summary>
        public void DeleteUploadInfo(string terminalRecordId)
        {
            _localDataManager.Delete<UploadInfo>(terminalRecordId);
        }
        /// <summary>
        /// Fetches the record's reports from the cloud and gives any report without a template the
        /// default template. On an exception it logs and returns an empty list, so callers cannot
        /// tell a failure from a record with no reports.
        /// </summary>
        public async Task<IEnumerable<ReportInfo>> GetServerReports(string terminalRecordId)
        {
            try
            {
                IEnumerable<ReportInfo> reportInfos = await _cloudClientManager.Report.NewGetReportsAsync(terminalRecordId);
                List<ReportInfo> reports = reportInfos.ToList();
                foreach (var r in reports)
                {
                    if (r.Template == null)
                    {
                        r.Template = _reportTemplateManager.DefaultReportTemplate;
                    }
                }
                return reports;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetServerReports of record {0} error {1}", terminalRecordId, ex));
            }
            return new List<ReportInfo>();
        }

        /// <summary>
        /// Rebuilds _reportInfos for a record inside the scope returned by LockOnCollectionChanged,
        /// and that scope spans the awaited server call. Server reports are added before local
        /// ones, and AddRangeReportInfo drops any report not belonging to the selected record.
        /// </summary>
        public async Task GetReortInfosAsync(string     recordId)
        {
            try
            {
                using (_reportInfos.LockOnCollectionChanged())
                {
                    _reportInfos.Clear();
                    AddRangeReportInfo(await GetServerReports(recordId));
                    AddRangeReportInfo(GetLocalReports(recordId));
                    foreach (var r in _reportInfos.Where(r => r.Template == null))
                    {
                        r.Template = _reportTemplateManager.DefaultReportTemplate;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetReortInfosAsync of record {0} error {1}", recordId, ex));
            }
        }
        /// <summary>
        /// Resolves each image value through the local RemoteImage store first, keyed as record id,
        /// "|", image name; for example "R1" and "D7-2" give "R1|D7-2". On a hit the stored bytes
        /// become the buffer. On a miss the image is downloaded from the value's URL and kept for
        /// next time. An exception stops the loop, leaving the remaining values untouched.
        /// </summary>
        public async Task DownloadReportImagesAsync(IEnumerable<FileImageValue> imageValues, string recordId)
        {
            try
            {
                foreach (var imageValue in imageValues)
                {
                    string imageName = GetImageName(imageValue);
                    RemoteImage image = _localDataManager.Get<RemoteImage>(recordId + "|" + imageName);
                    if (image == null)
                    {
                        string url = imageValue.Value;
                        byte[] buffer = await _cloudClientManager.Report.GetFileAsync(url);
                        if (buffer != null && buffer.Length != 0)
                        {
                            imageValue.ImageBuffer = new ByteBuffer(buffer);
                            image = new RemoteImage()
                            {
                                TerminalDataId = imageName,
                                TerminalRecordId = recordId,
                                ImageBytes = buffer,
                            };
                        }
                        _localDataManager.Store(image);
                    }
                    else
                    {
                        imageValue.ImageBuffer = new ByteBuffer(image.ImageBytes);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("DownloadRemoteImagesAsync Error:{0}", ex));
            }
        }
        /// <summary>
        /// Forwards to the uploader; the null check covers a manager whose constructor did not
        /// complete.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            _reportUploader?.InitializeReports();
        }

        public string GetReportUrl()
        {
            return _cloudClientManager.Report.GetReportUrl();
        }

        /// <summary>
        /// Downloads each preview image by its Name in order and returns the buffers. On an
        /// exception it returns what was fetched so far, and a null buffer from the client is added
        /// as is.
        /// </summary>
        public async Task<IEnumerable<byte[]>> GetReportPreviewImagesAsync(ReportInfo reportInfo)
        {
            List<byte[]> imageSources = new List<byte[]>();
            try
            {
                foreach (var image in reportInfo.PreviewImages)
                {
                    byte[] buffer = await _cloudClientManager.Report.GetFileAsync(image.Name);
                    imageSources.Add(buffer);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetReportPreviewImagesAsync error {0}", ex));
            }
            return imageSources;
        }
        /// <summary>
        /// Synchronous twin of DownloadReportImagesAsync, called by
        /// InitializeReportInfoImagesFromServer for values with no matching image. Unlike the async
        /// version, a value that already has a buffer is not downloaded; its bytes are written to
        /// the local store under the same record and name key so later lookups find them.
        /// </summary>
        private void DownloadReportImages(IEnumerable<FileImageValue> imageValues, string recordId)
        {
            try
            {
                foreach (var imageValue in imageValues)
                {
                    string imageName = GetImageName(imageValue);
                    RemoteImage image = _localDataManager.Get<RemoteImage>(recordId + "|" + imageName);
                    if (image == null)
                    {
                        byte[] buffer = new byte[0];
                        if (imageValue.ImageBuffer == null)
                        {
                            string url = imageValue.Value;
                            buffer = _cloudClientManager.Report.GetFile(url);
                            if (buffer != null && buffer.Length != 0)
                            {
                                imageValue.ImageBuffer = new ByteBuffer(buffer);
                                image = new RemoteImage()
                                {
                                    TerminalDataId = imageName,
                                    TerminalRecordId = recordId,
                                    ImageBytes = buffer,
                                };
                            }
                        }
                        else
                        {
                            image = new RemoteImage()
                            {
                                TerminalDataId = imageName,
                                TerminalRecordId = recordId,
                                ImageBytes = imageValue.ImageBuffer.GetBytes(),
                            };
                        }
                        _localDataManager.Store(image);
                    }
                    else
                    {
                        imageValue.ImageBuffer = new ByteBuffer(image.ImageBytes);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("DownloadRemoteImages Error:{0}", ex));
            }
        }
        /// <summary>
        /// Writes AI-derived images, description and summary into _reportData. It runs only when
        /// the account has AI diagnosis, the "AIDiagnosis" parameter is non-null and true, and the
        /// record's status is above None. Steps: load exam datas and the selected AI indexes, wait
        /// for the AI results, stamp EditReporttime, collect results, keep the best one per label,
        /// resolve an image and a description for each, group the descriptions by side, then write
        /// everything and clear IsNewGeneratedReportInfo. It blocks the calling thread while
        /// waiting.
        /// </summary>
        private void InitializeAIDiagnosReportInfo(ExamRecord examRecord)
        {
            if (_accountManager.HasAIDiagnosis
                && _aiDiagnosis != null
                && _aiDiagnosis.Value
                && examRecord.AIDiagnosisStatus > EnumAiDiagnosisStatus.None)
            {
                _examDataManager.GetSelectedExamDatas(true);
                GetAIReportSelectResult(examRecord.Id);
                List<string> waitExamDataIds = new List<string>();
                // A null index list becomes an empty list, so an empty waitExamDataIds is what
                // tells the "use every result" branch below to run.
                List<AISelectIndex> records  = _reportAISelectResult.AISelectIndexes ?? new List<AISelectIndex>();
                if (records != null && records.Count > 0)
                {
                    waitExamDataIds = records.Select(a => a.TerminalDataId).ToList();
                }
                // Polls until the AI results of the waited exam datas are finished. count starts
                // at 1 and the loop breaks once it reaches 80, so there are at most 79 sleeps of
                // 100 ms, about 7.9 s. After that the method carries on with whatever results
                // exist.
                int count = 1;
                while (!_examDataManager.CheckExamDataAIFinished(waitExamDataIds))
                {
                    if (count >= 80)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(100);
                    count++;
                }
                // EditReporttime holds DateTime.Now as text. CheckLoadAIReportData later compares
                // it with the exam datas' AIDiagnosisTime values to tell whether newer AI results
                // exist.
                if (_reportData != null && _reportData.NewReportInfo != null)
                {
                    if (!_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.EditReporttime))
                    {
                        _reportData.NewReportInfo.ElementValues.Add(ElementTag.EditReporttime, new TextElementValue(DateTime.Now.ToString()));
                    }
                    else
                    {
                        _reportData.NewReportInfo.ElementValues[ElementTag.EditReporttime].SetValue((DateTime.Now.ToString()));
                    }
                }
                List<AIDiagResultInfo> allAssay = new List<AIDiagResultInfo>();
                records.Sum(a => a.AIIndexes?.Count);
                if (_examDataManager.ExamDatas != null)
                {
                    // With status Found and no explicit selections, every result of every exam
                    // data is used. Otherwise only the selected index of each selected exam data
                    // is used, skipping exam datas that are not loaded, indexes with no result,
                    // and results without AIDiagResult.
                    if (examRecord.AIDiagnosisStatus == EnumAiDiagnosisStatus.Found && waitExamDataIds.Count == 0)
                    {
                        foreach (ExamData examData in _examDataManager.ExamDatas.Where(a => a.AIDiagResults != null).ToList())
                        {
                            allAssay.AddRange(examData.AIDiagResults.ToList());
                        }
                    }
                    else
                    {
                        foreach (var rd in records)
                        {
                            var sessionData = _examDataManager.ExamDatas.FirstOrDefault(a => a.Id == rd.TerminalDataId);
                            if (sessionData != null)
                            {
                                if (rd.AIIndexes != null && sessionData.AIDiagResults != null)
                                {
                                    var data = sessionData.AIDiagResults;
                                    foreach (var index in rd.AIIndexes)
                                    {
                                        var sessionImageData = data.FirstOrDefault(a => a.Index == index);
                                        if (sessionImageData != null && sessionImageData.AIDiagResult != null)
                                        {
                                            allAssay.Add(sessionImageData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (_examDataManager.ExamDatas != null && _examDataManager.ExamDatas.Count() > 0)
                {
                    DateTime latestTime = _examDataManager.ExamDatas.Max(a => Convert.ToDateTime(a.AIDiagnosisTime));
                    Logger.WriteLineDebug(string.Format("latestTime Middle:{0}", latestTime));
                }

                // Sorting by PriorityScore from high to low makes each label's FirstOrDefault
                // below pick the highest-scoring result that carries that label.
                allAssay = allAssay.OrderByDescending(a => a.AIDiagResult.PriorityScore).ToList();
                List<AIDiagResultInfo> aIDiagResultInfos = new List<AIDiagResultInfo>();

                // Walks label values 0 through 7, starting at 1 when GetExistAIDiagnosisStatus is
                // above None. One result can match several labels but is added once, checked by
                // exam data id and index, so the list holds at most 8 results, in label order.
                for (int i = examRecord.GetExistAIDiagnosisStatus() > EnumAiDiagnosisStatus.None ? 1 : 0; i <= 7; i++)
                {
                    var status = (AILabelEnum)i;
                    var data = allAssay.FirstOrDefault(a => ExistAIData(a.AIDiagResult.OrganDiagResults, status));

                    if (data != null && !aIDiagResultInfos.Any(a => a.ExamDataId == data.ExamDataId && a.Index == data.Index))
                    {
                        aIDiagResultInfos.Add(data);
                    }
                }

                List<ImageInfo> imageInfos = new List<ImageInfo>();
                List<AIReportDescriptionInfo> totalDescriptionInfos = new List<AIReportDescriptionInfo>();

                descriptionInfoReght.Clear();
                descriptionInfoLeft.Clear();
                descriptionInfoOther.Clear();

                // imageIndex numbers the descriptions from 1. A result skipped for a failed
                // download continues before the increment, so the numbering has no gaps.
                int imageIndex = 1;
                bool downLoadFail = false;
                foreach (AIDiagResultInfo data in aIDiagResultInfos)
                {
                    ExamData examData = _reportData.ExamDatas.FirstOrDefault(d => d.Id == data.ExamDataId);
                    // Used when no image gives a positive PixelLength; an image's own positive
                    // PixelLength replaces it.
                    double organsPixelLength = 0.1;
                    // An existing image is reused when its name starts with
                    // "{ExamDataId}-{Index}", for example "D7-2" for exam data D7 and index 2;
                    // otherwise the image is requested from LocalImageCreator.
                    ImageInfo imageInfo = _reportData.Images.FirstOrDefault(a => !string.IsNullOrEmpty(a.Name) && a.Name.StartsWith($"{data.ExamDataId}-{data.Index}"));
                    if (imageInfo == null)
                    {
                        if (examData != null)
                        {
                            List<int> index = new List<int>();
                            index.Add(data.Index);
                            List<ImageInfo> imageSourceList = LocalImageCreator.Instance.GetRemoteImagesForAIReport(examData, index, examRecord?.Id);
                            if (imageSourceList.Count > 0)
                            {
                                ImageInfo createImage = imageSourceList[0];
                                // A failed download drops this result entirely, with no image and
                                // no description, and NotifyImageLoadFailed is raised after the
                                // loop.
                                if (createImage.DownLoadFail)
                                {
                                    //结束此次循环
                                    downLoadFail = true;
                                    continue;
                                }
                                if (createImage.PixelLength > 0)
                                {
                                    organsPixelLength = imageSourceList[0].PixelLength;
                                }
                            }
                            // Every returned image is kept, even when the creator returns more
                            // than one for a single index.
                            imageInfos.AddRange(imageSourceList);
                        }
                    }
                    else
                    {
                        if (imageInfo.PixelLength > 0)
                        {
                            organsPixelLength = imageInfo.PixelLength;
                        }

                        imageInfos.Add(imageInfo);
                    }

                    var descriptionInfo = AIReportDescriptionBuilder.GetLesionDescription(data, imageIndex, organsPixelLength, examData?.ImageLocation);

                    // Sorting is by the text of the BreastImageLocationInfo Position. A location
                    // of another type, or none, sends the description to descriptionInfoOther.
                    if ((examData?.ImageLocation as BreastImageLocationInfo)?.Position.ToString() == "Right")
                    {
                        descriptionInfoReght.Add(descriptionInfo);
                    }
                    else if ((examData?.ImageLocation as BreastImageLocationInfo)?.Position.ToString() == "Left")
                    {
                        descriptionInfoLeft.Add(descriptionInfo);
                    }
                    else { descriptionInfoOther.Add(descriptionInfo); }
                    imageIndex++;
                }
                if (downLoadFail)
                {
                    NotifyImageLoadFailed?.Invoke(this, null);
                }

                // For each side the first summary gets a header. With more than one entry the
                // header is the translated "MammaryKey" format filled with the side name, followed
                // by a newline; with one entry it is the side name and a colon. The other entries
                // are added unchanged. Right comes before Left, then the others.
                // GetNewAIDescription keeps lines carrying the "MammaryKey" header as blocks of
                // their own.
                if (descriptionInfoReght.Count > 0)
                {
                    if (descriptionInfoReght.Count > 1)
                    {
                        totalDescriptionInfos.Add(new AIReportDescriptionInfo(descriptionInfoReght[0].Description, string.Format(TranslateHelper.Translate("MammaryKey"), TranslateHelper.Translate("Right")) + Environment.NewLine
                                                                                                                   + descriptionInfoReght[0].Summary));
                    }
                    else
                    {
                        totalDescriptionInfos.Add(new AIReportDescriptionInfo(descriptionInfoReght[0].Description, TranslateHelper.Translate("Right") + ":" + descriptionInfoReght[0].Summary));
                    }

                    for (int i = 1; i < descriptionInfoReght.Count; i++)
                    {
                        totalDescriptionInfos.Add(descriptionInfoReght[i]);
                    }
                }

                if (descriptionInfoLeft.Count > 0)
                {
                    if (descriptionInfoLeft.Count > 1)
                    {
                        totalDescriptionInfos.Add(new AIReportDescriptionInfo(descriptionInfoLeft[0].Description, string.Format(TranslateHelper.Translate("MammaryKey"), TranslateHelper.Translate("Left")) + Environment.NewLine
                                                                                                                   + descriptionInfoLeft[0].Summary));
                    }
                    else
                    {
                        totalDescriptionInfos.Add(new AIReportDescriptionInfo(descriptionInfoLeft[0].Description, TranslateHelper.Translate("Left") + ":" + descriptionInfoLeft[0].Summary));
                    }

                    for (int i = 1; i < descriptionInfoLeft.Count; i++)
                    {
                        totalDescriptionInfos.Add(descriptionInfoLeft[i]);
                    }
                }

                if (descriptionInfoOther.Count > 0)
                {
                    for (int i = 0; i < descriptionInfoOther.Count; i++)
                    {
                        totalDescriptionInfos.Add(descriptionInfoOther[i]);
                    }
                }

                // Each image becomes a FileImageValue named after the image and carrying its
                // buffer; the ReportImages element is replaced as a whole, or created if missing.
                FileImageValue[] images = imageInfos.Select(i => new FileImageValue(i.Name) { ImageBuffer = i.ImageBuffer }).ToArray();

                if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
                {
                    List<FileImageValue> itemList = new List<FileImageValue>();
                    foreach(FileImageValue image in images)
                    {
                        itemList.Add(image);
                    }
                    _reportData.NewReportInfo.ElementValues[ElementTag.ReportImages].SetValue(itemList);
                }
                else
                {
                    var imageListElementValue = new ImageListElementValue(images);
                    _reportData.NewReportInfo.ElementValues.Add(ElementTag.ReportImages, imageListElementValue);
                }

                //此方法是重新生成报告的描述的方法
                SetAIReportInfo(totalDescriptionInfos);

                // The new images go into _reportData.Images so the image step that follows finds
                // them by name; clearing the flag stops the AI text from being generated a second
                // time.
                _reportData.Images.AddRange(imageInfos);
                _reportData.IsNewGeneratedReportInfo = false;
            }
        }

        /// <summary>
        /// Returns true when an organ result has a detected object with the given label. For
        /// AILabelEnum.None, one such object is enough. For any other label, every detected object
        /// of that organ, not only the matching ones, must also pass IsValidDetectedObjectInfo.
        /// Example: objects labelled X (valid) and Y (no LesionSize) give false for X from that
        /// organ.
        /// </summary>
        private bool ExistAIData(IEnumerable<AIDiagResultPerOrganInfo> organDiagResults, AILabelEnum status)
        {
            if (organDiagResults == null)
            {
                return false;
            }

            foreach (var organDiag in organDiagResults)
            {
                if (organDiag.DetectedObjects != null)
                {
                    if (status == AILabelEnum.None)
                    {
                        if (!organDiag.DetectedObjects.Any(a => a.Label == status))
                        {
                            continue;
                        }
                        else return true;
                    }
                    if (organDiag.DetectedObjects.Any(a => a.Label == status))
                    {
                        if (organDiag.DetectedObjects.All(d => IsValidDetectedObjectInfo(d)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// An object is valid only with a LesionSize description whose text deserializes through
        /// Newtonsoft.Json into AILesionSizeInfo with nonzero vertical and horizontal pixel
        /// lengths. Errors from deserialization are not caught here and reach the caller.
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
            AILesionSizeInfo lesionInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<AILesionSizeInfo>(description.Description);
            if (lesionInfo.VerticalLengthInPixel == 0 || lesionInfo.HorizontalLengthInPixel == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes the text that belongs to the given image number from both the description and
        /// the summary, and renumbers the later images. The carotid path delegates to its generator
        /// and then raises its image-loaded event. Empty texts are skipped, and a missing report or
        /// element makes this a no-op.
        /// </summary>
        public void RemoveDescription(int index)
        {
            if (_reportData == null ||
                _reportData.NewReportInfo == null ||
                _reportData.NewReportInfo.ElementValues == null)
            {
                return;
            }
            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                string reportDescription = _reportData.NewReportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
                if (!string.IsNullOrEmpty(reportDescription))
                {
                    string newReportDescription = GetNewDescription(index, reportDescription);
                    _reportData.NewReportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(newReportDescription);
                }
            }
            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
            {
                string summary = _reportData.NewReportInfo.ElementValues[ElementTag.ReportSummary].GetValue().ToString();
                if (!string.IsNullOrEmpty(summary))
                {
                    string newSummary = GetNewDescription(index, summary);
                    _reportData.NewReportInfo.ElementValues[ElementTag.ReportSummary].SetValueWithValueChanged(newSummary);
                }
            }
            if (_carotidAIDiagnosis)
            {
                _carotidReportGenerator.RaiseImageLoaded();
            }
        }

        /// <summary>
        /// Chooses the carotid generator's rules or this class's AI text rules, based on the flag
        /// set in InitializeReportDataFromServer.
        /// </summary>
        private string GetNewDescription(int index, string description)
        {
            if (_carotidAIDiagnosis)
            {
                return _carotidReportGenerator.GetDescription(index, description);
            }
            return GetNewAIDescription(index, description);
        }
        /// <summary>
        /// Splits the text on "\r\n" into blocks. A line carrying a side "MammaryKey" header is a
        /// block of its own, and any other line starting with the ImageIndex text for some number
        /// begins a new block. Blocks that mention ImageIndex with the removed number are dropped,
        /// and higher numbers are shifted down by one. Example: with blocks for images 1, 2 and 3
        /// and three report images, removing 2 drops the second block and renames image 3 to image
        /// 2. Any exception returns the text unchanged.
        /// </summary>
        private string GetNewAIDescription(int index, string description)
        {
            try
            {
                string imageIndexText = TranslateHelper.Translate("ImageIndex");
                List<string> ss = Regex.Split(description, @"\r\n").ToList();
                List<string> totalAIDiagnosisDescription = new List<string>();
                string aIDiagnosisDescriptionPerOrgan = string.Empty;

                for (int i = 0; i < ss.Count; i++)
                {
                    if (ss[i].Contains(string.Format(TranslateHelper.Translate("MammaryKey"), TranslateHelper.Translate("Left"))) || ss[i].Contains(string.Format(TranslateHelper.Translate("MammaryKey"), TranslateHelper.Translate("Right"))))
                    {
                        totalAIDiagnosisDescription.Add(ss[i]);
                    }
                    else
                    {
                        // Tries numbers 1 through the line count as markers; the first one found
                        // closes the pending block, and the current line starts the next one.
                        for (int imageIndex = 1; imageIndex <= ss.Count; imageIndex++)
                        {
                            if (ss[i].Contains(string.Format(imageIndexText, imageIndex)))
                            {
                                if (aIDiagnosisDescriptionPerOrgan != string.Empty)
                                {
                                    totalAIDiagnosisDescription.Add(aIDiagnosisDescriptionPerOrgan);
                                    aIDiagnosisDescriptionPerOrgan = string.Empty;
                                }
                                break;
                            }
                        }
                        if (aIDiagnosisDescriptionPerOrgan == string.Empty)
                        {
                            aIDiagnosisDescriptionPerOrgan = ss[i];
                        }
                        else
                        {
                            aIDiagnosisDescriptionPerOrgan = aIDiagnosisDescriptionPerOrgan + "\r\n" + ss[i];
                        }
                        // The last line flushes the pending block, so the final image's text is
                        // not lost.
                        if (i == ss.Count - 1)
                        {
                            totalAIDiagnosisDescription.Add(aIDiagnosisDescriptionPerOrgan);
                            aIDiagnosisDescriptionPerOrgan = string.Empty;
                        }
                    }
                }
                List<string> removeList = totalAIDiagnosisDescription.FindAll(a => a.Contains(string.Format(imageIndexText, index)));
                if (removeList.Any())
                {
                    foreach (string remove in removeList)
                    {
                        totalAIDiagnosisDescription.Remove(remove);
                    }
                }

                if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
                {
                    ImageListElementValue imageListElementValue = _reportData.NewReportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;

                    if (imageListElementValue.Value.Any())
                    {
                        // Renumbers from the removed index up to the current count of
                        // ReportImages, shifting i + 1 to i. Going upward means each number is
                        // shifted once, after the number below it is free.
                        for (int i = index; i <= imageListElementValue.Value.Count(); i++)
                        {
                            List<string> rename = totalAIDiagnosisDescription.FindAll(a => a.Contains(string.Format(imageIndexText, i + 1)));
                            if (rename.Any())
                            {
                                foreach (string reName in rename)
                                {
                                    int index1 = totalAIDiagnosisDescription.IndexOf(reName);
                                    totalAIDiagnosisDescription[index1] = reName.Replace(string.Format(imageIndexText, i + 1), string.Format(imageIndexText, i));
                                }
                            }
                        }
                    }
                }

                return string.Join("\r\n", totalAIDiagnosisDescription);
            }
            catch (Exception e)
            {
                Logger.WriteLineError("GetNewDescription ex:" + e.ToString());
                return description;
            }

        }
        /// <summary>
        /// Joins descriptions and summaries with "\r\n" in the order given. Each field is set to
        /// empty first and then to the new text, so two value changes are issued in that order.
        /// Missing elements are created.
        /// </summary>
        private void SetAIReportInfo(IEnumerable<AIReportDescriptionInfo> aIReportDescriptionInfos)
        {
            if (_reportData == null ||
                _reportData.NewReportInfo == null ||
                _reportData.NewReportInfo.ElementValues == null)
            {
                return;
            }

            string reportAIdescription = string.Join("\r\n", aIReportDescriptionInfos.Select(i => i.Description));

            string reportAIsummary = string.Join("\r\n", aIReportDescriptionInfos.Select(i => i.Summary));

            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                _reportData.NewReportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(string.Empty);
                _reportData.NewReportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(reportAIdescription);
            }
            else
            {
                _reportData.NewReportInfo.ElementValues.Add(ElementTag.ReportDescription, new TextElementValue(reportAIdescription));
            }

            if (_reportData.NewReportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
            {
                _reportData.NewReportInfo.ElementValues[ElementTag.ReportSummary].SetValueWithValueChanged(string.Empty);
                _reportData.NewReportInfo.ElementValues[ElementTag.ReportSummary].SetValueWithValueChanged(reportAIsummary);
            }
            else
            {
                _reportData.NewReportInfo.ElementValues.Add(ElementTag.ReportSummary, new TextElementValue(reportAIsummary));
            }
        }

        /// <summary>
        /// Swaps an IntegerElementValue age for a TextElementValue with the same number as text,
        /// for example 42 becomes "42", or null when it has no value. Ages of any other type are
        /// left alone.
        /// </summary>
        private void ChangePatientAgeToTextElementValue(ReportInfo reportInfo)
        {
            IElementValue elementValue;
            if (reportInfo.ElementValues.TryGetValue(ElementTag.PatientAge, out elementValue))
            {
                IntegerElementValue ageValue = elementValue as IntegerElementValue;
                if (ageValue != null)
                {
                    TextElementValue age = new TextElementValue(ageValue.Value.HasValue ? ageValue.Value.ToString() : null);
                    reportInfo.ElementValues.Remove(ElementTag.PatientAge);
                    reportInfo.ElementValues.Add(ElementTag.PatientAge, age);
                }
            }
        }

        private void ReportCollectionChangedCallback(object sender, CollectionChangedArgs<ReportInfo> collectionChangedArgs)
        {
            ReportInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// Matches each file image value of the report by GetImageName against the given images by
        /// exact name and copies the buffer; no downloading, and a null report is ignored.
        /// </summary>
        private void InitializeReportInfoImages(ReportInfo reportInfo, List<ImageInfo> imaageInfos)
        {
            if (reportInfo == null)
            {
                return;
            }

            foreach (var image in reportInfo.GetAllFileImageValues())
            {
                string imageName = GetImageName(image);
                ImageInfo imageInfo = imaageInfos.FirstOrDefault(i => i.Name == imageName);
                if (imageInfo != null)
                {
                    image.ImageBuffer = imageInfo.ImageBuffer;
                }
            }
        }

        /// <summary>
        /// Resolves buffers for file image values that have a non-empty Value. A name containing
        /// "-" is first looked up in the local RemoteImage store by record and name, and an
        /// existing buffer is kept. Other names are matched against imageInfos, which overwrites
        /// the buffer. Whatever is still unmatched is downloaded synchronously. A missing RecordId
        /// element throws and is logged.
        /// </summary>
        private void InitializeReportInfoImagesFromServer(ReportInfo reportInfo, List<ImageInfo> imageInfos)
        {
            try
            {
                if (reportInfo == null)
                {
                    return;
                }

                List<FileImageValue> allFileImageValues = reportInfo.GetAllFileImageValues().Where(i => !string.IsNullOrEmpty(i.Value)).ToList();
                List<FileImageValue> itemsWithoutBuffer = new List<FileImageValue>();
                string terminalRecordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                foreach (FileImageValue fileImageValue in allFileImageValues)
                {
                    string imageName = GetImageName(fileImageValue);
                    ImageInfo imageInfo;
                    if (!string.IsNullOrEmpty(imageName) && imageName.Contains("-"))
                    {
                        RemoteImage localData = _localDataManager.Get<RemoteImage>(terminalRecordId + "|" + imageName);
                        if (localData != null)
                        {
                            if (fileImageValue.ImageBuffer == null)
                            {
                                fileImageValue.ImageBuffer = new ByteBuffer(localData.ImageBytes);
                            }
                            continue;
                        }
                    }

                    imageInfo = imageInfos.FirstOrDefault(i => i.Name == imageName);
                    if (imageInfo == null)
                    {
                        itemsWithoutBuffer.Add(fileImageValue);
                    }
                    else
                    {
                        fileImageValue.ImageBuffer = imageInfo.ImageBuffer;
                    }
                }
                DownloadReportImages(itemsWithoutBuffer, terminalRecordId);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("InitializeReportInfoImagesAsync error {0}", ex));
            }
        }

        /// <summary>
        /// The store is queried with an expression on the RecordId text, the same filter
        /// DeleteLocalReports uses.
        /// </summary>
        private IEnumerable<ReportInfo> GetLocalReports(string terminalRecordId)
        {
            Expression<Func<ReportInfo, bool>> exp = m => (m.ElementValues[ElementTag.RecordId].GetValue().ToString() == terminalRecordId);
            return _localDataManager.GetMany<ReportInfo>(exp);
        }

        /// <summary>
        /// Creates a report with the default template and tells the user through a hint when there
        /// is none; the report is still returned, and its null template is handled by the callers.
        /// </summary>
        private ReportInfo GenerateReportInfo()
        {
            ReportInfo reportInfo = new ReportInfo()
            {
                Template = _reportTemplateManager.DefaultReportTemplate,
            };
            if (reportInfo.Template == null)
            {
                _uiManager.ShowHintMessage("NoReportTemplateDetected");
            }
            return reportInfo;
        }

        /// <summary>
        /// Counts whole years from the year difference and subtracts one when this year's birthday
        /// has not yet been reached. When the current language is "chinese", the birthday is
        /// treated as one day later. Example: on a person's birthday, with a birth time of
        /// midnight, the result is the year difference, but in Chinese it is one less until the
        /// next day. A birth year equal to or after the current year returns the raw difference, 0
        /// or below.
        /// </summary>
        internal static int GetAge(DateTime birthDate)
        {
            int age = 0;
            int specialDays = 0;
            if (TranslateHelper.CurrentLanguage.ToLower() == "chinese")
            {
                specialDays = 1;
            }

            DateTime now = DateTime.Now;
            age = now.Year - birthDate.Year;

            if (age > 0)
            {
                DateTime birthDateOfNow = birthDate.AddYears(age).AddDays(specialDays);
                if (now < birthDateOfNow)
                {
                    age--;
                }
            }

            return age;
        }

        /// <summary>
        /// Adds default element values that are missing and does not overwrite existing ones, with
        /// two exceptions: ReportPhysician is filled when blank, and DigitalSignature is always
        /// reset to signitureToken. A ManagerSite login adds hospital, inspection physician, OB and
        /// birthday fields, and stops after the common tags when the template is null. Other logins
        /// add the performing physician instead.
        /// </summary>
        private void InitializeDefaultElementValues(ReportInfo reportInfo, ExamRecord examRecord, PatientInfo patientInfo)
        {
            string patientAge = patientInfo?.Age;
            string patientGender = string.Empty;
            if (patientInfo != null)
            {
                if (patientInfo.IsMale.HasValue)
                {
                    // Gender is "Male" or "Female", and an empty string when the patient or the
                    // value is unknown.
                    patientGender = patientInfo.IsMale.Value ? "Male" : "Female";
                }
            }

            string patientOwner = string.Empty;
            string patientSpecies = string.Empty;
            if (patientInfo != null && patientInfo.PatientAnimalDetailInfo != null)
            {
                patientOwner = patientInfo.PatientAnimalDetailInfo.Owner;
                patientSpecies = TranslateHelper.Translate(patientInfo.PatientAnimalDetailInfo.Species);
            }
            string currentUserName = GetCurrentUserName();

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.RecordId))
            {
                reportInfo.ElementValues.Add(ElementTag.RecordId, new TextElementValue(examRecord.Id));
            }
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.Owner))
            {
                reportInfo.ElementValues.Add(ElementTag.Owner, new TextElementValue(patientOwner));
            }
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.Species))
            {
                reportInfo.ElementValues.Add(ElementTag.Species, new TextElementValue(patientSpecies));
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
                reportInfo.ElementValues.Add(ElementTag.ReportType, new TextElementValue(Managers.vCloudClient.ReportType.LocalReport.ToString()));
            }
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportPhysician))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportPhysician, new TextElementValue(currentUserName));
            }
            else if (string.IsNullOrWhiteSpace(reportInfo.ElementValues[ElementTag.ReportPhysician].GetValue().ToString()))
            {
                reportInfo.ElementValues[ElementTag.ReportPhysician].SetValue(currentUserName);
            }

            // ExamDataId "DigitalSignature" gives GetImageName a fixed name for the signature, so
            // it does not parse the token.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.DigitalSignature))
            {
                reportInfo.ElementValues.Add(ElementTag.DigitalSignature, new FileImageValue(signitureToken) { ExamDataId = "DigitalSignature" });
            }
            else
            {
                reportInfo.ElementValues[ElementTag.DigitalSignature].SetValue(signitureToken);
                if (string.IsNullOrEmpty(((FileImageValue)reportInfo.ElementValues[ElementTag.DigitalSignature]).ExamDataId))
                {
                    ((FileImageValue)reportInfo.ElementValues[ElementTag.DigitalSignature]).ExamDataId = "DigitalSignature";
                }
            }
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportImages))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportImages, new ImageListElementValue(new List<IImageElementValue>()));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportDescription, new TextElementValue(string.Empty));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportSummary))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportSummary, new TextElementValue(string.Empty));
            }

            if (_platformManager.LoginSource == LoginSource.ManagerSite)
            {
                if (reportInfo.Template == null)
                {
                    return;
                }

                if (!reportInfo.ElementValues.ContainsKey(ElementTag.HospitalName))
                {
                    // The hospital name prefers CustomOrganzation, then OrgnizationDescription,
                    // then an empty string.
                    string hospitalName = !string.IsNullOrEmpty(examRecord.CustomOrganzation) ? examRecord.CustomOrganzation : string.IsNullOrEmpty(examRecord.OrgnizationDescription) ? string.Empty : examRecord.OrgnizationDescription;
                    reportInfo.ElementValues.Add(ElementTag.HospitalName, new TextElementValue(hospitalName));
                }
                if (!reportInfo.ElementValues.ContainsKey(ElementTag.InspectionPhysician))
                {
                    // CustomDoctor takes precedence; ExamDoctor is used only when CustomDoctor is
                    // null or empty.
                    string inspectionPhysician = string.IsNullOrEmpty(examRecord.CustomDoctor) ? examRecord.ExamDoctor : examRecord.CustomDoctor;
                    reportInfo.ElementValues.Add(ElementTag.InspectionPhysician, new TextElementValue(inspectionPhysician));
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
                    reportInfo.ElementValues.Add(ElementTag.PatientAge, new TextElementValue(patientAge));
                }
                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientGender))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientGender, new TextElementValue(patientGender));
                }
                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientExamDate))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientExamDate, new DateTimeElementValue(examRecord.CreateTime));
                }
                // element OB and Baby elementTags
                var patientObInfo = patientInfo?.PatientObInfo;
                if (patientObInfo != null)
                {
                    if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientLMP))
                    {
                        if (patientObInfo.LMP.HasValue)
                        {
                            // LMP and EDD are converted to local time and added only when they
                            // have a value; a missing value leaves the tag absent so a later call
                            // can still add it.
                            DateTime localTime = patientObInfo.LMP.Value.ToLocalTime();
                            reportInfo.ElementValues.Add(ElementTag.PatientLMP, new DateTimeElementValue(localTime));
                        }
                    }
                    if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientGA))
                    {
                        var gestationAge = GetGestationAge(patientObInfo);
                        reportInfo.ElementValues.Add(ElementTag.PatientGA, new TextElementValue(gestationAge));
                    }
                    if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientEDD))
                    {
                        if (patientObInfo.EstimateDueDate.HasValue)
                        {
                            DateTime localTime = patientObInfo.EstimateDueDate.Value.ToLocalTime(); ;
                            reportInfo.ElementValues.Add(ElementTag.PatientEDD, new DateTimeElementValue(localTime));
                        }
                    }
                }
                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientBirthday))
                {
                    var birthday = patientInfo?.Birthday;
                    // Added even when the birthday is null, so the tag is present from then on and
                    // is never filled later by this method.
                    reportInfo.ElementValues.Add(ElementTag.PatientBirthday, new DateTimeElementValue(birthday));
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
                    reportInfo.ElementValues.Add(ElementTag.PatientAge, new TextElementValue(patientAge));
                }
                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientPerfPhysician))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientPerfPhysician, new TextElementValue(currentUserName));
                }
                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientExamDate))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientExamDate, new DateTimeElementValue(examRecord.CreateTime));
                }
                if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientGender))
                {
                    reportInfo.ElementValues.Add(ElementTag.PatientGender, new TextElementValue(patientGender));
                }
            }
        }

        /// <summary>
        /// Turns gestational days into weeks and days text. Example: 45 gives 6 weeks and 3 days;
        /// 14 gives just the week part, "2" plus the translated Week; 5 gives just the day part. No
        /// value, or 0, gives an empty string.
        /// </summary>
        private string GetGestationAge(PatientOBInfo patientObInfo)
        {
            var gestationalAge = patientObInfo.GestationalAge;
            string gestationAgeView = string.Empty;
            if (gestationalAge.HasValue)
            {
                var totalDays = gestationalAge.Value;
                var week = totalDays / 7;
                var day = totalDays % 7;
                if (week == 0 && (day != 0))
                {
                    gestationAgeView = $"{day}{TranslateHelper.Translate("Day")}";
                }
                else if (week != 0 && (day == 0))
                {
                    gestationAgeView = $"{week}{TranslateHelper.Translate("Week")}";
                }
                else if (week != 0 && (day != 0))
                {
                    gestationAgeView = $"{week}{TranslateHelper.Translate("Week")}{day}{TranslateHelper.Translate("Day")}";
                }
            }

            return gestationAgeView;
        }
        private string GetCurrentUserName()
        {
            IAccountManager accountManager = AppManager.Instance.GetManager<IAccountManager>();
            return accountManager.CurrentAccountDetail.DisplayName;
        }

        /// <summary>
        /// Makes one RemoteImage-type ImageInfo per exam data, named by the exam data's Id. Bytes
        /// come from the local RemoteImage store under record id, "|", exam data id when present,
        /// otherwise from the preview bytes. An empty result is logged, and the buffer stays null
        /// when there are no preview bytes.
        /// </summary>
        private IEnumerable<ImageInfo> GetRemoteImages(IEnumerable<ExamData> examDatas, string examRecordId = "")
        {
            List<ImageInfo> imageInfos = new List<ImageInfo>();
            foreach (var examData in examDatas)
            {
                var imageInfo = new ImageInfo()
                {
                    Name = examData.Id,
                    Type = Alsaren.IUS.Common.Interfaces.ImageType.RemoteImage,
                };

                RemoteImage remoteImage = _localDataManager.Get<RemoteImage>(examRecordId + "|" + examData.Id);
                if (remoteImage != null)
                {
                    if (remoteImage.ImageBytes == null || remoteImage.ImageBytes.Count() == 0)
                    {
                        Logger.WriteLineError("No image bytes from local remote image");
                    }
                    imageInfo.ImageBuffer = new ByteBuffer(remoteImage.ImageBytes);
                }
                else
                {
                    if (examData.PreviewImageBytes != null)
                    {
                        imageInfo.ImageBuffer = new ByteBuffer(examData.PreviewImageBytes);
                    }
                    if (examData.PreviewImageBytes == null || examData.PreviewImageBytes.Count() == 0)
                    {
                        Logger.WriteLineError("No image bytes from exam data preview image ");
                    }
                }
                imageInfos.Add(imageInfo);
            }
            return imageInfos;
        }

        /// <summary>
        /// Maps each local exam image to an ImageInfo by its exact runtime type, so a subclass
        /// falls through to LocalImage. Only AIDiagnosisImage carries its PixelLength, which the AI
        /// step uses; CarotidAIMeasureImage is typed as an AI image without one.
        /// </summary>
        private IEnumerable<ImageInfo> GetLocalImages(string examRecordId)
        {
            List<ImageInfo> localImageInfos = new List<ImageInfo>();
            foreach (var localExamImage in _localExamImageManager.GetLocalExamImageByExamRecordId(examRecordId, true))
            {
                var type = localExamImage.GetType();
                var localReportImage = new ImageInfo()
                {
                    ImageBuffer = new ByteBuffer(localExamImage.ImageBytes),
                    Name = localExamImage.Id,
                    Type = Alsaren.IUS.Common.Interfaces.ImageType.LocalImage,
                };
                if (type == typeof(WorkSheetImage))
                {
                    localReportImage.Type = Alsaren.IUS.Common.Interfaces.ImageType.WorkSheetImage;
                }
                else if (type == typeof(ObGraphImage))
                {
                    localReportImage.Type = Alsaren.IUS.Common.Interfaces.ImageType.ObGraphImage;
                }
                else if (type == typeof(AIDiagnosisImage))
                {
                    localReportImage.Type = Alsaren.IUS.Common.Interfaces.ImageType.AIDiagnosisImage;
                    var image = localExamImage as AIDiagnosisImage;
                    localReportImage.PixelLength = image.PixelLength;
                }
                else if (type == typeof(CarotidAIMeasureImage))
                {
                    localReportImage.Type = Alsaren.IUS.Common.Interfaces.ImageType.AIDiagnosisImage;
                }

                localImageInfos.Add(localReportImage);
            }
            return localImageInfos;
        }

        /// <summary>
        /// Picks the image name in this order: ExamDataId, then the name mapped from Value by
        /// ImageMappingManager, then Value itself. If the result contains the first token separator
        /// character, it is parsed as a file token and its TokenId replaces it.
        /// </summary>
        private string GetImageName(FileImageValue imageValue)
        {
            string imageName = imageValue.ExamDataId;
            if (string.IsNullOrEmpty(imageName))
            {
                imageName = ImageMappingManager.GetImageName(imageValue.Value);
            }

            if (string.IsNullOrEmpty(imageName))
            {
                imageName = imageValue.Value;
            }

            if (imageName.IndexOf(FileTokenInfo.TokenSplitor[0]) > -1)
            {
                FileTokenInfo fti = new FileTokenInfo(imageName);

                if (fti != null && fti.TokenId != null)
                {
                    imageName = fti.TokenId;
                }
            }

            return imageName;
        }

        /// <summary>
        /// The path is account folder, "ExamRecords", record id, report folder, file name, the same
        /// as in SaveReportCache and CleanReportCache. The template read from the file is replaced
        /// by the current template with the same id, or by the default template when none matches.
        /// </summary>
        private ReportInfo GetReportCache(string examRecordId, string reportCacheFileName)
        {
            string cacheFilePath = Path.Combine(_platformManager.AccountIdFolder, "ExamRecords", examRecordId, ReportStorage.ReportFolder, reportCacheFileName);
            if (File.Exists(cacheFilePath))
            {
                ReportInfo reportInfo = ReportInfoSerializer.DeSerialize(cacheFilePath);
                ReportTemplateDocument template = _reportTemplateManager.ReportTemplates.FirstOrDefault(t => t.Id == reportInfo.Template.Id);
                if (template == null)
                {
                    template = _reportTemplateManager.DefaultReportTemplate;
                }
                reportInfo.Template = template;
                return reportInfo;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the report is not freshly generated, the record id is set, and
        /// the draft cache has an EditReporttime earlier than the latest AIDiagnosisTime of the
        /// loaded exam datas. Example: a stamp of 10:00 and an AI time of 10:05 give true. With no
        /// exam datas the latest time is DateTime.MinValue, which gives false. _reportData must be
        /// set first.
        /// </summary>
        public bool CheckLoadAIReportData(string examRecordId)
        {
            bool result = false;
            if (_reportData.IsNewGeneratedReportInfo)
            {
                return false;
            }
            if (string.IsNullOrEmpty(examRecordId))
            {
                return false;
            }
            string cacheFilePath = Path.Combine(_platformManager.AccountIdFolder, "ExamRecords", examRecordId, ReportStorage.ReportFolder, ReportCacheFileName);
            if (File.Exists(cacheFilePath))
            {
                ReportInfo reportInfo = ReportInfoSerializer.DeSerialize(cacheFilePath);
                if (reportInfo != null && reportInfo.ElementValues != null)
                {
                    if (reportInfo.ElementValues.ContainsKey(ElementTag.EditReporttime))
                    {
                        DateTime editReporttime = Convert.ToDateTime(reportInfo.ElementValues[ElementTag.EditReporttime].GetValue());
                        DateTime latestTime     = _examDataManager.ExamDatas.Select(a => Convert.ToDateTime(a.AIDiagnosisTime)).DefaultIfEmpty(DateTime.MinValue).Max();
                        result = editReporttime < latestTime;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Stores the result in _reportAISelectResult, which the AI step reads right after this
        /// call.
        /// </summary>
        private void GetAIReportSelectResult(string terminalRecordId)
        {
            _reportAISelectResult = _aiDiagnosisManager.GetReportAISelectIndexResults(terminalRecordId);
        }

        /// <summary>
        /// Acts only for the ManagerSite login. A null selection clears the list at once; any other
        /// selection queues a reload instead of running it here.
        /// </summary>
        private void OnSelectedExamRecordChanged(object sender, EventArgs e)
        {
            if (_platformManager.LoginSource == LoginSource.ManagerSite)
            {
                if (_examRecordManager.SelectedExamRecord == null)
                {
                    _reportInfos.Clear();
                    return;
                }
                _stopQueryRequest = true;
                _queryReportSequenceExecutor.Add(GetReortInfos, _examRecordManager.SelectedExamRecord);
            }
        }

        /// <summary>
        /// Reloads _reportInfos synchronously for a record: the list is cleared, then server and
        /// local reports are added. Between steps it checks that the selected record is still the
        /// same object, and if not it stops quietly, leaving the list cleared or partly filled. It
        /// returns true in every case, errors included.
        /// </summary>
        public bool GetReortInfos(ExamRecord terminalRecord)
        {
            try
            {
                using (_reportInfos.LockOnCollectionChanged())
                {
                    _reportInfos.Clear();
                    if (terminalRecord == null)
                    {
                        return true;
                    }
                    if (_examRecordManager.SelectedExamRecord != terminalRecord)
                    {
                        return true;
                    }
                    IEnumerable<ReportInfo> reportInfos = _cloudClientManager.Report.NewGetReports(terminalRecord.Id);
                    if (_examRecordManager.SelectedExamRecord != terminalRecord)
                    {
                        return true;
                    }
                    List<ReportInfo> reports = reportInfos.ToList();
                    foreach (var r in reports)
                    {
                        if (_examRecordManager.SelectedExamRecord != terminalRecord)
                        {
                            return true;
                        }
                        if (r.Template == null)
                        {
                            r.Template = _reportTemplateManager.DefaultReportTemplate;
                        }
                    }
                    if (_examRecordManager.SelectedExamRecord != terminalRecord)
                    {
                        return true;
                    }
                    AddRangeReportInfo(reports);
                    AddRangeReportInfo(GetLocalReports(terminalRecord.Id));

                    // Evaluated lazily, so the filter runs when the loop below enumerates it,
                    // after both ranges have been added.
                    IEnumerable<ReportInfo> defalultTemplateReports = _reportInfos.Where(r => r.Template == null);
                    if (_examRecordManager.SelectedExamRecord != terminalRecord)
                    {
                        return true;
                    }
                    foreach (var r in defalultTemplateReports)
                    {
                        if (_examRecordManager.SelectedExamRecord != terminalRecord)
                        {
                            return true;
                        }
                        r.Template = _reportTemplateManager.DefaultReportTemplate;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetReortInfos of record {0} error {1}", terminalRecord?.Id, ex));
            }
            return true;
        }

        /// <summary>
        /// First downloads buffers for image values that have none. Then, for loaded exam datas
        /// whose Id is among the image names, it rebuilds their remote images and overwrites the
        /// matching buffers. The completion callback runs in finally, so it fires after errors too.
        /// </summary>
        public async Task UpdateRemoteImagesAsync(ReportInfo reportInfo, Action remoteImagesCompleted)
        {
            IEnumerable<string> allImageNames;
            try
            {
                string recordId                            = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                List<FileImageValue> allFileImageValues    = reportInfo.GetAllFileImageValues().Where(f => !string.IsNullOrEmpty(f.Value)).ToList();
                // A lazy sequence: every Contains call below runs GetImageName over all values
                // again.
                allImageNames                              = allFileImageValues.Select(GetImageName);
                List<FileImageValue> itemsWithoutImageData = allFileImageValues.Where(i => i.ImageBuffer == null).ToList();

                if (itemsWithoutImageData.Any())
                {
                    await DownloadReportImagesAsync(itemsWithoutImageData, recordId);
                }

                IEnumerable<ExamData> selectedExamDatas = _examDataManager.ExamDatas.Where(d => allImageNames.Contains(d.Id));
                if (selectedExamDatas == null)
                {
                    Logger.WriteLineError("UpdateRemoteImagesAsync error,selectedExamDatas is null,recordId:" + recordId);
                    return;
                }
                IEnumerable<ImageInfo> remoteImagesInfos = await LocalImageCreator.Instance.GetRemoteImagesAsync(selectedExamDatas);
                foreach (var remoteImage in remoteImagesInfos)
                {
                    FileImageValue fileImageValue = allFileImageValues.FirstOrDefault(i => GetImageName(i) == remoteImage.Name);
                    if (fileImageValue != null && remoteImage != null && remoteImage.ImageBuffer != null)
                    {
                        Logger.WriteLineInfo(string.Format("Remote {0},with size {1} is insert to report data info", remoteImage.Name, remoteImage.ImageBuffer.Size));
                        fileImageValue.ImageBuffer = remoteImage.ImageBuffer;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Download report remote images error {0}", ex));
            }
            finally
            {
                remoteImagesCompleted?.Invoke();
            }
        }

        /// <summary>
        /// Adds the report only when its RecordId text equals the selected record's Id; other
        /// reports, and all reports when nothing is selected, are silently ignored.
        /// AddRangeReportInfo and RemoveReportInfo use the same filter.
        /// </summary>
        private void AddReportInfo(ReportInfo reportInfo)
        {
            IElementValue elementValue;
            var elementValues = reportInfo.ElementValues;
            if (_examRecordManager.SelectedExamRecord != null && elementValues.TryGetValue(ElementTag.RecordId, out elementValue) && elementValue.GetValue().ToString() == _examRecordManager.SelectedExamRecord.Id)
            {
                _reportInfos.Add(reportInfo);
            }
        }

        private void AddRangeReportInfo(IEnumerable<ReportInfo> reportInfos)
        {
            foreach (var reportInfo in reportInfos)
            {
                IElementValue elementValue;
                var elementValues = reportInfo.ElementValues;
                if (_examRecordManager.SelectedExamRecord != null && elementValues.TryGetValue(ElementTag.RecordId, out elementValue) && elementValue.GetValue().ToString() == _examRecordManager.SelectedExamRecord.Id)
                {
                    _reportInfos.Add(reportInfo);
                }
            }
        }

        private void RemoveReportInfo(ReportInfo reportInfo)
        {
            IElementValue elementValue;
            var elementValues = reportInfo.ElementValues;
            if (_examRecordManager.SelectedExamRecord != null && elementValues.TryGetValue(ElementTag.RecordId, out elementValue) && elementValue.GetValue().ToString() == _examRecordManager.SelectedExamRecord.Id)
            {
                _reportInfos.Remove(reportInfo);
            }
        }

        /// <summary>
        /// Undoes the constructor's subscription so the record manager no longer calls into a
        /// disposed manager.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            _examRecordManager.SelectedExamRecordChanged -= OnSelectedExamRecordChanged;
        }
        
        /// <summary>
        /// Writes the report to the draft cache file of its record, or to the adopt cache file
        /// when isAdoptedAIReportCache is set, creating the folder when
        /// needed. Unused tags are removed from the passed report itself.
        /// </summary>
        private void SaveReportCache(ReportInfo reportInfo, bool isAdoptedAIReportCache)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);

                string terminalRecordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();

                // Same folder layout as GetReportCache and CleanReportCache; a change to the path
                // has to be made in all three places or drafts will not be found.
                string reportCacheFolder = Path.Combine(AppManager.Instance.GetManager<IPlatformManager>().AccountIdFolder, "ExamRecords", terminalRecordId, ReportStorage.ReportFolder);

                if (!Directory.Exists(reportCacheFolder))
                {
                    Directory.CreateDirectory(reportCacheFolder);
                }

                ReportInfoSerializer.Serialize(Path.Combine(reportCacheFolder, isAdoptedAIReportCache ? AIAdoptReportCacheFileName : ReportCacheFileName), reportInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("SaveReportCache error {0}", ex));
            }
        }

        /// <summary>
        /// Returns without error when the record's report folder does not exist; otherwise it
        /// deletes just the named cache file.
        /// </summary>
        private void CleanReportCache(string recordId, string reprotCacheFileName)
        {
            try
            {
                string reportCacheFolder = Path.Combine(AppManager.Instance.GetManager<IPlatformManager>().AccountIdFolder, "ExamRecords", recordId, ReportStorage.ReportFolder);

                if (!Directory.Exists(reportCacheFolder))
                {
                    return;
                }

                FileHelper.DeleteFile(Path.Combine(reportCacheFolder, reprotCacheFileName));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"CleanReportCache exception: {ex}");
            }
        }

        /// <summary>
        /// Merges the record's adopt cache into a report: the cached description is appended after
        /// "\r\n" unless it is already contained, and every cached image is added. The report needs
        /// ReportDescription and ReportImages elements, which InitializeDefaultElementValues
        /// creates.
        /// </summary>
        private void AdoptAIDescriptionAndImages(ReportInfo reportInfo, string examRecordId)
        {
            ReportInfo reportInfoCache = GetReportCache(examRecordId, AIAdoptReportCacheFileName);
            if (reportInfoCache == null)
            {
                return;
            }
            if (reportInfoCache.ElementValues.ContainsKey(ElementTag.ReportDescription))
            {
                string reportDescriptionAdopt = reportInfoCache.ElementValues[ElementTag.ReportDescription].GetValue().ToString();
                string reportDescription      = reportInfo.ElementValues[ElementTag.ReportDescription].GetValue().ToString();

                if (!reportDescription.Contains(reportDescriptionAdopt))
                {
                    reportDescription = reportDescription + "\r\n" + reportDescriptionAdopt;
                }
                reportInfo.ElementValues[ElementTag.ReportDescription].SetValueWithValueChanged(reportDescription);
            }
            if (reportInfoCache.ElementValues.ContainsKey(ElementTag.ReportImages))
            {
                ImageListElementValue reportImages      = reportInfoCache.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                ImageListElementValue currentReportImgs = reportInfo.ElementValues[ElementTag.ReportImages] as ImageListElementValue;
                foreach (var img in reportImages.Value)
                {
                    currentReportImgs.AddValue(img);
                }
            }
        }
        /// <summary>
        /// Clears the edited report here and in the carotid generator; methods that read
        /// _reportData need InitializeReportData again afterwards.
        /// </summary>
        public void RestReportData()
        {
            _reportData = null;
            _carotidReportGenerator.SetReportData(null);
        }

        /// <summary>
        /// Passes straight through to the cloud report client and returns its result.
        /// </summary>
        public async Task<bool> SetReportQualtityState(string reportId, QualifiedState qualifiedState, QualityType qualityType)
        {
            return await _cloudClientManager.Report.SetReportQualtityState(reportId, qualifiedState, qualityType);
        }
        public async Task<bool> SetConsultationReportQualtityState(string reportId, ConsultationState qualifiedState, QualityType qualityType)
        {
            return await _cloudClientManager.Report.SetConsultationReportQualtityState(reportId, qualifiedState, qualityType);
        }


        public async Task<IEnumerable<CustomTagTree>> GetCustomTagTrees()
        {
            return await _cloudClientManager.Report.GetCustomTagTrees();
        }

        /// <summary>
        /// Clears the current list, which raises ReportInfosCollectionChanged through the list's
        /// callback.
        /// </summary>
        public void Clear__reportInfos()
        {
            _reportInfos.Clear();
        }

        /// <summary>
        /// Replaces the list object. Changes to the new list raise ReportInfosCollectionChanged
        /// only if the caller built it with a callback that does so.
        /// </summary>
        public void Refresh_reportInfos(NotificationList<ReportInfo> reportInfos)
        {
            _reportInfos = reportInfos;
        }

        /// <summary>
        /// Only raises OnShowQCLogoHandler with the report id and the commit flag.
        /// </summary>
        public void SetIfShowQCLogoOnReport(string reportId, bool isCommit)
        {
            OnShowQCLogoHandler?.Invoke(reportId, isCommit);
        }

        public event EventHandler<string> PreviewReportClosed;
        public event Action<string, bool> OnShowQCLogoHandler;
    }
}
