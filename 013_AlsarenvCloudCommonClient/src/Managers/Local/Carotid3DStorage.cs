/*
 * Caches carotid 3D exam data under the account's ExamRecords/Carotid3D folder. Store writes only
 * a Carotid3DTokensInfo, as JSON in a TokenInfo file inside a folder named by the model's Id. Get
 * reads that file back, or wraps an existing file under the root as a Carotid3DFile, and GetAll is
 * not supported.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 提供颈动脉3D文件的本地缓存
    /// </summary>
    internal class Carotid3DStorage : StorageBase
    {
        protected override bool IsOnCloudStorage => true;
        
        public override string GetRootPath => _storageFolder;
        
        /// <summary>
        /// Static, so every instance shares the folder set by the latest OnInitialize.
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
            //只存储tokensInfo, 不存储文件, 因为token中含有文件id, 根据id,到指定存储目录去查找即可
            if (model is Carotid3DTokensInfo)
            {
                var examFolder = Path.Combine(_storageFolder, model.Id);
                //如果目标文件夹下不存在, 则保存
                var tokensFile = Path.Combine(examFolder, TokenInfo);
                // The token file is written once; a later Store for the same Id leaves the first
                // copy in place.
                if (!File.Exists(tokensFile))
                {
                    CreateFolderIfNotExist(examFolder);
                    var json = JsonHelper.SerializerToJsonString(model, true);
                    var bytes = new UTF8Encoding().GetBytes(json);
                    
                    FileHelper.SaveFile(tokensFile, bytes);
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
                    return JsonHelper.GetModelFromJsonFile<Carotid3DTokensInfo>(tokenInfoPath) as T;
                }
            }

            if (typeof(T) == typeof(Carotid3DFile))
            {
                // Here the key names a file relative to the storage root.
                var file = Path.Combine(_storageFolder, key);
                if (File.Exists(file))
                {
                    return new Carotid3DFile(file) as T;
                }
            }

            // Also reached when the token file or the file is missing, or for any other T.
            return default(T);
        }

        public override IEnumerable<T> GetAll<T>()
        {
            throw new System.NotSupportedException();
        }
    }
}
