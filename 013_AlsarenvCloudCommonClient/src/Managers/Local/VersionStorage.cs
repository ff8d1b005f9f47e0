/*
 * Saves each VersionInfo as its own JSON file in a VersionInfo folder under the account folder,
 * named by VersionName. Get and Delete take that same name as their key. OnInitialize sets and
 * creates the folder, so it must run before them.
 */
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 版本管理Storage
    /// </summary>
    internal class VersionStorage : StorageBase
    {

        string _versionFolder;


        protected override bool IsOnCloudStorage => false;

        public override string GetRootPath => _versionFolder;

        protected override void OnInitialize()
        {
            _versionFolder = Path.Combine(PlatformManager.AccountIdFolder, "VersionInfo");
            CreateFolderIfNotExist(_versionFolder);

        }

        #region Store & Get & Delete Methods

        public override void Store<T>(T model)
        {
            if (model is VersionInfo versionInfo)
            {
                // VersionName is the file name, so storing the same VersionName again replaces the
                // earlier file.
                var versionPath = Path.Combine(_versionFolder, versionInfo.VersionName);
                FileHelper.SaveToJsonFile(versionInfo, versionPath);
            }
        }

        public override T Get<T>(string key)
        {
            string versionPath = Path.Combine(_versionFolder, key);
            // Returns default when the file is missing, when parsing gives null, or when T is not
            // a type that VersionInfo converts to by reference.
            if (!System.IO.File.Exists(versionPath))
            {
                return default(T);
            }
            var model = JsonHelper.GetModelFromJsonFile<VersionInfo>(versionPath);
            if (model != null)
            {
                return model as T;
            }
            return default(T);
        }
        public override IEnumerable<T> GetAll<T>()
        {
            // Returns null, not an empty sequence, so callers must check for null.
            return null;
        }

        public override void Delete<T>(string key)
        {
            // A missing file is ignored, so deleting an unknown key does nothing.
            string versionPath = Path.Combine(_versionFolder, key);
            if (System.IO.File.Exists(versionPath))
            {
                System.IO.File.Delete(versionPath);
            }
        }
        #endregion
    }
}
