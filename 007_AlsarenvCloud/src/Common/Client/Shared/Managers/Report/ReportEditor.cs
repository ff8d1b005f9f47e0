/*
 * Keeps one report's data and writes report records to the local data store, telling listeners
 * through SavedCollectionChanged which records were added or removed. Save stores a record, swaps
 * it in for any earlier copy with the same identity, and then deletes that exam record's JSON
 * draft cache. SaveReportCache, GetReportCache and CleanReportCache read, write and delete that
 * draft at AccountIdFolder/ExamRecords/<RecordId>/<ReportStorage.ReportFolder>/ReportCache.json.
 * OnInitialize must give the report data before Delete is called, since Delete reads its
 * ReportInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public class ReportEditor
    {
        /// <summary>
        /// Looked up once at construction, so AppManager must already have an ILocalDataManager
        /// registered when a ReportEditor is created.
        /// </summary>
        private readonly ILocalDataManager _localDataManager;


        public event EventHandler<CollectionChangedArgs<ReportInfo>> SavedCollectionChanged;


        private ReportData _reportData;
        public ReportData ReportData
        {
            get { return _reportData; }
            // A new value is kept only when one is already held and differs from it, so while
            // nothing is held, this setter has no effect and OnInitialize must set the first
            // value.
            set
            {
                if (_reportData != null && _reportData != value)
                {
                    _reportData = value;

                }
            }
        }

        public ReportEditor()
        {
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
        }

        public void OnInitialize(ReportData reportData)
        {
            _reportData    = reportData;
        }

        public void Save(ReportInfo reportInfo)
        {
            var recordId = reportInfo.RecordId;
            // An earlier copy matches on RecordId and Id plus CreateTime down to the millisecond,
            // so ticks below a millisecond are ignored; e.g. 10:00:00.1234 and 10:00:00.1239 count
            // as the same time.
            var oldReport = _localDataManager.GetMany<ReportInfo>(m => m.RecordId == recordId)
                .FirstOrDefault(r => r.Id == reportInfo.Id && r.CreateTime.Date == reportInfo.CreateTime.Date &&
                                     r.CreateTime.Hour == reportInfo.CreateTime.Hour &&
                                     r.CreateTime.Minute == reportInfo.CreateTime.Minute &&
                                     r.CreateTime.Second == reportInfo.CreateTime.Second &&
                                     r.CreateTime.Millisecond == reportInfo.CreateTime.Millisecond);
            reportInfo.ReportType = ReportType.LocalReport;
            _localDataManager.Store(reportInfo);
            // The new record is reported as added and the matched earlier copy, if any, as
            // removed, so listeners can replace it in their lists.
            OnSaveCollectionChanged(new List<ReportInfo>() {reportInfo}, oldReport == null ? null : new List<ReportInfo>() {oldReport});

            // Saving makes the draft cache for this exam record stale, so it is deleted last.
            CleanReportCache(recordId);
        }

        public void SaveReportCache(ReportInfo reportInfo)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // This path must match the one built in CleanReportCache and GetReportCache, or drafts
            // will not be found or cleared.
            var reportCachePath = System.IO.Path.Combine(platformManager.AccountIdFolder,"ExamRecords", reportInfo.RecordId, ReportStorage.ReportFolder);
            if (!Directory.Exists(reportCachePath))
            {
                Directory.CreateDirectory(reportCachePath);
            }
            var cacheFilePath = System.IO.Path.Combine(reportCachePath, "ReportCache.json");
            FileHelper.SaveToJsonFile(reportInfo, cacheFilePath);
        }

        public void CleanReportCache(string recordId)
        {
            // Failures are only logged, so a failed cleanup does not undo or stop a Save that has
            // already stored the record.
            try
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                var reportCachePath = System.IO.Path.Combine(platformManager.AccountIdFolder, "ExamRecords", recordId, ReportStorage.ReportFolder);
                if (!Directory.Exists(reportCachePath))
                {
                    // The folder is created even though the next step only deletes a file in it.
                    Directory.CreateDirectory(reportCachePath);
                }
                var cacheFilePath = System.IO.Path.Combine(reportCachePath, "ReportCache.json");

                FileHelper.DeleteFile(cacheFilePath);
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("CleanReportCache exception: {0}", e));
            }
        }

        public ReportInfo GetReportCache(string recordId)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var reportCachePath = System.IO.Path.Combine(platformManager.AccountIdFolder, "ExamRecords", recordId, ReportStorage.ReportFolder);
            var cacheFilePath = System.IO.Path.Combine(reportCachePath, "ReportCache.json");

            // Returns null when no draft file exists for the record.
            if (File.Exists(cacheFilePath))
            {
                var reportInfo = JsonHelper.GetModelFromJsonFile<ReportInfo>(cacheFilePath);
                return reportInfo;
            }
            return null;
        }

        public void Delete()
        {
            // Needs OnInitialize to have set a ReportData with a ReportInfo; the deleted record is
            // then reported as removed, with nothing added.
            _localDataManager.Delete(_reportData.ReportInfo);
            OnSaveCollectionChanged(null, new List<ReportInfo>() { _reportData.ReportInfo});
        }

        private void OnSaveCollectionChanged(IEnumerable<ReportInfo> addItems, IEnumerable<ReportInfo> removeItems)
        {
            // CollectionChangedArgs takes the removed items first and the added items second;
            // either list may be null.
            SavedCollectionChanged?.Invoke(this, new CollectionChangedArgs<ReportInfo>(removeItems, addItems));
        }
        
    }
}
