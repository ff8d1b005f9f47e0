/*
 * Keeps the list of reports for the currently selected exam record, merged from the cloud server
 * and local storage, and raises an event whenever that list changes. When the selection changes, a
 * background task guarded by a semaphore clears and reloads the list: server reports first, tagged
 * remote, then local ones, tagged local. After that, saves from the report editor and changes in
 * the uploader's queue are applied one item at a time, filtered to the selected record. The editor
 * and the uploader share one editor instance, and the three event subscriptions made at
 * construction are removed on disposal. Report images are filled from a local cache keyed by
 * record id and image name, or else fetched from the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Controls;
using Alsaren.vCloud.Common.Client.Shared.Default.Managers.Data.Transitions;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.CloudException;
using Alsaren.vCloud.Common.Client.Shared.Managers.Data.Kind;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Exceptions;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report.DataSource;
using Alsaren.vCloud.Common.Client.Shared.UnitOfWorks;
using Alsaren.vCloud.Protocol.Transitions;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public class ReportManager : ClientManager, IReportManager
    {
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly NotificationList<ReportInfo> _reportInfos;
        private readonly IExamRecordManager _examRecordManager;
        private readonly IExamDataManager _examDataManager;
        private readonly ILocalExamImageManager _localExamImageManager;
        private readonly ISystemManager _systemManager;
        private readonly ReportEditor _reportEditor;
        private ReportUploader _reportUploader;
        private readonly SemaphoreSlim _reloadLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Collaborators are pulled from the application-wide manager registry, so those managers
        /// must already be registered when this one is created.
        /// </summary>
        public ReportManager()
        {
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _examRecordManager = AppManager.Instance.GetManager<IExamRecordManager>();
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            _localExamImageManager = AppManager.Instance.GetManager<ILocalExamImageManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();

            _reportEditor = new ReportEditor();
            // The uploader is handed the same editor instance this manager keeps, so editing and
            // uploading work on one editor.
            _reportUploader = new ReportUploader(_reportEditor);
            // Every change to the displayed list goes through CollectionChangedCallback and is
            // re-raised as ReportInfosCollectionChanged.
            _reportInfos = new NotificationList<ReportInfo>(CollectionChangedCallback);

            _examRecordManager.SelectedExamRecordChanged += OnSelectedExamRecordChanged;
            ReportUploader.UploadCollectionChanged += OnUploadCollectionChanged;
            _reportEditor.SavedCollectionChanged += OnSavedCollectionChanged;
        }

        public event EventHandler<CollectionChangedArgs<ReportInfo>> ReportInfosCollectionChanged;

        public IEnumerable<ReportInfo> ReportInfos => _reportInfos;
        public ReportUploader ReportUploader => _reportUploader;

        private void OnSavedCollectionChanged(object sender, CollectionChangedArgs<ReportInfo> e)
        {
            UpdateReportInfos(e.AddedItems, e.RemovedItems);
        }

        private void OnUploadCollectionChanged(object sender, CollectionChangedArgs<UploadInfo> e)
        {
            // Either side of the change may be null; the projections then stay null, and
            // UpdateReportInfos skips that half.
            IEnumerable<ReportInfo> addedReportInfos = e.AddedItems?.Select(i => i.ReportInfo);
            IEnumerable<ReportInfo> removedReportInfos = e.RemovedItems?.Select(i => i.ReportInfo);

            UpdateReportInfos(addedReportInfos, removedReportInfos);
        }

        private void UpdateReportInfos(IEnumerable<ReportInfo> addedItems, IEnumerable<ReportInfo> removedItems)
        {
            // With no record selected nothing is displayed, so incoming changes are dropped rather
            // than queued.
            if (_examRecordManager.SelectedExamRecord == null) return;

            if (removedItems != null)
            {
                // Removals are applied before additions, and only items belonging to the selected
                // record are considered.
                foreach (ReportInfo item in removedItems.Where(i => i.RecordId == _examRecordManager.SelectedExamRecord.Id))
                {
                    // Matches on id plus creation time compared field by field down to the
                    // millisecond, so ticks below a millisecond are ignored; for example,
                    // 10:15:30.1234567 and 10:15:30.123 count as the same time.
                    ReportInfo reportInfo = _reportInfos.FirstOrDefault(r => r.Id == item.Id
                        && r.CreateTime.Date == item.CreateTime.Date
                        && r.CreateTime.Hour == item.CreateTime.Hour
                        && r.CreateTime.Minute == item.CreateTime.Minute
                        && r.CreateTime.Second == item.CreateTime.Second
                        && r.CreateTime.Millisecond == item.CreateTime.Millisecond);

                    if (reportInfo != null)
                    {
                        _reportInfos.Remove(reportInfo);
                    }
                }
            }

            if (addedItems != null)
            {
                foreach (ReportInfo item in addedItems.Where(i => i.RecordId == _examRecordManager.SelectedExamRecord.Id))
                {
                    // Matching is by type and creator only: when the added item is remote, the
                    // first remote report in the list created by the current account is removed
                    // first, so that account keeps a single remote entry.
                    ReportInfo duplicate = _reportInfos.FirstOrDefault(r => r.ReportType == ReportType.RemoteReport && item.ReportType == ReportType.RemoteReport &&
                                                                       r.CreateUserId == _localDataManager.AccountId);
                    if (duplicate != null)
                    {
                        _reportInfos.Remove(duplicate);
                    }

                    // Every filtered item is appended at the end of the list, after any removal.
                    _reportInfos.Add(item);
                }
            }
        }

        private void OnSelectedExamRecordChanged(object sender, EventArgs eventArgs)
        {
            // The reload runs on the thread pool so the raiser of the selection event is not
            // blocked; the returned task is neither awaited nor stored.
            Task.Run(async () =>
            {
                // Only one reload runs at a time, so a clear and refill never interleaves with
                // another; queued reloads run in turn.
                await _reloadLock.WaitAsync();
                try
                {
                    await GetReortInfosAsync();
                }
                finally
                {
                    // Released in finally so a failed reload does not block every later one.
                    _reloadLock.Release();
                }
            });
        }

        private async Task GetReortInfosAsync()
        {
            // The selection is read once, so the id used stays the same across the awaits below
            // even if the selection moves on.
            ExamRecord record = _examRecordManager.SelectedExamRecord;
            if (record != null)
            {
                // The list's notification lock is held for the whole clear-and-refill, including
                // the server await; what is raised when it ends is decided by NotificationList.
                using (_reportInfos.LockOnCollectionChanged())
                {
                    _reportInfos.Clear();
                    // If the server call throws, the exception leaves the using block and the list
                    // stays cleared.
                    IEnumerable<ReportInfo> serverReports = await GetServerReports(record.Id);

                    foreach (ReportInfo report in serverReports)
                    {
                        // The objects returned by the server are tagged in place before they are
                        // added.
                        report.ReportType = ReportType.RemoteReport;
                    }
                    _reportInfos.AddRange(serverReports);
                    _reportInfos.AddRange(GetLocalReports(record.Id));
                }
            }
            else
            {
                // This branch clears the list outside the notification lock.
                _reportInfos.Clear();
            }
        }

        /// <summary>
        /// Looks first in the editor's cache for the record, then among the uploader's pending
        /// uploads, and returns null when neither has it.
        /// </summary>
        public ReportInfo GetReportInfo(string terminalRecordId)
        {
            ReportInfo cacheReportInfo = _reportEditor.GetReportCache(terminalRecordId);
            if (cacheReportInfo == null)
            {
                UploadInfo uploadInfo = ReportUploader.GetUploadInfoByRecordId(terminalRecordId);
                return uploadInfo?.ReportInfo;
            }
            else
            {
                return cacheReportInfo;
            }
        }

        public async Task DownloadReportImagesAsync(ReportInfo reportInfo)
        {
            // Only images without a buffer are filled, so repeated calls skip images that are
            // already loaded.
            foreach (ImageInfo imageInfo in reportInfo.Images.Where(i => i.ImageBuffer == null))
            {
                // The cache key uses the exam data id when present, else the file name: record
                // "R1" with ExamDataId "D7" gives "R1|D7"; with no id and Name "a.jpg" it gives
                // "R1|a.jpg".
                string imageName = string.IsNullOrEmpty(imageInfo.ExamDataId) ? imageInfo.Name : imageInfo.ExamDataId;
                RemoteImage remoteImage = _localDataManager.Get<RemoteImage>($"{reportInfo.RecordId}|{imageName}");
                if (remoteImage == null)
                {
                    // The fetch is by file name, and a null response leaves the buffer null, so a
                    // later call tries again.
                    byte[] imageData = await _cloudClientManager.Report.GetFileAsync(imageInfo.Name);
                    if (imageData != null)
                    {
                        imageInfo.ImageBuffer = new ByteBuffer(imageData);
                        remoteImage = new RemoteImage()
                        {
                            TerminalDataId = imageInfo.ExamDataId,
                            TerminalRecordId = reportInfo.RecordId,
                            ImageBytes = imageData,
                        };

                        // The fetched bytes are stored locally so later calls can take the cache
                        // branch instead of the server.
                        _localDataManager.Store(remoteImage);
                    }
                }
                else
                {
                    imageInfo.ImageBuffer = new ByteBuffer(remoteImage.ImageBytes);
                }
            }
        }

        /// <summary>
        /// Blocking counterpart of DownloadReportImagesAsync with the same lookup; bytes fetched
        /// from the server are set on the ImageInfo but are not written to the local store.
        /// </summary>
        public void DownloadReportImages(ReportInfo reportInfo)
        {
            foreach (ImageInfo imageInfo in reportInfo.Images.Where(i => i.ImageBuffer == null))
            {
                string imageName = string.IsNullOrEmpty(imageInfo.ExamDataId) ? imageInfo.Name : imageInfo.ExamDataId;
                RemoteImage remoteImage = _localDataManager.Get<RemoteImage>($"{reportInfo.RecordId}|{imageName}");
                if (remoteImage == null)
                {
                    byte[] imageData = _cloudClientManager.Report.GetFile(imageInfo.Name);
                    if (imageData != null)
                    {
                        imageInfo.ImageBuffer = new ByteBuffer(imageData);
                    }
                }
                else
                {
                    imageInfo.ImageBuffer = new ByteBuffer(remoteImage.ImageBytes);
                }
            }
        }

        /// <summary>
        /// Builds the editor's input for a record and returns the shared editor; on any failure the
        /// error is logged and the editor is returned without OnInitialize having run for this
        /// call.
        /// </summary>
        public async Task<ReportEditor> InitializeReportEditor(string terminalRecordId)
        {
            try
            {
                ExamRecord terminalRecord = _examRecordManager.SelectedExamRecord;
                IEnumerable<ExamData> examDatas = _examDataManager.ExamDatas;
                // The record and its exam data are loaded by id only when nothing is selected;
                // otherwise the selected record and the current exam data are used even if their
                // id differs from terminalRecordId.
                if (terminalRecord == null)
                {
                    terminalRecord = await _examRecordManager.GetExamRecordByIdAsync(terminalRecordId);
                    examDatas = await _examDataManager.GetExamDatasByExamRecordIdAsync(terminalRecordId);
                }

                string currentOrganization = terminalRecord.OrgnizationDescription;
                // A report already cached in the editor for this record is reused; only when none
                // exists is a fresh one built from the record.
                ReportInfo latestReport = _reportEditor.GetReportCache(terminalRecordId) ?? CreateReportInfo(terminalRecord, examDatas);
                ReportData reportData = new ReportData()
                {
                    ExamDatas = examDatas,
                    ReportInfo = latestReport,
                    Images = GetImages(terminalRecordId, examDatas)
                };

                // The title choices are read from local data for the record's organization.
                TitlesDataSource titleDataSource = new TitlesDataSource(_localDataManager, currentOrganization);
                reportData.Titles = titleDataSource.Sources;
                _reportEditor.OnInitialize(reportData);
                return _reportEditor;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Initialize report error {e}");
                return _reportEditor;
            }
        }

        public async Task<IEnumerable<ReportInfo>> GetServerReports(string terminalRecordId)
        {
            return await _cloudClientManager.Report.GetReportsAsync(terminalRecordId);
        }

        public void DeleteLocalReports(string terminalRecordId)
        {
            // Deletes every stored report for the record but leaves the displayed list unchanged.
            _localDataManager.Delete<ReportInfo>(m => m.RecordId == terminalRecordId);
        }

        public void DeleteUploadInfo(string terminalRecordId)
        {
            // The upload entry is deleted by its key, which here is the terminal record id.
            _localDataManager.Delete<UploadInfo>(terminalRecordId);
        }

        public void DeleteLocalReport(ReportInfo reportInfo)
        {
            // Removes the report from storage and from the displayed list, and the list removal
            // raises ReportInfosCollectionChanged.
            _localDataManager.Delete<ReportInfo>(reportInfo);
            _reportInfos.Remove(reportInfo);
        }

        public string GetReportUrl()
        {
            return _cloudClientManager.Report.GetReportUrl();
        }

        private IEnumerable<ReportInfo> GetLocalReports(string terminalRecordId)
        {
            // Stored reports are marked local in place, so the caller can tell them apart from
            // server reports.
            IEnumerable<ReportInfo> localTemlates = _localDataManager.GetMany<ReportInfo>(m => m.RecordId == terminalRecordId);
            foreach (var localTeml in localTemlates)
            {
                localTeml.ReportType = ReportType.LocalReport;
            }
            return localTemlates;
        }

        private ReportInfo CreateReportInfo(ExamRecord examRecord, IEnumerable<ExamData> examDatas)
        {
            ReportInfo reportInfo = new ReportInfo();
            // A null record yields an empty ReportInfo with no fields set.
            if (examRecord != null)
            {
                reportInfo.CreateTime = DateTime.Now;
                reportInfo.UpdateTime = DateTime.Now;
                reportInfo.AccessionNumber = examRecord.AccessionNumber;
                reportInfo.ExamId = examRecord.ExamId;
                reportInfo.TerminalName = examRecord.TerminalDescription;
                reportInfo.ExamDate = examRecord.CreateTime;
                reportInfo.RecordId = examRecord.Id;
                reportInfo.CreateUserId = _localDataManager.AccountId;

                // The default template comes from the "DefaultReportTemplate" system parameter; if
                // that parameter is missing, Template is left unset.
                var defaultReportTemplateParameter = _systemManager.GetParameter<Alsaren.IUS.Common.ConfigModel.Parameters.StringParameter>("DefaultReportTemplate");
                if (defaultReportTemplateParameter != null)
                {
                    reportInfo.Template = defaultReportTemplateParameter.Value;
                }

                // Patient details come from the first exam data; with no exam data an empty
                // PatientInfo is used and Age is not set.
                PatientInfo patientInfo = examDatas.Select(q => q.PatientInfo).FirstOrDefault();
                reportInfo.PatientInfo = patientInfo ?? new PatientInfo();

                if (patientInfo?.Birthday != null)
                {
                    // Only calendar years are counted: a birth in December of year Y gives 30 in
                    // January of Y+30. A birth year later than the current year is clamped to 0.
                    int age = DateTime.Now.Year - patientInfo.Birthday.Value.Year;
                    reportInfo.Age = age > 0 ? age : 0;
                }
            }

            return reportInfo;
        }

        private IEnumerable<ImageInfo> GetImages(string examRecordId, IEnumerable<ExamData> examDatas)
        {
            List<ImageInfo> images = new List<ImageInfo>();
            // Each exam data becomes a remote image named after its preview file; the buffer is
            // set only when preview bytes are already loaded, otherwise it is left for
            // DownloadReportImages to fill.
            foreach (ExamData e in examDatas)
            {
                ImageInfo imageInfo = new ImageInfo()
                {
                    Name = e.PreviewFileToken.FileName,
                    Type = Protocol.Infrastructures.ImageType.Remote,
                };

                if (e.PreviewImageBytes != null)
                {
                    imageInfo.ImageBuffer = new ByteBuffer(e.PreviewImageBytes);
                }

                images.Add(imageInfo);
            }

            // Stored local images always carry their bytes, and they are listed after the remote
            // ones.
            foreach (LocalExamImage localExamImage in _localExamImageManager.GetLocalExamImageByExamRecordId(examRecordId))
            {
                Type type = localExamImage.GetType();
                ImageInfo imageInfo = new ImageInfo()
                {
                    ImageBuffer = new ByteBuffer(localExamImage.ImageBytes),
                    Name = localExamImage.Id,
                    Type = Protocol.Infrastructures.ImageType.Local
                };

                // The exact runtime type is compared, so a subclass of WorkSheetImage or
                // ObGraphImage stays typed Local.
                if (type == typeof(WorkSheetImage))
                {
                    imageInfo.Type = Protocol.Infrastructures.ImageType.WorkSheet;
                }
                else if (type == typeof(ObGraphImage))
                {
                    imageInfo.Type = Protocol.Infrastructures.ImageType.Ob;
                }

                images.Add(imageInfo);
            }

            return images;
        }

        private void CollectionChangedCallback(object sender, CollectionChangedArgs<ReportInfo> collectionChangedArgs)
        {
            ReportInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// Handlers are removed before the uploader is disposed, so no upload change reaches this
        /// manager during or after teardown.
        /// </summary>
        protected override void OnDisposeUnManagedResource()
        {
            _examRecordManager.SelectedExamRecordChanged -= OnSelectedExamRecordChanged;
            ReportUploader.UploadCollectionChanged -= OnUploadCollectionChanged;
            _reportEditor.SavedCollectionChanged -= OnSavedCollectionChanged;

            ReportUploader.Dispose();
        }

        public void ClearCache()
        {
            // Empties only the displayed list; stored reports, cached images and uploads are
            // untouched.
            _reportInfos.Clear();
        }

        public void LoadDataBeforeShowMainPage()
        {
            // Lets the uploader load its reports before the main page is shown; any resulting
            // upload changes reach the list only if a record is selected.
            _reportUploader?.InitializeReports();
        }
    }
}
