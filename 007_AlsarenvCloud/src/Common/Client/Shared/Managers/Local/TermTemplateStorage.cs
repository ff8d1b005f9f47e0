/*
 * Keeps term templates as JSON files under a per-account TermTemplate folder, with one subfolder
 * per template name and one file per language inside it. Store writes a TemplateStorageInfo's
 * categories. Get reads one template-language pair back from a "name|language" key. GetAll lists
 * template names without loading their contents, and Delete removes a template folder with all its
 * languages. OnInitialize must run before the other methods, since it sets the folder they build
 * paths from.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class TermTemplateStorage:StorageBase
    {
        /// <summary>
        /// 存储文件的文件夹
        /// </summary>
        private string _storageFolder;
        private const string JsonExtension = ".json";

        protected override void OnInitialize()
        {
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "TermTemplate");
            CreateFolderIfNotExist(_storageFolder);
        }

        /// <summary>
        /// Models of other types are ignored; the path depends only on template name and language,
        /// e.g. template "A" with language "en" goes to TermTemplate/A/en.json.
        /// </summary>
        public override void Store<T>(T model)
        {
            var templateModel = model as TemplateStorageInfo;
            if (templateModel != null)
            {
                //store templates
                var repFolder = Path.Combine(_storageFolder, templateModel.TemplateName);
                if (!Directory.Exists(repFolder)) Directory.CreateDirectory(repFolder);
                var filePath = Path.Combine(repFolder, templateModel.Language + JsonExtension);
                var serializedString = JsonHelper.SerializerToJsonString(templateModel.TermCategories,true);
                FileHelper.SaveFile(filePath,Encoding.UTF8.GetBytes( serializedString));
            }          
        }

        public override T Get<T>(string key)
        {
            // The key must contain '|' to yield the second part; "A|en" reads A/en.json.
            var keyParts = key.Split('|');
            var templatePath = Path.Combine(_storageFolder, keyParts[0], keyParts[1]+JsonExtension);
            if (File.Exists(templatePath))
            {
                var templateJson = File.ReadAllText(templatePath);
                var termCategories = JsonHelper.DeserializerJsonResult<List<TermCategory>>(templateJson);
                if (termCategories!=null)
                {
                    // The full key, not only the template name, is passed to TemplateStorageInfo;
                    // a missing file or JSON that deserializes to null returns null.
                    return new TemplateStorageInfo(termCategories,key) as T;
                }
            }
            return null;
        }

        public override IEnumerable<T> GetAll<T>()
        {
            var templateList = new List<TemplateStorageInfo>();
            var repFolders = Directory.GetDirectories(_storageFolder);
            foreach (var folder in repFolders)
            {
                // Takes the last path segment as the template name, splitting on '/' when present
                // and otherwise on '\\'; categories are left null.
                var splitor ='/';
                if (!folder.Contains(splitor.ToString()))
                {
                    splitor ='\\';
                }
                var folderParts = folder.Split(splitor);
                var folderName = folderParts[folderParts.Length - 1];
                templateList.Add(new TemplateStorageInfo(null,folderName));
            }          
            // The 'as' cast gives null unless List<TemplateStorageInfo> is reference-convertible
            // to IEnumerable<T>.
            return templateList as IEnumerable<T>;
        }

        public override void Delete<T>(string id)
        {
            // Only TemplateStorageInfo deletes anything; the id is a template name, and its folder
            // is removed recursively with every language file.
            if (typeof(T) == typeof(TemplateStorageInfo))
            {
                var repFolder = Path.Combine(_storageFolder, id);
                if (Directory.Exists(repFolder))
                {
                    Directory.Delete(repFolder, true);
                }
            }
        }
    }
}
