/*
 * Loads, saves and deletes report template documents kept as JSON in three places: a shared
 * default folder, the account's ReportTemplates folder for user templates, and its Cloud
 * subfolder. Get looks in the default, then the user, then the cloud folder and returns the first
 * document that deserializes. GetAll merges all three, letting a default template's Id hide cloud
 * and user copies and a cloud Id hide user copies, and marks cloud entries non-custom and user
 * entries custom. Store and Delete touch only the user folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    internal class ReportTemplateStorage : StorageBase
    {
        private const string JsonExtension = ".json";
        private readonly IReportTemplateSerializer _reportTemplateSerializer;
        private string _userDefinedFileFolder;
        /// <summary>
        /// Set in OnInitialize to the Cloud subfolder inside the user template folder.
        /// </summary>
        private string _cloudDefineFileFolder;
        private readonly IPlatformManager _platformManager;
        protected override bool IsOnCloudStorage => false;
        public override string GetRootPath => _userDefinedFileFolder;

        public ReportTemplateStorage()
        {
            _reportTemplateSerializer = new ReportTemplateJsonSerializer();
            // Looked up at construction; OnInitialize later reads AccountIdFolder from it.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        protected override void OnInitialize()
        {
            _userDefinedFileFolder = Path.Combine(_platformManager.AccountIdFolder, "ReportTemplates");
            _cloudDefineFileFolder = Path.Combine(_platformManager.AccountIdFolder, "ReportTemplates","Cloud");
        }

        public override void Store<T>(T model)
        {
            var ReportTemplateDocument = model as ReportTemplateDocument;
            if (ReportTemplateDocument != null)
            {
                // The file name comes from the document's Name, so two documents with the same
                // Name write to the same path.
                var path = Path.Combine(_userDefinedFileFolder, ReportTemplateDocument.Name + JsonExtension);
                ReportTemplateDocument.Save(path, _reportTemplateSerializer);
            }
        }

        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(ReportTemplateDocument))
            {
                // Despite its name, this holds a file path; a default template wins, and the user
                // and cloud folders are read only when it yields null.
                var defaultReportTemplateFolder = Path.Combine(PlatformManager.DefaultReportTemplateFolder, key + JsonExtension);
                var doc = _reportTemplateSerializer.DeSerialize(defaultReportTemplateFolder);
                if (doc == null)
                {
                    var path = Path.Combine(_userDefinedFileFolder, key + JsonExtension);
                    doc = _reportTemplateSerializer.DeSerialize(path);
                }
                if(doc == null)
                {
                    var path = Path.Combine(_cloudDefineFileFolder, key + JsonExtension);
                    doc = _reportTemplateSerializer.DeSerialize(path);
                }

                return doc as T;
            }

            // Unlike GetAll, which returns an empty list for other types, Get throws.
            throw new System.NotSupportedException("Get report template failed: type is not ReportTemplateDocument.");
        }

        public override IEnumerable<T> GetAll<T>()
        {
            List<T> models = new List<T>();

            if (typeof(T) == typeof(ReportTemplateDocument))
            {
                IEnumerable<string> defaultTemplateIds = new string[0];
                IEnumerable<string> cloudReportTemplateIds = new string[0];
                var defaultTemplateFiles = new FileInfo[0];
                // When IsHtykService is set, the default folder is not read, so no defaults appear
                // and none hide cloud or user templates.
                if (!AppManager.IsHtykService)
                    defaultTemplateFiles = GetFilesByPath(PlatformManager.DefaultReportTemplateFolder)
                        .Where(f => f.Extension == JsonExtension).ToArray();
                var userTemplateFiles = GetFilesByPath(_userDefinedFileFolder)
                    .Where(f => f.Extension == JsonExtension);
                var cloudTemplateFiles = GetFilesByPath(_cloudDefineFileFolder).Where(f => f.Extension == JsonExtension);
                // Despite its name, this list holds the default templates, with documents that
                // deserialize to null dropped.
                var userTemplates = defaultTemplateFiles.Select<FileInfo, IReportTemplateDocument>(fileInfo => _reportTemplateSerializer.DeSerialize(fileInfo.FullName)).Where(reportTemplateInfo => reportTemplateInfo != null).ToList();
                var lang = TranslateHelper.CurrentLanguage;
                // A Chinese UI drops defaults listed in lstEnglishIds and any other language drops
                // those in lstChineseIds; this happens before the Ids are collected, so a default
                // removed here does not hide a cloud or user template with the same Id.
                if (string.Compare("Chinese", lang, System.StringComparison.OrdinalIgnoreCase) == 0)
                    userTemplates = userTemplates.Where(a => !CommonConst.lstEnglishIds.Contains(a.Id)).ToList();
                else
                    userTemplates = userTemplates.Where(a => !CommonConst.lstChineseIds.Contains(a.Id)).ToList();
                models.AddRange(userTemplates.OfType<T>());
                // Deferred query over the filtered default list, evaluated again on each Contains
                // call below.
                defaultTemplateIds = userTemplates.Select(t => t.Id);

                var cloudReportTemplates = cloudTemplateFiles.Select(fileInfo => _reportTemplateSerializer.DeSerialize(fileInfo.FullName)).Where(reportTemplateInfo => reportTemplateInfo != null).ToList();
                // Looping over a copy lets entries be removed from the list inside the loop.
                foreach (var t in cloudReportTemplates.ToList())
                {
                    if (defaultTemplateIds.Contains(t.Id))
                    {
                        cloudReportTemplates.Remove(t);
                    }
                }

                foreach (var doc in cloudReportTemplates)
                {
                    // Cloud templates are flagged non-custom, so Delete does nothing for them.
                    doc.IsCustom = false;
                }
                models.AddRange(cloudReportTemplates.OfType<T>());

                cloudReportTemplateIds = cloudReportTemplates.Select(t => t.Id);

                var userTemplatesCustom = userTemplateFiles.Select(fileInfo => _reportTemplateSerializer.DeSerialize(fileInfo.FullName)).Where(reportTemplateInfo => reportTemplateInfo != null).ToList();
                foreach (var t in userTemplatesCustom.ToList())
                {
                    // User templates are dropped when their Id matches a kept default or a kept
                    // cloud template.
                    if (defaultTemplateIds.Contains(t.Id) || cloudReportTemplateIds.Contains(t.Id))
                    {
                        userTemplatesCustom.Remove(t);
                    }
                }

                foreach (var doc in userTemplatesCustom)
                {
                    doc.IsCustom = true;
                }

                models.AddRange(userTemplatesCustom.OfType<T>());
            }

            // Order is defaults, then cloud, then user templates; for any other type the list is
            // empty.
            return models;
        }

        public override void Delete<T>(T model)
        {
            var ReportTemplateDocument = model as ReportTemplateDocument;
            // Only the file named after Name in the user folder is removed, and only for documents
            // flagged custom; the default and cloud folders are never touched.
            if (ReportTemplateDocument != null && ReportTemplateDocument.IsCustom)
            {
                FileHelper.DeleteFile(Path.Combine(_userDefinedFileFolder, ReportTemplateDocument.Name + JsonExtension));
            }
        }
    }
}
