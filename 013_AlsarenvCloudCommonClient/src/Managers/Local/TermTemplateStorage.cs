/*
 * Stores term category lists as JSON, one folder per template name under TermTemplate in the
 * account folder and one "<language>.json" file per language inside it. Get loads one template
 * language by a "template|language" key, GetAll lists templates that have a file for the current
 * language without loading their categories, and Delete removes a template folder with all its
 * languages. The storage is not on cloud storage, so the base CanDoAutoClear keeps it out of
 * automatic cleanup.
 */
#region 命名空間
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Term;
using Alsaren.vCloud.Common.Client.Managers.Local;
#endregion

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 術語Template
    /// 不須本機記憶體控管
    /// </summary>
    internal class TermTemplateStorage : StorageBase
    {
        #region Constants
        private string _storageFolder;
        private const string JsonExtension = ".json";
        #endregion

        #region Properties
        protected override bool IsOnCloudStorage => false;

        public override string GetRootPath => _storageFolder;
        #endregion

        #region Methods

        protected override void OnInitialize()
        {
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "TermTemplate");
            CreateFolderIfNotExist(_storageFolder);
        }

        /// <summary>
        /// Stores the specified model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            if (model is TemplateStorageInfo)
            {
                var info = model as TemplateStorageInfo;
                // TemplateName becomes a folder name under the storage root; for template "Basic"
                // and language "en" the file is TermTemplate/Basic/en.json.
                var path = Path.Combine(_storageFolder, info.TemplateName);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                string languagePath = Path.Combine(path, $"{info.Language}{JsonExtension}");
                string content = JsonHelper.SerializerToJsonString(info.TermCategories, true);
                // Saving the same template and language again replaces that language's file.
                FileHelper.SaveFile(languagePath, Encoding.UTF8.GetBytes(content));
            }
        }

        /// <summary>
        /// Gets object by the specified key.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">The key.</param>
        /// <returns>
        /// model
        /// </returns>
        public override T Get<T>(string key)
        {
            // The key must be "template|language", e.g. "Basic|en" reads
            // TermTemplate/Basic/en.json; without a '|' the array has one element and keys[1]
            // throws IndexOutOfRangeException.
            var keys = key.Split('|');
            var path = Path.Combine(_storageFolder, keys[0], $"{keys[1]}{JsonExtension}");
            if (File.Exists(path))
            {
                var content = File.ReadAllText(path);
                var categories = JsonHelper.DeserializerJsonResult<List<Alsaren.vCloud.DiagnosisTerm.Data.TermCategory>>(content);
                // A file that deserializes to null gives default(T), the same as a missing file.
                if (categories != null)
                {
                    return new TemplateStorageInfo(categories, key, keys[1]) as T;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// models
        /// </returns>
        public override IEnumerable<T> GetAll<T>()
        {
            var templates = new List<TemplateStorageInfo>();
            var templateFolders = Directory.GetDirectories(_storageFolder);

            foreach (var folder in templateFolders)
            {
                // The separator is taken from the returned path itself so the last segment, the
                // template folder name, can be found with either slash style.
                char split = '/';
                if (!folder.Contains(split.ToString()))
                {
                    split = '\\';
                }

                var paths = folder.Split(split);
                var key = paths[paths.Length - 1];

                var languageFiles = Directory.GetFiles(folder);
                foreach (var file in languageFiles)
                {
                    var filePaths = file.Split(split);
                    // Any file whose name contains the current language text matches, and each
                    // match adds one entry with categories left null.
                    if (filePaths[filePaths.Length - 1].Contains(TranslateHelper.CurrentLanguage))
                    {
                        templates.Add(new TemplateStorageInfo(null, key, TranslateHelper.CurrentLanguage));
                    }
                }
            }

            // The "as" cast gives null unless a List<TemplateStorageInfo> can be assigned to
            // IEnumerable<T>, i.e. T is TemplateStorageInfo or a type it can be assigned to.
            return templates as IEnumerable<T>;
        }

        /// <summary>
        /// Deletes object with the specified id.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id">The identifier.</param>
        public override void Delete<T>(string id)
        {
            if (typeof(T) == typeof(TemplateStorageInfo))
            {
                var path = Path.Combine(_storageFolder, id);
                if (Directory.Exists(path))
                {
                    // Recursive delete removes every language file of the template along with its
                    // folder.
                    Directory.Delete(path, true);
                }
            }
        }

        #endregion
    }
}
