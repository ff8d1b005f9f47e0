/*
 * Keeps the list of consultation reports for the consultation record that the remote diagnosis
 * manager has selected, and raises ReportInfosCollectionChanged when that list changes. Changing
 * the selection clears the list or reloads it: cloud reports are fetched first, then reports from
 * local data storage are added. AddReportInfo and RemoveReportInfo change the list only for
 * reports whose RecordId element matches the selected record. Saving goes through the local data
 * manager. A per-record JSON cache file under the account folder holds a draft report, which
 * GetConsultationDefaultReport reloads and fills with default element values taken from the
 * consultation record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using Newtonsoft.Json;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    /// <summary>
    /// Gets all of its collaborating managers from AppManager.Instance in the constructor, so those
    /// managers must already be registered when this one is created.
    /// </summary>
    public class ConsultationReportManager : ClientManager, IConsultationReportManager
    {
        /// <summary>
        /// Raised from ReportCollectionChangedCallback with the arguments the NotificationList
        /// supplies, so subscribers see every change to the selected record's report list.
        /// </summary>
        public event EventHandler<CollectionChangedArgs<ConsultationReportInfo>> ReportInfosCollectionChanged;

        public ConsultationReportUploader ReportUploader => _reportUploader;


        /// <summary>
        /// Holds only reports of the currently selected record, because every add and remove goes
        /// through the RecordId check in AddReportInfo and RemoveReportInfo.
        /// </summary>
        private readonly NotificationList<ConsultationReportInfo> _reportInfos;
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;
        private readonly IAccountManager _accountManager;
        private readonly IPlatformManager _platformManager;
        private readonly IReportTemplateManager _reportTemplateManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly ConsultationReportUploader _reportUploader;

        /// <summary>
        /// Set on each call to InitializeConsultationReportDefaultElementValues and written into
        /// the DigitalSignature element of the report being initialised.
        /// </summary>
        private string signitureToken = "";

        /// <summary>
        /// Folder segment of the cache path, which is
        /// AccountIdFolder/ConsultationRecords/&lt;recordId&gt;/ReportStorage.ReportFolder/ReportCache.json.
        /// </summary>
        private const string ConsultationRecords = "ConsultationRecords";
        private const string CacheReportFileName = "ReportCache.json";

        /// <summary>
        /// Tags that RemoveUnusedElementValues keeps even when the template does not use them.
        /// SaveReport reads RecordId and ReportType right after trimming, and AddReportInfo and
        /// GetLocalReports match on RecordId, so these must survive.
        /// </summary>
        private readonly IEnumerable<ElementTag> _definedElementTags =
            new List<ElementTag>
                {
                    ElementTag.RecordId,
                    ElementTag.CreateUserId,
                    ElementTag.CreateTime,
                    ElementTag.UpdateTime,
                    ElementTag.ReportType,
                    ElementTag.ReportPhysician
                };

        /// <summary>
        /// The uploader receives this manager, and the selection subscription made here is removed
        /// in OnDisposeManagedResource.
        /// </summary>
        public ConsultationReportManager()
        {
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            // The callback forwards each change notification of the list to
            // ReportInfosCollectionChanged.
            _reportInfos = new NotificationList<ConsultationReportInfo>(ReportCollectionChangedCallback);
            _reportUploader = new ConsultationReportUploader(this, _localDataManager, _cloudClientManager);

            _remoteDiagnosisManager.SelectedConsultationRecordChanged += OnSelectedConulstionRecordChanged;
        }

        /// <summary>
        /// Only prepares the uploader's upload information; the report list itself loads when a
        /// record is selected.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            _reportUploader.InitializeUploadInfos();
        }

        /// <summary>
        /// Replaces any list entry with the same Id by the new report after making sure it carries
        /// a CreateUserName. If the report's record is not the selected one, the list stays
        /// unchanged, but the name is still added to newReportInfo. Errors are logged, not thrown.
        /// </summary>
        public void UpdateRemoteReportInfo(ConsultationReportInfo newReportInfo, ConsultationRecord consultationRecord)
        {
            try
            {
                var existReportInfo = _reportInfos.FirstOrDefault(r => r.Id == newReportInfo.Id);
                if (existReportInfo != null)
                {
                    RemoveReportInfo(existReportInfo);
                }

                var loginUser = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail;
                var createUserId = consultationRecord.ExpertInfo.Id;

                // Super user means the account has a feature named "SuperUser" and is not the
                // record's expert. Example: expert "A" and logged-in account "B" with the feature
                // gives true; logged-in "A" gives false even with the feature.
                var isSuperUser = loginUser.Features.FirstOrDefault(x => x.Name == "SuperUser") != null &&
                                  loginUser.Id != consultationRecord.ExpertInfo.Id;

                // An existing CreateUserName, for example one sent by the server, is kept
                // untouched.
                if (!newReportInfo.ElementValues.ContainsKey(ElementTag.CreateUserName))
                {
                    // Prefers the expert's DisplayName and falls back to Name. When both are
                    // empty, or a super user is acting, the current account's FullName is used
                    // instead.
                    var createUserName = !string.IsNullOrEmpty(consultationRecord?.ExpertInfo?.DisplayName)
                                            ? consultationRecord?.ExpertInfo?.DisplayName
                                            : consultationRecord?.ExpertInfo?.Name;

                    if (string.IsNullOrEmpty(createUserName) || isSuperUser)
                        createUserName = _accountManager.CurrentAccountDetail?.FullName;

                    newReportInfo.ElementValues.Add(ElementTag.CreateUserName,
                        new TextElementValue(createUserName));
                }

                AddReportInfo(newReportInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UpdateRemoteReportInfo error {ex}");
            }
        }

        /// <summary>
        /// Deletes only the cache file and leaves the folder in place; a missing folder returns at
        /// once. Errors are logged.
        /// </summary>
        public void CleanReportCache(string recordId)
        {
            try
            {
                var reportCacheFolder = Path.Combine(AppManager.Instance.GetManager<IPlatformManager>().AccountIdFolder,
                    ConsultationRecords, recordId, ReportStorage.ReportFolder);

                if (!Directory.Exists(reportCacheFolder))
                {
                    return;
                }

                FileHelper.DeleteFile(Path.Combine(reportCacheFolder, CacheReportFileName));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"CleanConsultationReportCache exception: {ex}");
            }
        }

        /// <summary>
        /// Trims unused element values before writing, so the cache holds only template tags plus
        /// the defined tags. A report without a RecordId value throws inside the try, so nothing is
        /// written and the error is logged.
        /// </summary>
        public void SaveReportCache(ConsultationReportInfo reportInfo)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);

                var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                var reportCacheFolder = Path.Combine(AppManager.Instance.GetManager<IPlatformManager>().AccountIdFolder,
                    ConsultationRecords, recordId, ReportStorage.ReportFolder);

                if (!Directory.Exists(reportCacheFolder))
                {
                    Directory.CreateDirectory(reportCacheFolder);
                }

                ReportInfoSerializer.Serialize(Path.Combine(reportCacheFolder, CacheReportFileName), reportInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SaveReportCache error {ex}");
            }
        }

        /// <summary>
        /// Returns the cached draft for the record, or a new report with the default template,
        /// after filling its default element values. Returns null if any step throws.
        /// </summary>
        public ConsultationReportInfo GetConsultationDefaultReport(ConsultationRecord consultationRecord)
        {
            try
            {
                var reportCacheFolder = Path.Combine(_platformManager.AccountIdFolder, ConsultationRecords,
                    consultationRecord.Id, ReportStorage.ReportFolder);

                var consultationReportInfo = GetReportCache(reportCacheFolder) ?? GenerateReportInfo();
                InitializeConsultationReportDefaultElementValues(consultationReportInfo, consultationRecord);

                return consultationReportInfo;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"InitializeReportData error {ex}");
                return null;
            }
        }

        /// <summary>
        /// For each file image with a non-empty Value, resolves its name through GetImageName and
        /// looks first for a server image with that Id, then for a server video. The matched item's
        /// ImageBytes become the image buffer. Images with no match keep their current buffer. A
        /// null report or an empty RecordId does nothing.
        /// </summary>
        public void InitalizeReortImages(ConsultationReportInfo reportInfo)
        {
            try
            {
                if (reportInfo?.ElementValues[ElementTag.RecordId]?.GetValue()?.ToString() is string recordId && !string.IsNullOrEmpty(recordId))
                {
                    var allValidImages = reportInfo.GetAllFileImageValues().Where(i => !string.IsNullOrEmpty(i.Value));
                    var serverImages = _remoteDiagnosisManager.GetConsultationImages(recordId);
                    var serverVideos = _remoteDiagnosisManager.GetConsultationVideos(recordId);
                    foreach (var image in allValidImages)
                    {
                        string imageName = GetImageName(image);
                        var serverImage = serverImages.FirstOrDefault(i => i.Id == imageName);
                        if (serverImage != null)
                        {
                            image.ImageBuffer = new ByteBuffer(serverImage.ImageBytes);
                        }
                        else
                        {
                            var serverVideo = serverVideos.FirstOrDefault(i => i.Id == imageName);

                            if (serverVideo != null)
                            {
                                image.ImageBuffer = new ByteBuffer(serverVideo.ImageBytes);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"InitializeReportInfoImagesAsync error {ex}");
            }
        }

        /// <summary>
        /// Loads the report list for recordId. The server call runs first because it is the only
        /// awaited step.
        /// </summary>
        public async Task GetReortInfosAsync(string recordId)
        {
            try
            {
                var serverReports = await GetServerReports(recordId);
                // Checked after the await so that a late reply for a record that is no longer
                // selected is dropped. Example: select A, start the fetch, select B; A's result is
                // discarded and B's load fills the list.
                if (_remoteDiagnosisManager.SelectedConsultationRecord?.Id != recordId)
                {
                    return;
                }

                // The clear and both refills happen while the object returned by
                // LockOnCollectionChanged is held, and it is released at the end of the using
                // block.
                using (_reportInfos.LockOnCollectionChanged())
                {
                    _reportInfos.Clear();
                    // Server reports go in before local ones, and both pass through AddReportInfo.
                    // Entries from the two sources with equal Ids are not merged.
                    AddRangeReportInfo(serverReports);
                    AddRangeReportInfo(GetLocalReports(recordId));

                    // Reports that arrive without a template get the default one, so later calls
                    // such as RemoveUnusedElementValues have tags to read.
                    foreach (var reportInfo in _reportInfos.Where(r => r.Template == null))
                    {
                        reportInfo.Template = _reportTemplateManager.DefaultReportTemplate;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetConsultationReortInfosAsync of record {recordId} error {ex}");
            }
        }

        /// <summary>
        /// Removes each element whose tag is neither a defined tag nor used by the template. The
        /// ToList snapshot is taken first because removing from the dictionary while enumerating it
        /// would throw. A null Template throws, which is logged, and nothing is removed.
        /// </summary>
        public void RemoveUnusedElementValues(ConsultationReportInfo reportInfo)
        {
            try
            {
                var usedTags = reportInfo.Template.GetAllTags();
                var removeTags = reportInfo.ElementValues
                    .Where(v => !_definedElementTags.Contains(v.Key) && !usedTags.Contains(v.Key)).ToList();
                foreach (var removeTag in removeTags)
                {
                    reportInfo.ElementValues.Remove(removeTag.Key);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"RemoveUnusedElementValues for report info {ex}");
            }
        }

        /// <summary>
        /// Stores the report locally and shows it in the list. A report whose ReportType text does
        /// not parse as a ReportType is not saved at all.
        /// </summary>
        public void SaveReport(ConsultationReportInfo reportInfo)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);
                var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                var reportType = reportInfo.ElementValues[ElementTag.ReportType].GetValue().ToString();
                if (Enum.TryParse(reportType, out ReportType type))
                {
                    switch (type)
                    {
                        // Saving a remote report creates a separate local copy: the type becomes
                        // LocalReport and a new Id is generated, so the remote entry stays in the
                        // list next to the copy.
                        case ReportType.RemoteReport:
                            reportInfo.ElementValues[ElementTag.ReportType].SetValue(ReportType.LocalReport);
                            reportInfo.Id = IdHelper.Generate<string>();
                            break;

                        default:
                            // For a local report, the entry with the same Id is taken out of the
                            // list and deleted from storage before the new version is stored,
                            // which keeps one stored copy per Id.
                            var existReportInfo = _reportInfos.FirstOrDefault(r => r.Id == reportInfo.Id);
                            if (existReportInfo != null)
                            {
                                RemoveReportInfo(existReportInfo);
                                _localDataManager.Delete(existReportInfo);
                            }
                            break;
                    }

                    // Stamped just before storing, so the saved report carries the save time.
                    reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);

                    _localDataManager.Store(reportInfo);
                    // AddReportInfo shows the report only if its record is still the selected one;
                    // the stored copy exists either way.
                    AddReportInfo(reportInfo);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SaveConsultationReport error {ex}");
            }
        }

        public void ClearCache()
        {
        }

        /// <summary>
        /// The caller fills the element values; only the template is set here.
        /// </summary>
        private ConsultationReportInfo GenerateReportInfo()
        {
            return new ConsultationReportInfo()
            {
                Template = _reportTemplateManager.DefaultReportTemplate
            };
        }

        /// <summary>
        /// Returns null when no cache file exists. Otherwise it deserialises the file and wraps the
        /// result. It then reattaches the loaded template with the same Id, or the default template
        /// when that Id is unknown. Exceptions propagate to GetConsultationDefaultReport, which
        /// logs them.
        /// </summary>
        private ConsultationReportInfo GetReportCache(string cacheFolder)
        {
            var reportFilePath = Path.Combine(cacheFolder, CacheReportFileName);
            if (File.Exists(reportFilePath))
            {
                var reportInfo = ReportInfoSerializer.DeSerialize(reportFilePath);
                var consultationReportInfo = new ConsultationReportInfo(reportInfo);
                var reportTemplate = _reportTemplateManager.ReportTemplates.FirstOrDefault(t => t.Id == consultationReportInfo.Template.Id);
                if (reportTemplate == null)
                {
                    reportTemplate = _reportTemplateManager.DefaultReportTemplate;

                }

                consultationReportInfo.Template = reportTemplate;
                return consultationReportInfo;
            }

            return null;
        }

        /// <summary>
        /// Fills element values from the consultation record and the current account. Tags handled
        /// only when absent keep what the user already entered. Physicians, inspection site,
        /// department, device, consultation number, signature and hospitals are overwritten from
        /// the record on every call.
        /// </summary>
        private void InitializeConsultationReportDefaultElementValues(ReportInfo reportInfo,
            ConsultationRecord consultationRecord)
        {
            var accountDetail = _accountManager.CurrentAccountDetail;
            // Signature order: the expert's token first, then the current account's token for a
            // super user, then the account's own token when it is still empty and the account is
            // the expert. Example: the expert logs in and has no expert token, so the account's
            // SignatureImageToken is used.
            signitureToken = consultationRecord.ExpertInfo.ExpertSignatureTonken;
            var isSuperUser = accountDetail.Features.FirstOrDefault(x => x.Name == "SuperUser") != null &&
                              accountDetail.Id != consultationRecord.ExpertInfo.Id;

            if (isSuperUser)
            {
                signitureToken = accountDetail.SignatureImageToken;
            }

            if (string.IsNullOrEmpty(signitureToken) && accountDetail.Id == consultationRecord.ExpertInfo.Id)
            {
                signitureToken = accountDetail.SignatureImageToken;
            }

            // GenderType.None and any value not listed leave the gender as an empty string.
            var gender = string.Empty;
            switch (consultationRecord.PatientGenderType)
            {
                case Protocol.Infrastructures.GenderType.None: break;
                case Protocol.Infrastructures.GenderType.Male: gender = "Male"; break;
                case Protocol.Infrastructures.GenderType.Female: gender = "Female"; break;
            }
            var userName = GetCurrentUserName();

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.RecordId))
            {
                reportInfo.ElementValues.Add(ElementTag.RecordId,
                    new TextElementValue(consultationRecord.Id));
            }

            // Uses the expert's Id, or the local data manager's AccountId when that Id is empty or
            // a super user is acting.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.CreateUserId))
            {
                var createUserId = consultationRecord?.ExpertInfo?.Id;
                if (string.IsNullOrEmpty(createUserId) || isSuperUser)
                    createUserId = _localDataManager.AccountId;

                reportInfo.ElementValues.Add(ElementTag.CreateUserId,
                    new TextElementValue(createUserId));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.CreateTime))
            {
                reportInfo.ElementValues.Add(ElementTag.CreateTime,
                    new DateTimeElementValue(DateTime.Now));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.UpdateTime))
            {
                reportInfo.ElementValues.Add(ElementTag.UpdateTime,
                    new DateTimeElementValue(DateTime.Now));
            }

            // New reports default to LocalReport as text, which SaveReport later parses with
            // Enum.TryParse.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportType))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportType,
                    new TextElementValue(ReportType.LocalReport.ToString()));
            }

            // Both branches compute the physician name the same way, so it is refreshed on each
            // call. The fallback is the current account's DisplayName, not FullName as in
            // UpdateRemoteReportInfo.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportPhysician))
            {
                var createrName = !string.IsNullOrEmpty(consultationRecord?.ExpertInfo?.DisplayName)
                        ? consultationRecord?.ExpertInfo?.DisplayName
                        : consultationRecord?.ExpertInfo?.Name;

                if (string.IsNullOrEmpty(createrName) || isSuperUser)
                    createrName = userName;


                reportInfo.ElementValues.Add(ElementTag.ReportPhysician,
                    new TextElementValue(createrName));
            }
            else
            {
                var createrName = !string.IsNullOrEmpty(consultationRecord?.ExpertInfo?.DisplayName)
                        ? consultationRecord?.ExpertInfo?.DisplayName
                        : consultationRecord?.ExpertInfo?.Name;

                if (string.IsNullOrEmpty(createrName) || isSuperUser)
                    createrName = userName;


                reportInfo.ElementValues[ElementTag.ReportPhysician].SetValue(createrName);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ScanPhysician))
            {
                reportInfo.ElementValues.Add(ElementTag.ScanPhysician,
                    new TextElementValue(consultationRecord.ScanDoctor));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.ScanPhysician].SetValue(consultationRecord.ScanDoctor);
            }

            // Without a template, the patient, hospital and signature fields below are skipped;
            // the fields above are still set.
            if (reportInfo.Template == null)
                return;

            // Hospital, patient id, name, age, gender, exam date and report time are set only when
            // absent, so once a report is saved or cached they keep their stored values.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.HospitalName))
            {
                reportInfo.ElementValues.Add(ElementTag.HospitalName,
                    new TextElementValue(consultationRecord.CentralHospital.DisplayName));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientId))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientId,
                    new TextElementValue(consultationRecord.PatientID));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientName))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientName,
                    new TextElementValue(consultationRecord.PatientName));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientAge))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientAge,
                    new TextElementValue(consultationRecord.PatientAge));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientGender))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientGender,
                    new TextElementValue(gender));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientExamDate))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientExamDate,
                    new DateTimeElementValue(consultationRecord.AppointmentTime));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientInspectionSiteSingle))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientInspectionSiteSingle,
                    new TextElementValue(consultationRecord.CheckPoint));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.PatientInspectionSiteSingle].SetValue(consultationRecord.CheckPoint);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientApplicationDepartment))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientApplicationDepartment,
                    new TextElementValue(consultationRecord.PrimaryHosptial.OrganizationName));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.PatientApplicationDepartment].SetValue(consultationRecord.PrimaryHosptial.OrganizationName);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientDeviceNumber))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientDeviceNumber,
                    new TextElementValue(consultationRecord.TerminalInfo?.Model));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.PatientDeviceNumber].SetValue(consultationRecord.TerminalInfo?.Model);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.InspectionPhysician))
            {
                reportInfo.ElementValues.Add(ElementTag.InspectionPhysician,
                    new TextElementValue(consultationRecord.ScanDoctor));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.InspectionPhysician].SetValue(consultationRecord.ScanDoctor);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportTime))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportTime,
                    new DateTimeElementValue(DateTime.Now));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ConsultationNumber))
            {
                reportInfo.ElementValues.Add(ElementTag.ConsultationNumber,
                    new TextElementValue(consultationRecord.ConsultationNumber));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.ConsultationNumber].SetValue(consultationRecord.ConsultationNumber);
            }

            // The signature is a FileImageValue tagged with ExamDataId "DigitalSignature". For an
            // existing value, the token is replaced and the tag is filled in only when empty. The
            // cast requires an existing value to be a FileImageValue.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.DigitalSignature))
            {
                reportInfo.ElementValues.Add(ElementTag.DigitalSignature,
                    new FileImageValue(signitureToken)
                    {
                        ExamDataId = "DigitalSignature"
                    });
            }
            else
            {
                reportInfo.ElementValues[ElementTag.DigitalSignature].SetValue(signitureToken);
                if (string.IsNullOrEmpty(((FileImageValue)reportInfo.ElementValues[ElementTag.DigitalSignature]).ExamDataId))
                {
                    ((FileImageValue)reportInfo.ElementValues[ElementTag.DigitalSignature]).ExamDataId = "DigitalSignature";

                }
            }


            // Both hospital names are refreshed from the record on every call, the same as the
            // department above.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ApplyForHospital))
            {
                reportInfo.ElementValues.Add(ElementTag.ApplyForHospital,
                    new TextElementValue(consultationRecord.PrimaryHosptial.DisplayName));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.ApplyForHospital].SetValue(consultationRecord.PrimaryHosptial.DisplayName);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ConsultationHospital))
            {
                reportInfo.ElementValues.Add(ElementTag.ConsultationHospital,
                    new TextElementValue(consultationRecord.CentralHospital.DisplayName));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.ConsultationHospital].SetValue(consultationRecord.CentralHospital.DisplayName);
            }
        }

        /// <summary>
        /// Removes the report only when a record is selected and the report's RecordId equals that
        /// record's Id; otherwise it does nothing.
        /// </summary>
        private void RemoveReportInfo(ConsultationReportInfo reportInfo)
        {
            if (_remoteDiagnosisManager.SelectedConsultationRecord != null
                && reportInfo.ElementValues.TryGetValue(ElementTag.RecordId, out var value)
                && value.GetValue().ToString() == _remoteDiagnosisManager.SelectedConsultationRecord.Id)
            {
                _reportInfos.Remove(reportInfo);
            }
        }

        /// <summary>
        /// Adds the report only when it belongs to the selected record, and does not check for an
        /// existing entry with the same Id. Callers that replace a report remove the old entry
        /// first.
        /// </summary>
        private void AddReportInfo(ConsultationReportInfo reportInfo)
        {
            if (_remoteDiagnosisManager.SelectedConsultationRecord != null
                && reportInfo.ElementValues.TryGetValue(ElementTag.RecordId, out var value)
                && value.GetValue().ToString() == _remoteDiagnosisManager.SelectedConsultationRecord.Id)
            {
                _reportInfos.Add(reportInfo);
            }
        }

        /// <summary>
        /// Returns a new List each call, so changes to it do not reach the managed collection.
        /// </summary>
        public List<ConsultationReportInfo> ConsultationReportInfos => _reportInfos.ToList();

        private void AddRangeReportInfo(IEnumerable<ConsultationReportInfo> reportInfos)
        {
            foreach (var reportInfo in reportInfos)
            {
                AddReportInfo(reportInfo);
            }
        }

        private string GetCurrentUserName()
        {
            return AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.DisplayName;
        }

        /// <summary>
        /// On failure it logs the error and returns an empty list, so GetReortInfosAsync still
        /// loads the local reports.
        /// </summary>
        private async Task<IEnumerable<ConsultationReportInfo>> GetServerReports(string recordId)
        {
            try
            {
                return await _cloudClientManager.Report.GetConsultationReportsAsync(recordId);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetConsultationServerReports of record {recordId} error {ex}");
            }

            return new List<ConsultationReportInfo>();
        }

        /// <summary>
        /// Passes an expression to the local data manager that matches stored reports whose
        /// RecordId value, as text, equals recordId.
        /// </summary>
        private IEnumerable<ConsultationReportInfo> GetLocalReports(string recordId)
        {
            var condition =
                (System.Linq.Expressions.Expression<Func<ConsultationReportInfo, bool>>)(m =>
                    m.ElementValues[ElementTag.RecordId].GetValue().ToString() == recordId);
            return _localDataManager.GetMany(condition);
        }

        private void ReportCollectionChangedCallback(object sender, CollectionChangedArgs<ConsultationReportInfo> collectionChangedArgs)
        {
            ReportInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// Event handler: clears the list when the selection is removed and reloads it otherwise.
        /// GetReortInfosAsync catches its own errors, so nothing escapes this async void method.
        /// </summary>
        private async void OnSelectedConulstionRecordChanged(object sender, EventArgs e)
        {
            if (_remoteDiagnosisManager.SelectedConsultationRecord == null)
            {
                _reportInfos.Clear();
            }
            else
            {
                await GetReortInfosAsync(_remoteDiagnosisManager.SelectedConsultationRecord.Id);
            }
        }

        /// <summary>
        /// Detaches from the selection event subscribed in the constructor.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            _remoteDiagnosisManager.SelectedConsultationRecordChanged -= OnSelectedConulstionRecordChanged;
        }

        /// <summary>
        /// Deletes the report from storage first, then takes it out of the list if it belongs to
        /// the selected record. Errors are logged.
        /// </summary>
        public void DeleteLocalReport(ConsultationReportInfo reportInfo)
        {
            try
            {
                _localDataManager.Delete(reportInfo);
                RemoveReportInfo(reportInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"DeleteConsultationLocalReport error {ex}");
            }
        }

        /// <summary>
        /// Deletes every stored report of the record but leaves the in-memory list unchanged. This
        /// method has no try/catch, so storage errors reach the caller.
        /// </summary>
        public void DeleteLocalReports(string consultationRecordId)
        {
            var condition =
                (System.Linq.Expressions.Expression<Func<ConsultationReportInfo, bool>>)(m =>
                    m.ElementValues[ElementTag.RecordId].GetValue().ToString() == consultationRecordId);
            _localDataManager.Delete(condition);
        }

        /// <summary>
        /// Uses the name mapped by ImageMappingManager for the image's Value; when no mapping
        /// exists, the Value itself is the name compared with server image and video Ids.
        /// </summary>
        private string GetImageName(FileImageValue fileImageValue)
        {
            var imageName = ImageMappingManager.GetImageName(fileImageValue.Value);

            if (string.IsNullOrEmpty(imageName))
            {
                imageName = fileImageValue.Value;
            }

            return imageName;
        }

        /// <summary>
        /// Forwards directly to the cloud client's report service, and exceptions propagate to the
        /// caller.
        /// </summary>
        public async Task<IEnumerable<CustomTagTree>> GetCustomTagTrees()
        {
            return await _cloudClientManager.Report.GetCustomTagTrees();
        }
    }
}
