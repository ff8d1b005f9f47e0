/*
 * Keeps version records for the current account as JSON files in a VersionInfo folder, each named
 * after its VersionName. Store writes through FileHelper, Get reads back by that name and Delete
 * removes the file. The folder is only known after OnInitialize.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    using System.IO;
    using Alsaren.IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;

    /// <summary>
    /// The version storage.
    /// </summary>
    internal class VersionStorage : StorageBase
    {
        /// <summary>
        /// The version folder.
        /// </summary>
        private string _versionFolder;

        /// <summary>
        /// On Initialize.
        /// </summary>
        protected override void OnInitialize()
        {
            this._versionFolder = Path.Combine(PlatformManager.AccountIdFolder, "VersionInfo");
            this.CreateFolderIfNotExist(this._versionFolder);
        }

        /// <summary>
        /// The store.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            var version = model as VersionInfo;
            if (version != null)
            {
                // VersionName is used directly as the file name, so two versions with the same
                // name map to the same file.
                var path = Path.Combine(this._versionFolder, version.VersionName);
                FileHelper.SaveToJsonFile(version, path);
            }
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Return the data.</returns>
        public override T Get<T>(string key)
        {
            var path = Path.Combine(this._versionFolder, key);
            // A missing file returns default without any parsing.
            if (!File.Exists(path))
            {
                return default(T);
            }

            // The file is always read as VersionInfo whatever T is; the as cast yields null when T
            // cannot hold it.
            var version = JsonHelper.GetModelFromJsonFile<VersionInfo>(path);
            if (version != null)
            {
                return version as T;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// The get all.
        /// </summary>
        /// <returns>Return the data.</returns>
        public override System.Collections.Generic.IEnumerable<T> GetAll<T>()
        {
            return null;
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="key">The name of version.</param>
        public override void Delete<T>(string key)
        {
            // The key is the same VersionName used when storing; a missing file does nothing.
            var path = Path.Combine(this._versionFolder, key);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
