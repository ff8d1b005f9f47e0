/*
 * Keeps device images as .png files named by Id in the TerminalImage folder under the account
 * folder. Store writes the model's bytes, Get reads one file back by Id, GetAll loads every file
 * in the folder, and Delete by id removes one file. As a cloud storage with that folder as root,
 * it takes part in the base class's automatic cleanup.
 */
#region 命名空間
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
#endregion

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 設備圖像
    /// </summary>
    internal class TerminalImageStorage : StorageBase
    {
        #region Constants
        private string _termianlImageFolder;
        /// <summary>
        /// Appended to every Id, so "A1" is stored as A1.png and Get("A1") finds it.
        /// </summary>
        private const string ImageExtension = ".png";
        #endregion

        #region Properties

        protected override bool IsOnCloudStorage => true;

        public override string GetRootPath => _termianlImageFolder;
        #endregion

        #region Methods

        protected override void OnInitialize()
        {
            _termianlImageFolder = Path.Combine(PlatformManager.AccountIdFolder, "TerminalImage");
            CreateFolderIfNotExist(_termianlImageFolder);
        }

        /// <summary>
        /// Stores the specified model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            if (model is TerminalImageData)
            {
                var terminalLocalStorage = model as TerminalImageData;
                var filePath = Path.Combine(_termianlImageFolder, terminalLocalStorage.Id + ImageExtension);

                var imageData = terminalLocalStorage.ImageDatas;
                // Storing the same Id again writes to the same file path.
                FileHelper.SaveFile(filePath, imageData);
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
            if (typeof(T) == typeof(TerminalImageData))
            {
                var filePath = Path.Combine(_termianlImageFolder, key + ImageExtension);
                if (File.Exists(filePath))
                {
                    var imageData = File.ReadAllBytes(filePath);

                    // FilePath is set here but not in GetAll.
                    object model = new TerminalImageData()
                    {
                        Id = key,
                        ImageDatas = imageData,
                        FilePath = filePath
                    };

                    return model as T;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Deletes object with the specified id.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id">The identifier.</param>
        public override void Delete<T>(string id)
        {
            // Delete by model is not overridden here, so only deleting by id removes a file.
            if (typeof(T) == typeof(TerminalImageData))
            {
                var filePath = Path.Combine(_termianlImageFolder, id + ImageExtension);

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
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
            // A missing folder yields no files and so an empty result.
            var fileInfos = GetFilesByPath(_termianlImageFolder);
            var result = new List<TerminalImageData>();

            foreach (var fileInfo in fileInfos)
            {
                // Every file's bytes are read into memory, so the cost grows with the folder's
                // total size.
                var imageData = File.ReadAllBytes(fileInfo.FullName);
                // Id drops the extension, the reverse of how Store names the file.
                var data = new TerminalImageData()
                {
                    Id = Path.GetFileNameWithoutExtension(fileInfo.FullName),
                    ImageDatas = imageData,
                };
                result.Add(data);
            }

            // Null unless T is TerminalImageData or a type it can be assigned to.
            return result as IEnumerable<T>;
        }

        #endregion
    }
}
