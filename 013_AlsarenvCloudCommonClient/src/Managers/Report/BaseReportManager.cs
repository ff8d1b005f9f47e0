/*
 * Keeps the client's report records and saves them through the local data manager. Its constructor
 * pulls the platform, template and local-data managers from AppManager and builds a notifying list
 * of ReportInfo whose changes are re-raised through ReportInfosCollectionChanged. Saving first
 * trims element values the template does not use. It then either turns a remote report into a new
 * local one or replaces the stored entry with the same Id, and can delete the record's
 * ReportCache.json. That cache file is read back by GetReportCache. Subclasses decide the cache
 * folder, how list entries are added and removed, and what ClearCache does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.Models;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;

namespace Alsaren.vCloud.Common.Client.Managers.Report
{
    public abstract class BaseReportManager : ClientManager, ICacheManager
    {
        #region properties
        protected IPlatformManager PlatformManager { get; }
        protected IReportTemplateManager ReportTemplateManager { get; }
        protected ILocalDataManager LocalDataManager { get; }

        protected NotificationList<ReportInfo> ReportInfos { get; }
        /// <summary>
        /// These tags survive RemoveUnusedElementValues even when the template does not reference
        /// them; SaveReport reads RecordId, ReportType and UpdateTime.
        /// </summary>
        private readonly IEnumerable<ElementTag> _definedElementTags = new List<ElementTag>
        {
            ElementTag.RecordId,
            ElementTag.ExamId,
            ElementTag.CreateUserId,
            ElementTag.CreateTime,
            ElementTag.UpdateTime,
            ElementTag.ReportType,
            ElementTag.ReportPhysician
        };
        #endregion

        #region events
        public event EventHandler<CollectionChangedArgs<ReportInfo>> ReportInfosCollectionChanged;
        #endregion

        #region constructors
        public BaseReportManager()
        {
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            ReportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            LocalDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            // Every change to ReportInfos goes through ReportCollectionChangedCallback, so
            // subscribers of ReportInfosCollectionChanged see changes made by subclasses too.
            ReportInfos = new NotificationList<ReportInfo>(ReportCollectionChangedCallback, 4);
        }
        #endregion

        #region methods
        protected string GetCurrentUserName()
        {
            return AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.DisplayName;
        }

        /// <summary>
        /// Returns null when the folder holds no cache file. The deserialized template is swapped
        /// for the manager's loaded template with the same Id, or for the default one when that Id
        /// is no longer loaded.
        /// </summary>
        protected ReportInfo GetReportCache(string cacheFolder)
        {
            var cacheFile = Path.Combine(cacheFolder, "ReportCache.json");
            if (File.Exists(cacheFile))
            {
                var reportInfo = ReportInfoSerializer.DeSerialize(cacheFile);
                var template = ReportTemplateManager.ReportTemplates.FirstOrDefault(t => t.Id == reportInfo.Template.Id);
                if (template == null)
                    template = ReportTemplateManager.DefaultReportTemplate;
                reportInfo.Template = template;
                return reportInfo;
            }
            return null;
        }

        protected ReportInfo GenerateReportInfo()
        {
            return new ReportInfo
            {
                Template = ReportTemplateManager.DefaultReportTemplate
            };
        }

        protected abstract void RemoveReportInfo(ReportInfo reportInfo);

        protected abstract void AddReportInfo(ReportInfo reportInfo);

        private void ReportCollectionChangedCallback(object sender, CollectionChangedArgs<ReportInfo> collectionChangedArgs)
        {
            ReportInfosCollectionChanged?.Invoke(this, collectionChangedArgs);
        }

        /// <summary>
        /// A key is dropped only when it is neither a defined tag nor used by the template. ToList
        /// takes a snapshot first, because removing from the dictionary while enumerating it would
        /// throw. Failures are logged, and the values may then be only partly trimmed.
        /// </summary>
        public void RemoveUnusedElementValues(ReportInfo reportInfo)
        {
            try
            {
                var usedTags = reportInfo.Template.GetAllTags();
                foreach (var value in reportInfo.ElementValues.Where(v =>
                    !_definedElementTags.Contains(v.Key) && !usedTags.Contains(v.Key)).ToList())
                    reportInfo.ElementValues.Remove(value.Key);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RemoveUnusedElementValues for report info {e}");
            }
        }

        /// <summary>
        /// Exceptions are logged, not rethrown, so callers get no signal of failure. RecordId and
        /// ReportType must be present. If ReportType does not parse as a ReportType, nothing is
        /// stored.
        /// </summary>
        public virtual void SaveReport(ReportInfo reportInfo, bool cleanCache = true)
        {
            try
            {
                RemoveUnusedElementValues(reportInfo);

                var recordId = reportInfo.ElementValues[ElementTag.RecordId].GetValue().ToString();
                if (Enum.TryParse(reportInfo.ElementValues[ElementTag.ReportType].GetValue().ToString(),
                    out ReportType reportType))
                {
                    ReportInfo oldReportInfo = null;
                    // A remote report is saved as a new local copy with a fresh Id, so no existing
                    // entry is replaced.
                    if (reportType == ReportType.RemoteReport)
                    {
                        reportInfo.ElementValues[ElementTag.ReportType].SetValue(ReportType.LocalReport);
                        reportInfo.Id = IdHelper.Generate<string>();
                    }
                    else
                    {
                        // A local report replaces the list entry that has the same Id, if there is
                        // one.
                        oldReportInfo = ReportInfos.FirstOrDefault(r => r.Id == reportInfo.Id);
                    }

                    reportInfo.ElementValues[ElementTag.UpdateTime].SetValue(DateTime.Now);
                    // The old entry is removed from the list and the store before the new one is
                    // stored.
                    if (oldReportInfo != null)
                    {
                        RemoveReportInfo(oldReportInfo);
                        LocalDataManager.Delete(oldReportInfo);
                    }
                    try
                    {
                        LocalDataManager.Store(reportInfo);
                    }
                    catch
                    {
                        // If storing fails, the old entry is put back in the store and the list.
                        // The exception is then rethrown to the outer catch, which logs it.
                        if (oldReportInfo != null)
                        {
                            LocalDataManager.Store(oldReportInfo);
                            AddReportInfo(oldReportInfo);
                        }
                        throw;
                    }
                    AddReportInfo(reportInfo);

                    // The cache is cleaned only after the store succeeded.
                    if (cleanCache)
                        CleanReportCache(recordId);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SaveReport error {e}");
            }
        }

        /// <summary>
        /// Does nothing when the record's cache folder is missing. It deletes only ReportCache.json
        /// and leaves the folder in place; errors are logged.
        /// </summary>
        public void CleanReportCache(string recordId)
        {
            try
            {
                var folder = GetCacheReportFolder(recordId);
                if (!Directory.Exists(folder))
                    return;
                FileHelper.DeleteFile(Path.Combine(folder, "ReportCache.json"));
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CleanReportCache exception: {e}");
            }
        }


        protected abstract string GetCacheReportFolder(string recordId);

        public abstract void ClearCache();
        #endregion
    }
}
