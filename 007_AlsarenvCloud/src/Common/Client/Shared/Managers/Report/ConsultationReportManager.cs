/*
 * Keeps an observable list of the consultation reports that belong to the currently selected
 * consultation record. The list is rebuilt from server reports plus locally stored reports
 * whenever the selection changes, and every change is re-raised through
 * ReportInfosCollectionChanged. A report being edited can be cached as a JSON file in a per-record
 * folder under the account folder. A default report is built from that cache, or from scratch, and
 * then filled with values taken from the consultation record. Saving stores a report through the
 * local data manager, and a remote report is turned into a new local copy. Add and remove go
 * through filters that only touch the list when the report's RecordId matches the selected record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using IElementValue = Alsaren.vCloud.Report.Shared.Models.IElementValue;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public class ConsultationReportManager : ClientManager, IConsultationReportManager, ILoadDataBeforeShowMainPageManager, ICacheManager
    {
        /// <summary>
        /// Path segment placed between the account folder and the record id when building the
        /// report cache folder.
        /// </summary>
        private const string ConsultationRecords = "ConsultationRecords";
        /// <summary>
        /// Each record has exactly one cache file, so saving the cache again overwrites the earlier
        /// one.
        /// </summary>
        private const string CacheReportFileName = "ReportCache.json";

        /// <summary>
        /// Holds only reports whose RecordId equals the selected record's id, because AddReportInfo
        /// and RemoveReportInfo enforce that filter.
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
        /// Bookkeeping tags that RemoveUnusedElementValues keeps even when the template does not
        /// use them. SaveReport, the list filters and GetLocalReports read RecordId, ReportType and
        /// UpdateTime.
        /// </summary>
        private readonly IEnumerable<ElementTag> _definedElementTags = new List<ElementTag>()
        {
            ElementTag.RecordId,
            ElementTag.CreateUserId,
            ElementTag.CreateTime,
            ElementTag.UpdateTime,
            ElementTag.ReportType,
            ElementTag.ReportPhysician
        };

        public event EventHandler<CollectionChangedArgs<ConsultationReportInfo>> ReportInfosCollectionChanged;

        public ConsultationReportUploader ReportUploader => _reportUploader;

        /// <summary>
        /// The managers are resolved from AppManager, so they must be registered before this
        /// manager is created. The selection subscription made here is undone in
        /// OnDisposeManagedResource.
        /// </summary>
        public ConsultationReportManager()
        {
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _remoteDiagnosisManager = AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            // The callback forwards every list change to the public ReportInfosCollectionChanged
            // event.
            _reportInfos = new NotificationList<ConsultationReportInfo>(ReportCollectionChangedCallback);
            
            _reportUploader = new ConsultationReportUploader(this, _localDataManager, _cloudClientManager);

            _remoteDiagnosisManager.SelectedConsultationRecordChanged += OnSelectedConulstionRecordChanged;
        }
        
        /// <summary>
        /// Runs before the main page appears, so the uploader's upload state is ready before any
        /// report is shown.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            _reportUploader.InitializeUploadInfos();
        }

        /// <summary>
        /// Replaces a report with the same Id in the list. The old entry is removed first so the Id
        /// never appears twice. Both steps are skipped silently when the report belongs to a record
        /// other than the selected one.
        /// </summary>
        public void UpdateRemoteReportInfo(ConsultationReportInfo newReportInfo)
        {
            try
            {
                var reportInfo = _reportInfos.FirstOrDefault(r => r.Id == newReportInfo.Id);
                if (reportInfo != null)
                {
                    RemoveReportInfo(reportInfo);
                }

                // Fills CreateUserName from the current account's FullName only when it is absent.
                // If there is no account detail, the value is null.
                if (!newReportInfo.ElementValues.ContainsKey(ElementTag.CreateUserName))
                {
                    newReportInfo.ElementValues.Add(ElementTag.CreateUserName, new TextElementValue(_accountManager.CurrentAccountDetail?.FullName));
                }

                AddReportInfo(newReportInfo);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"UpdateRemoteReportInfo error {e}");
            }
        }

        /// <summary>
        /// Deletes only the cache file and leaves the folder in place. A missing folder means there
        /// is nothing to clean. Any error is logged rather than thrown.
        /// </summary>
        public void CleanReportCache(string recordId)
        {
            try
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                var cacheFolder = Path.Combine(platformManager.AccountIdFolder, ConsultationRecords, recordId, ReportStorage.ReportFolder);

                if (!Directory.Exists(cacheFolder))
                {
                    return;
                }

                var reportCachePath = Path.Combine(cacheFolder, CacheReportFileName);
                FileHelper.DeleteFile(reportCachePath);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CleanConsultationReportCache exception: {e}");
            }
        }

        /// <summary>
        /// Prunes unused values before writing, so the cache holds only template tags and
        /// bookkeeping tags. A report without RecordId fails at the lookup below, and the error is
        /// logged.
        /// </summary>
        public void SaveReportCache(ConsultationReportInfo reportInfo)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);

                var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();

                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                var cacheFolder = Path.Combine(platformManager.AccountIdFolder, ConsultationRecords, recordId, ReportStorage.ReportFolder);

                if (!Directory.Exists(cacheFolder))
                {
                    Directory.CreateDirectory(cacheFolder);
                }

                var reportCachePath = Path.Combine(cacheFolder, CacheReportFileName);
                ReportInfoSerializer.Serialize(reportCachePath, reportInfo);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SaveReportCache error {e}");
            }
        }

        /// <summary>
        /// Returns the cached draft for the record if one exists, otherwise a new report on the
        /// default template. Record-derived fields are then filled in. Returns null if anything
        /// throws.
        /// </summary>
        public ConsultationReportInfo GetConsultationDefaultReport(ConsultationRecord consultationRecord)
        {
            try
            {
                var cacheFolder = Path.Combine(_platformManager.AccountIdFolder, ConsultationRecords, consultationRecord.Id, ReportStorage.ReportFolder);
                var reportInfo = GetReportCache(cacheFolder) ?? GenerateReportInfo();
                InitializeConsultationReportDefaultElementValues(reportInfo, consultationRecord);

                return reportInfo;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"InitializeReportData error {e}");
                return null;
            }
        }

        /// <summary>
        /// Attaches image bytes to each file-image value whose Value is not empty. The resolved
        /// name is looked up by Id among the consultation's images first, then among its videos. A
        /// value with no match keeps whatever buffer it already had.
        /// </summary>
        public void InitalizeReortImages(ConsultationReportInfo reportInfo)
        {
            try
            {
                if (reportInfo == null)
                {
                    return;
                }

                // A null value or an empty id ends the method without touching any image value.
                var consultationRecordId = reportInfo.ElementValues[ElementTag.RecordId]?.GetValue()?.ToString();
                if (string.IsNullOrEmpty(consultationRecordId))
                {
                    return;
                }

                var fileImageValues = reportInfo.GetAllFileImageValues().Where(i => !string.IsNullOrEmpty(i.Value));
                var consultationImages = _remoteDiagnosisManager.GetConsultationImages(consultationRecordId);
                var consultationVideos = _remoteDiagnosisManager.GetConsultationVideos(consultationRecordId);

                foreach (var fileImageValue in fileImageValues)
                {
                    var imageName = GetImageName(fileImageValue);

                    var consultationImage = consultationImages.FirstOrDefault(i => i.Id == imageName);
                    if (consultationImage != null)
                    {
                        fileImageValue.ImageBuffer = new ByteBuffer(consultationImage.ImageBytes);
                    }
                    else
                    {
                        var consultationVideo = consultationVideos.FirstOrDefault(i => i.Id == imageName);
                        if (consultationVideo != null)
                        {
                            fileImageValue.ImageBuffer = new ByteBuffer(consultationVideo.ImageBytes);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"InitializeReportInfoImagesAsync error {e}");
            }
        }

        /// <summary>
        /// Rebuilds the list for one record, putting server reports first and local reports after
        /// them. Reports that arrive without a template get the default template.
        /// </summary>
        public async Task GetReortInfosAsync(string recordId)
        {
            try
            {
                var serverReports = await GetServerReports(recordId);
                // The selection can change while the server call is awaited. In that case these
                // results belong to a record that is no longer shown and are dropped.
                if (_remoteDiagnosisManager.SelectedConsultationRecord?.Id != recordId)
                {
                    return;
                }

                // Clearing and refilling happen inside this using scope. The lock is released when
                // the block ends, including when an exception is thrown.
                using (_reportInfos.LockOnCollectionChanged())
                {
                    _reportInfos.Clear();

                    AddRangeReportInfo(serverReports);

                    var localReports = GetLocalReports(recordId);
                    AddRangeReportInfo(localReports);

                    var noTemplateReportInfos = _reportInfos.Where(r => r.Template == null);
                    foreach (var noTemplateReportInfo in noTemplateReportInfos)
                    {
                        noTemplateReportInfo.Template = _reportTemplateManager.DefaultReportTemplate;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetConsultationReortInfosAsync of record {recordId} error {e}");
            }
        }

        /// <summary>
        /// Removes element values whose tag is neither bookkeeping nor used by the template. For
        /// example, a template using only PatientName, with values {RecordId, PatientName,
        /// HospitalName}, loses HospitalName. A null template throws, the error is logged, and
        /// nothing is removed.
        /// </summary>
        public void RemoveUnusedElementValues(ConsultationReportInfo reportInfo)
        {
            try
            {
                var usedTags = reportInfo.Template.GetAllTags();
                // The tags are copied with ToList before the loop, so the loop does not remove
                // entries from the dictionary it is still enumerating.
                var unusedElementValues = reportInfo.ElementValues.Where(v => !_definedElementTags.Contains(v.Key) && !usedTags.Contains(v.Key)).ToList();

                foreach (var unusedElementValue in unusedElementValues)
                {
                    reportInfo.ElementValues.Remove(unusedElementValue.Key);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RemoveUnusedElementValues for report info {e}");
            }
        }

        /// <summary>
        /// Stores a report locally and refreshes the list. If the ReportType text does not parse as
        /// ReportType, nothing is stored, added or changed after the pruning step.
        /// </summary>
        public void SaveReport(ConsultationReportInfo reportInfo)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);

                var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                // ReportType is stored as the enum name's text (see the default filled in
                // InitializeConsultationReportDefaultElementValues), so it is parsed back here.
                if (Enum.TryParse(reportInfo.ElementValues[ElementTag.ReportType].GetValue().ToString(), out ReportType reportType))
                {
                    // Saving a remote report makes a local copy with a fresh Id. The remote entry
                    // stays in the list next to the new copy.
                    if (reportType == ReportType.RemoteReport)
                    {
                        reportInfo.ElementValues[ElementTag.ReportType].SetValue(ReportType.LocalReport);
                        reportInfo.Id = IdHelper.Generate<string>();
                    }
                    else
                    {
                        // For a local report, the earlier entry with the same Id is removed from
                        // the list and from the store, so the Store call below does not leave an
                        // old copy behind.
                        var deleteReport = _reportInfos.FirstOrDefault(r => r.Id == reportInfo.Id);
                        if (deleteReport != null)
                        {
                            RemoveReportInfo(deleteReport);
                            _localDataManager.Delete(deleteReport);
                        }
                    }
                    // UpdateTime is stamped on every save, whereas CreateTime is only set when
                    // missing.
                    reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
                    _localDataManager.Store(reportInfo);
                    AddReportInfo(reportInfo);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SaveConsultationReport error {e}");
            }
        }

        public void ClearCache()
        {
        }

        /// <summary>
        /// The new report has no element values. GetConsultationDefaultReport fills them in
        /// straight afterwards.
        /// </summary>
        private ConsultationReportInfo GenerateReportInfo()
        {
            var reportInfo = new ConsultationReportInfo
            {
                Template = _reportTemplateManager.DefaultReportTemplate,
            };

            return reportInfo;
        }

        /// <summary>
        /// Returns null when the record has no cache file. Otherwise the cached template is swapped
        /// for the live template with the same Id, or for the default template if no template has
        /// that Id.
        /// </summary>
        private ConsultationReportInfo GetReportCache(string cacheFolder)
        {
            var reportCachePath = Path.Combine(cacheFolder, CacheReportFileName);

            if (File.Exists(reportCachePath))
            {
                var reportInfo = ReportInfoSerializer.DeSerialize(reportCachePath);
                var consultationReportInfo = new ConsultationReportInfo(reportInfo);

                var template = _reportTemplateManager.ReportTemplates.FirstOrDefault(t => t.Id == consultationReportInfo.Template.Id);
                if (template == null)
                {
                    template = _reportTemplateManager.DefaultReportTemplate;
                }

                consultationReportInfo.Template = template;

                return consultationReportInfo;
            }

            return null;
        }

        /// <summary>
        /// Adds the bookkeeping tags only when they are missing, so a cached draft keeps its own
        /// CreateTime and ReportType. Record-derived fields are filled only when a template is
        /// present.
        /// </summary>
        private void InitializeConsultationReportDefaultElementValues(ReportInfo reportInfo, ConsultationRecord consultationRecord)
        {
            var patientGender = string.Empty;
            // Any gender other than Male or Female leaves the PatientGender text empty.
            switch (consultationRecord.PatientGenderType)
            {
                case GenderType.Male:
                    patientGender = "Male";
                    break;
                case GenderType.Female:
                    patientGender = "Female";
                    break;
            }

            var userName = GetCurrentUserName();

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.RecordId))
            {
                reportInfo.ElementValues.Add(ElementTag.RecordId, new TextElementValue(consultationRecord.Id));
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
                // Written as the enum name text so that Enum.TryParse in SaveReport reads it back.
                // For example, "LocalReport" parses to ReportType.LocalReport.
                reportInfo.ElementValues.Add(
                    ElementTag.ReportType, new TextElementValue(vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report.ReportType.LocalReport.ToString()));
            }

            // ReportPhysician is set to the current user when it is missing or blank. When a
            // template is present, it is overwritten later with the expert's name.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportPhysician))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportPhysician, new TextElementValue(userName));
            }
            else if (string.IsNullOrWhiteSpace(reportInfo.ElementValues[ElementTag.ReportPhysician].GetValue().ToString()))
            {
                reportInfo.ElementValues[ElementTag.ReportPhysician].SetValue(userName);
            }

            // Without a template, only the bookkeeping tags and ReportPhysician are filled.
            if (reportInfo.Template == null)
            {
                return;
            }

            // Hospital, patient id, name, age, gender and exam date are filled only when absent,
            // so edits saved in a cached draft survive reloading.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.HospitalName))
            {
                reportInfo.ElementValues.Add(ElementTag.HospitalName, new TextElementValue(consultationRecord.CentralHospital.DisplayName));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientId))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientId, new TextElementValue(consultationRecord.PatientID));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientName))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientName, new TextElementValue(consultationRecord.PatientName));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientAge))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientAge, new TextElementValue(consultationRecord.PatientAge));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientGender))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientGender, new TextElementValue(patientGender));
            }
            
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientExamDate))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientExamDate, new DateTimeElementValue(consultationRecord.AppointmentTime));
            }

            // Inspection site, department, report physician, device, inspection physician and
            // consultation number are overwritten on every call. Each time the report is opened,
            // they take the record's current values.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientInspectionSiteSingle))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientInspectionSiteSingle, new TextElementValue(consultationRecord.CheckPoint));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.PatientInspectionSiteSingle].SetValue(consultationRecord.CheckPoint);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientApplicationDepartment))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientApplicationDepartment, new TextElementValue(consultationRecord.PrimaryHosptial.OrganizationName));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.PatientApplicationDepartment].SetValue(consultationRecord.PrimaryHosptial.OrganizationName);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportPhysician))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportPhysician, new TextElementValue(consultationRecord.ExpertInfo.DisplayName));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.ReportPhysician].SetValue(consultationRecord.ExpertInfo.DisplayName);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.PatientDeviceNumber))
            {
                reportInfo.ElementValues.Add(ElementTag.PatientDeviceNumber, new TextElementValue(consultationRecord.TerminalInfo?.Model));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.PatientDeviceNumber].SetValue(consultationRecord.TerminalInfo?.Model);
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.InspectionPhysician))
            {
                reportInfo.ElementValues.Add(ElementTag.InspectionPhysician, new TextElementValue(consultationRecord.ExpertInfo.DisplayName));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.InspectionPhysician].SetValue(consultationRecord.ExpertInfo.DisplayName);
            }

            // ReportTime is set once, at first initialization, and is not refreshed after that.
            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ReportTime))
            {
                reportInfo.ElementValues.Add(ElementTag.ReportTime, new DateTimeElementValue(DateTime.Now));
            }

            if (!reportInfo.ElementValues.ContainsKey(ElementTag.ConsultationNumber))
            {
                reportInfo.ElementValues.Add(ElementTag.ConsultationNumber, new TextElementValue(consultationRecord.ConsultationNumber));
            }
            else
            {
                reportInfo.ElementValues[ElementTag.ConsultationNumber].SetValue(consultationRecord.ConsultationNumber);
            }
        }

        /// <summary>
        /// Removes from the list only when a record is selected and the report's RecordId text
        /// equals that record's id. In any other case the call does nothing.
        /// </summary>
        private void RemoveReportInfo(ConsultationReportInfo reportInfo)
        {
            if (_remoteDiagnosisManager.SelectedConsultationRecord != null &&
                reportInfo.ElementValues.TryGetValue(ElementTag.RecordId, out var value) &&
                value.GetValue().ToString() == _remoteDiagnosisManager.SelectedConsultationRecord.Id)
            {
                _reportInfos.Remove(reportInfo);
            }
        }

        /// <summary>
        /// Uses the same filter as RemoveReportInfo. Reports of other records are ignored without
        /// error, so callers can pass any report.
        /// </summary>
        private void AddReportInfo(ConsultationReportInfo reportInfo)
        {
            if (_remoteDiagnosisManager.SelectedConsultationRecord != null &&
                reportInfo.ElementValues.TryGetValue(ElementTag.RecordId, out var value) &&
                value.GetValue().ToString() == _remoteDiagnosisManager.SelectedConsultationRecord.Id)
            {
                _reportInfos.Add(reportInfo);
            }
        }

        private void AddRangeReportInfo(IEnumerable<ConsultationReportInfo> reportInfos)
        {
            foreach (var reportInfo in reportInfos)
            {
                AddReportInfo(reportInfo);
            }
        }

        /// <summary>
        /// Returns the display name of the current account, whereas UpdateRemoteReportInfo uses the
        /// account's FullName.
        /// </summary>
        private string GetCurrentUserName()
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var userDetails = accountManager.CurrentAccountDetail;
            return userDetails.DisplayName;
        }

        /// <summary>
        /// A failed fetch is logged and returns an empty list, so GetReortInfosAsync still goes on
        /// to load the local reports.
        /// </summary>
        private async Task<IEnumerable<ConsultationReportInfo>> GetServerReports(string recordId)
        {
            try
            {
                var serReports = await _cloudClientManager.Report.GetConsultationReportsAsync(recordId);
                return serReports;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetConsultationServerReports of record {recordId} error {e}");
            }

            return new List<ConsultationReportInfo>();
        }

        /// <summary>
        /// Selects stored reports by comparing each report's RecordId text with the requested id.
        /// </summary>
        private IEnumerable<ConsultationReportInfo> GetLocalReports(string recordId)
        {
            var localReports = _localDataManager.GetMany<ConsultationReportInfo>(m =>
                m.ElementValues[ElementTag.RecordId]
                    .GetValue()
                    .ToString() ==
                recordId);
            return localReports;
        }

        private void ReportCollectionChangedCallback(object sender, CollectionChangedArgs<ConsultationReportInfo> collectionChangedArgs)
        {
            ReportInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// An async void handler: a null selection empties the list, and any other selection
        /// triggers a reload. GetReortInfosAsync logs its own errors.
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

        protected override void OnDisposeManagedResource()
        {
            _remoteDiagnosisManager.SelectedConsultationRecordChanged -= OnSelectedConulstionRecordChanged;
        }

        /// <summary>
        /// Deletes the report from the store first, then removes it from the list through the
        /// selected-record filter.
        /// </summary>
        public void DeleteLocalReport(ConsultationReportInfo reportInfo)
        {
            try
            {
                _localDataManager.Delete(reportInfo);
                RemoveReportInfo(reportInfo);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"DeleteConsultationLocalReport error {e}");
            }
        }

        /// <summary>
        /// Deletes every stored report of the record without changing the in-memory list. It has no
        /// try block, so errors propagate to the caller.
        /// </summary>
        public void DeleteLocalReports(string consultationRecordId)
        {
            _localDataManager.Delete<ConsultationReportInfo>(m => m.ElementValues[ElementTag.RecordId].GetValue().ToString() == consultationRecordId);
        }

        /// <summary>
        /// Uses the mapped image name when ImageMappingManager returns one. Otherwise the raw Value
        /// is used as the image or video Id.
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
    }
}
