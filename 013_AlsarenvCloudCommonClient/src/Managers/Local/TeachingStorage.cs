/*
 * Keeps teaching images and their previews as files named by model Id, in Image and ImagePreview
 * folders under the account's Teaching folder. Store writes the model's bytes to the folder for
 * its type and sets the model's Path; Get and both Delete overloads pick the folder from T or the
 * model's type and find the file by the same Id. Full images are returned as a path only, while
 * previews are read into memory. The storage reports itself as on cloud storage, so the base
 * CanDoAutoClear lets it take part in automatic cleanup, with Teaching as the root whose empty
 * folders are removed. OnInitialize must run first to set and create both folders.
 */
#region 命名空間
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
#endregion

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 衛教Storage
    /// </summary>
    internal class TeachingStorage : StorageBase
    {
        #region Constants

        /// <summary>
        /// Folder for full images; set and created in OnInitialize.
        /// </summary>
        private string _teachingImageFolder;
        /// <summary>
        /// Folder for preview images; set and created in OnInitialize.
        /// </summary>
        private string _teachingImagePreviewFolder;
        #endregion

        #region Properties

        protected override bool IsOnCloudStorage => true;

        public override string GetRootPath => Path.Combine(PlatformManager.AccountIdFolder, "Teaching");
        #endregion

        #region Methods

        protected override void OnInitialize()
        {
            _teachingImageFolder = Path.Combine(PlatformManager.AccountIdFolder, "Teaching", "Image");
            _teachingImagePreviewFolder = Path.Combine(PlatformManager.AccountIdFolder, "Teaching", "ImagePreview");
            CreateFolderIfNotExist(_teachingImageFolder);
            CreateFolderIfNotExist(_teachingImagePreviewFolder);
        }

        /// <summary>
        /// Stores the specified model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            if (model is TeachingImageData)
            {
                var modelImage = model as TeachingImageData;
                byte[] convertedImageData = modelImage.ImageDatas;
                // Path is set on the model even when there are no bytes, so the caller gets the
                // expected location whether or not a file was written.
                modelImage.Path = Path.Combine(_teachingImageFolder, modelImage.Id);
                // Null or empty byte arrays leave any existing file at that path untouched.
                if (convertedImageData != null && convertedImageData.Any())
                {
                    FileHelper.SaveFile(modelImage.Path, convertedImageData);
                }
            }

            // A separate if rather than else: the model is checked against both types.
            if (model is TeachingImagePreviewData)
            {
                var modelImage = model as TeachingImagePreviewData;
                byte[] convertedImageData = modelImage.ImageDatas;
                modelImage.Path = Path.Combine(_teachingImagePreviewFolder, modelImage.Id);
                if (convertedImageData != null && convertedImageData.Any())
                {
                    FileHelper.SaveFile(modelImage.Path, convertedImageData);
                }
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
            // Exact type match, so the key is looked up in only one folder.
            if (typeof(T) == typeof(TeachingImageData))
            {
                string imageFilePath = Path.Combine(_teachingImageFolder, key);
                if (File.Exists(imageFilePath))
                {
                    // ImageDatas stays null; the caller gets only the path and reads the file
                    // itself.
                    object model = new TeachingImageData()
                    {
                        Id = key,
                        ImageDatas = null,
                        Path = imageFilePath
                    };
                    return model as T;
                }
            }

            if (typeof(T) == typeof(TeachingImagePreviewData))
            {
                string imageFilePath = Path.Combine(_teachingImagePreviewFolder, key);
                if (File.Exists(imageFilePath))
                {
                    // Preview files are read in full into ImageDatas.
                    byte[] imageData = File.ReadAllBytes(imageFilePath);
                    object model = new TeachingImagePreviewData()
                    {
                        Id = key,
                        ImageDatas = imageData,
                        Path = imageFilePath
                    };
                    return model as T;
                }
            }

            // Reached when T is neither type or the file does not exist.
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
            // Listing is not supported; any call throws.
            throw new Exception("Can't get all TeachingImages.");
        }

        /// <summary>
        /// Deletes the specified model
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model">The model.</param>
        public override void Delete<T>(T model)
        {
            if (model is TeachingImageData)
            {
                var image = model as TeachingImageData;
                var filePath = Path.Combine(_teachingImageFolder, image.Id);

                // A file that is already gone is skipped, so deleting twice has no further effect.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }

            if (model is TeachingImagePreviewData)
            {
                var imagePreview = model as TeachingImagePreviewData;
                var filePath = Path.Combine(_teachingImagePreviewFolder, imagePreview.Id);

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }

        /// <summary>
        /// Deletes object with the specified id.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id">The identifier.</param>
        public override void Delete<T>(string id)
        {
            // Deleting by id builds the same folder-plus-Id path as Store, so the id must be the
            // model Id used when storing.
            if (typeof(T) == typeof(TeachingImageData))
            {
                var filePath = Path.Combine(_teachingImageFolder, id);

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }

            if (typeof(T) == typeof(TeachingImagePreviewData))
            {
                var filePath = Path.Combine(_teachingImagePreviewFolder, id);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
        }

        #endregion
    }
}
