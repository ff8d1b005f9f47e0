/*
 * Base for report managers. It keeps an observable in-memory list of reports and saves reports to
 * local storage, and it reads and deletes a per-record "ReportCache.json" file. The constructor
 * gets the platform, template and local-data managers from AppManager. Changes to ReportInfos are
 * raised again as ReportInfosCollectionChanged. SaveReport strips element values the template does
 * not use, stores the report in place of any saved version with the same Id, and then deletes the
 * cache file. Subclasses supply how the list is updated and where a record's cache folder is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Encoding;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Report
{
    public abstract class BaseReportManager : ClientManager, ICacheManager
    {
        protected IPlatformManager PlatformManager { get; }
        protected IReportTemplateManager ReportTemplateManager { get; }

        protected ILocalDataManager LocalDataManager { get; }

        public event EventHandler<CollectionChangedArgs<ReportInfo>> ReportInfosCollectionChanged;
        /// <summary>
        /// These tags are kept by RemoveUnusedElementValues even when the template does not
        /// reference them.
        /// </summary>
        private readonly IEnumerable<ElementTag> _definedElementTags = new List<ElementTag>(){ElementTag.RecordId, ElementTag.ExamId, ElementTag.CreateUserId, ElementTag.CreateTime, ElementTag.UpdateTime, ElementTag.ReportType, ElementTag.ReportPhysician};
        protected NotificationList<ReportInfo> ReportInfos { get; }

        public BaseReportManager()
        {
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ReportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            LocalDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            ReportInfos = new NotificationList<ReportInfo>(ReportCollectionChangedCallback, 4);
        }

        protected string GetCurrentUserName()
        {
            IAccountManager manager = AppManager.Instance.GetManager<IAccountManager>();
            var detail = manager.CurrentAccountDetail;
            return detail.DisplayName;
        }

        /// <summary>
        /// Returns null when the folder has no cache file. Otherwise the deserialized template is
        /// replaced with the loaded template that has the same Id, or with the default template
        /// when no match is found.
        /// </summary>
        protected ReportInfo GetReportCache(string cacheFolder)
        {
            var cacheFilePath = Path.Combine(cacheFolder, "ReportCache.json");
            if (File.Exists(cacheFilePath))
            {
                var reportInfo = ReportInfoSerializer.DeSerialize(cacheFilePath);
                var reportTemplate =  ReportTemplateManager.ReportTemplates.FirstOrDefault(t => t.Id == reportInfo.Template.Id);
                if (reportTemplate == null)
                {
                    reportTemplate = ReportTemplateManager.DefaultReportTemplate;
                }
                reportInfo.Template = reportTemplate;
                return reportInfo;
            }

            return null;
        }

        protected ReportInfo GenerateReportInfo()
        {
            var reportInfo = new ReportInfo {Template = ReportTemplateManager.DefaultReportTemplate};
            return reportInfo;
        }

        private void ReportCollectionChangedCallback(object sender, CollectionChangedArgs<ReportInfo> collectionChangedArgs)
        {
            ReportInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// Drops every element value whose tag is neither in the fixed set nor used by the
        /// template. The matches are copied to a list first so that removing them does not change
        /// the collection being enumerated. Errors are logged, not thrown.
        /// </summary>
        public void RemoveUnusedElementValues(ReportInfo reportInfo)
        {
            try
            {
                var usedTags = reportInfo.Template.GetAllTags();
                var unUsedElementValues = reportInfo.ElementValues.Where(v=>!_definedElementTags.Contains(v.Key) && !usedTags.Contains(v.Key)).ToList();
                foreach (var value in unUsedElementValues)
                {
                    reportInfo.ElementValues.Remove(value.Key);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RemoveUnusedElementValues for report info {e}");
            }
        }

        /// <summary>
        /// Any failure, including a failed store, is logged here and not passed to the caller. If
        /// the report-type value does not parse, nothing is saved and nothing is logged.
        /// </summary>
        public virtual void SaveReport(ReportInfo reportInfo, bool cleanCache = true)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);
                var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                if (Enum.TryParse<ReportType>(reportInfo.ElementValues[ElementTag.ReportType].GetValue().ToString(),
                    out var reportType))
                {
                    ReportInfo matchedReport = null;
                    // A remote report is saved as a new local report with a fresh Id, so it never
                    // replaces an existing local entry.
                    if (reportType == ReportType.RemoteReport)
                    {
                        reportInfo.ElementValues[ElementTag.ReportType].SetValue(ReportType.LocalReport);
                        // copy new report id for remote
                        reportInfo.Id = IdHelper.Generate<string>();
                    }
                    else
                    {
                        matchedReport = ReportInfos.FirstOrDefault(r => r.Id == reportInfo.Id);
                    }
                    reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
                    // The old version is removed from both the list and the store before the new
                    // one is stored.
                    if (matchedReport != null)
                    {
                        RemoveReportInfo(matchedReport);
                        LocalDataManager.Delete(matchedReport);
                    }
                    try
                    {
                        LocalDataManager.Store(reportInfo);
                    }
                    catch
                    {
                        if (matchedReport != null)
                        {
                            LocalDataManager.Store(matchedReport);
                            AddReportInfo(matchedReport);
                        }
                        throw;
                    }
                    AddReportInfo(reportInfo);
                    // The cache is deleted only after the report was stored and added.
                    if (cleanCache)
                    {
                        CleanReportCache(recordId);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SaveReport error {e}");
            }
        }

        /// <summary>
        /// Deletes only the cache file and leaves its folder in place. A missing folder returns
        /// quietly, and errors are logged.
        /// </summary>
        public void CleanReportCache(string recordId)
        {
            try
            {
                var cacheFolder = GetCacheReportFolder(recordId);
                if (!Directory.Exists(cacheFolder))
                {
                    return;
                }

                var reportCacheFilePath = Path.Combine(cacheFolder, "ReportCache.json");
                FileHelper.DeleteFile(reportCacheFilePath);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CleanReportCache exception: {e}");
            }
        }

        /// <summary>
        /// SaveReport calls this to take the replaced version out of the in-memory list, and calls
        /// it before storage changes.
        /// </summary>
        protected abstract void RemoveReportInfo(ReportInfo reportInfo);

        protected abstract void AddReportInfo(ReportInfo reportInfo);
        /// <summary>
        /// CleanReportCache uses this folder to find the cache file for a record.
        /// </summary>
        protected abstract string GetCacheReportFolder(string recordId);

        public abstract void ClearCache();
    }
}
