/*
 * Loads and saves report templates as JSON files, combining a shared default template folder with
 * a per-account folder of user-defined templates. Get looks a key up in the default folder first
 * and only then in the user folder. GetAll merges both lists, filters the defaults by the current
 * UI language and flags the remaining user templates as custom. Store and Delete only touch the
 * user folder, which OnInitialize sets, so Initialize must run first.
 */
using Alsaren.vCloud.Common.Client.Shared.Common;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class ReportTemplateStorage : StorageBase
    {
        private const string JsonExtension = ".json";
        private readonly IReportTemplateSerializer _reportTemplateSerializer;
        private string _userDefinedFileFolder;
        private readonly IPlatformManager _platformManager;

        public ReportTemplateStorage()
        {
            _reportTemplateSerializer = new ReportTemplateJsonSerializer();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        protected override void OnInitialize()
        {
            _userDefinedFileFolder = Path.Combine(_platformManager.AccountIdFolder, "ReportTemplates");
        }

        public override void Store<T>(T model)
        {
            if (model is ReportTemplateDocument templateDoc)
            {
                // The file is named after the template's Name, which is also how Delete finds it,
                // while GetAll compares templates by Id.
                var fullFilePath = Path.Combine(_userDefinedFileFolder, templateDoc.Name + JsonExtension);
                templateDoc.Save(fullFilePath, _reportTemplateSerializer);
            }
        }

        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(ReportTemplateDocument))
            {
                // A default template with the same key shadows a user-defined one, because the
                // user folder is tried only when this read returns null.
                var filePath = Path.Combine(PlatformManager.DefaultReportTemplateFolder, key + JsonExtension);
                var reportTemplateInfo = _reportTemplateSerializer.DeSerialize(filePath);
                if (reportTemplateInfo == null)
                {
                    filePath = Path.Combine(_userDefinedFileFolder, key + JsonExtension);
                    reportTemplateInfo = _reportTemplateSerializer.DeSerialize(filePath);
                }

                return reportTemplateInfo as T;
            }

            throw new NotSupportedException("Get report template failed: type is not ReportTemplateDocument.");
        }

        public override IEnumerable<T> GetAll<T>()
        {
            List<T> reportTemplateInfos = new List<T>();
            if (typeof(T) == typeof(ReportTemplateDocument))
            {
                var defaultTemplateFiles = GetFilesByPath(PlatformManager.DefaultReportTemplateFolder).Where(f => f.Extension == JsonExtension);
                var customFiles = GetFilesByPath(_userDefinedFileFolder).Where(f => f.Extension == JsonExtension);
                var defaultTemplates = defaultTemplateFiles
                    .Select(fileInfo => _reportTemplateSerializer.DeSerialize(fileInfo.FullName))
                    .Where(reportTemplateInfo => reportTemplateInfo != null).ToList();
                var culture = TranslateHelper.CurrentLanguage;
                // Only the word Chinese, in any letter case, selects the Chinese set. Every other
                // language hides the Chinese-only defaults and keeps the English ones.
                if (string.Compare("Chinese", culture, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    defaultTemplates = defaultTemplates.Where(a => !CommonConst.lstEnglishIds.Contains(a.Id)).ToList();
                }
                else
                {
                    defaultTemplates = defaultTemplates.Where(a => !CommonConst.lstChineseIds.Contains(a.Id)).ToList();
                }
                reportTemplateInfos.AddRange(defaultTemplates.OfType<T>());

                // This is a deferred query over the language-filtered list, so a custom template
                // that shares an Id with a hidden default template stays in the result as custom.
                var defaultTemplateIds = defaultTemplates.Select(t => t.Id);

                var customTemplates = customFiles
                    .Select(fileInfo => _reportTemplateSerializer.DeSerialize(fileInfo.FullName))
                    .Where(reportTemplateInfo => reportTemplateInfo != null).ToList();

                // A custom template whose Id equals a shown default template is dropped, and only
                // the default version is returned.
                var duplicatedDefaultTemplates = customTemplates.Where(t => defaultTemplateIds.Contains(t.Id)).ToList();
                foreach (var duplicatedTemplate in duplicatedDefaultTemplates)
                {
                    customTemplates.Remove(duplicatedTemplate);
                }

                foreach (var customTemplate in customTemplates)
                {
                    // The IsCustom flag is set only on the loaded copies. Delete relies on it to
                    // leave default templates alone.
                    customTemplate.IsCustom = true;
                }

                reportTemplateInfos.AddRange(customTemplates.OfType<T>());
            }

            return reportTemplateInfos;
        }

        public override void Delete<T>(T model)
        {
            // Templates not flagged as custom are ignored, so default templates are never removed
            // through this method.
            if (model is ReportTemplateDocument templateDoc && templateDoc.IsCustom)
            {
                var fullFilePath = Path.Combine(_userDefinedFileFolder, templateDoc.Name + JsonExtension);
                FileHelper.DeleteFile(fullFilePath);
            }
        }
    }
}
