/*
 * Keeps Carotid 3D exam data under the account folder's ExamRecords/Carotid3D directory. Token
 * info is written as JSON to a TokenInfo file inside a folder named after the model's Id, and is
 * read back by that Id. Carotid3DFile entries are only wrapped around files that already exist.
 * OnInitialize has to run first, because it sets the folder that every other method builds its
 * paths from.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Carotid;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    class Carotid3DStorage : StorageBase
    {
        /// <summary>
        /// Static, so the folder set by the latest OnInitialize is shared by every instance of this
        /// class.
        /// </summary>
        private static string _storageFolder;
        private const string Carotid3D = "Carotid3D";
        private const string TokenInfo = "TokenInfo";

        protected override void OnInitialize()
        {
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, "ExamRecords", Carotid3D);
            CreateFolderIfNotExist(_storageFolder);
        }

        public override void Store<T>(T model)
        {
            if(model is Carotid3DTokensInfo tokenInfo)
            {
                string path = Path.Combine(_storageFolder, model.Id);
                string storePath = Path.Combine(path, TokenInfo);
                // Write-once: if a TokenInfo file already exists for this Id, the new model is
                // dropped and the stored copy is kept.
                if (!File.Exists(storePath))
                {
                    CreateFolderIfNotExist(path);
                    string fileStr = JsonHelper.SerializerToJsonString(model, true);
                    var file = new UTF8Encoding().GetBytes(fileStr);
                    FileHelper.SaveFile(storePath, file);
                }
            }
        }

        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(Carotid3DTokensInfo))
            {
                var tokenInfoPath = Path.Combine(_storageFolder, key, TokenInfo);
                if (File.Exists(tokenInfoPath))
                {
                    var tokensInfo = JsonHelper.GetModelFromJsonFile<Carotid3DTokensInfo>(tokenInfoPath);
                    return tokensInfo as T;
                }
            }

            if (typeof(T) == typeof(Carotid3DFile))
            {
                // Here the key is a file path relative to the Carotid3D folder, not an Id folder;
                // a missing file gives null.
                var file = Path.Combine(_storageFolder, key);
                if (File.Exists(file))
                {
                    return new Carotid3DFile(file) as T;
                }
            }

            return default;
        }

        public override IEnumerable<T> GetAll<T>()
        {
            throw new NotSupportedException();
        }
    }
}
