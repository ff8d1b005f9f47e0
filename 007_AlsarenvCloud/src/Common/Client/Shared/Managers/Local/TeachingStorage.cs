/*
 * Stores teaching images and their previews for the current account as raw bytes in two folders
 * under Teaching. Each file is named by the model's Id, with no extension added. The folder is
 * chosen by the model's runtime type or by T. Folder paths are only set in OnInitialize, so every
 * other call depends on it having run. Full images come back as a path only, while previews are
 * loaded with their bytes.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    using System.IO;
    using System.Linq;
    using Alsaren.IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;

    /// <summary>
    /// The teaching storage.
    /// </summary>
    internal class TeachingStorage : StorageBase
    {
        /// <summary>
        /// The teaching image folder.
        /// </summary>
        private string _teachingImageFolder;

        /// <summary>
        /// The teaching image preview folder.
        /// </summary>
        private string _teachingImagePreviewFolder;

        /// <summary>
        /// On Initialize.
        /// </summary>
        protected override void OnInitialize()
        {
            this._teachingImageFolder = Path.Combine(PlatformManager.AccountIdFolder, "Teaching", "Image");
            this._teachingImagePreviewFolder = Path.Combine(PlatformManager.AccountIdFolder, "Teaching", "ImagePreview");
            // Both folders are created up front so that they exist before any save or read.
            this.CreateFolderIfNotExist(this._teachingImageFolder);
            this.CreateFolderIfNotExist(this._teachingImagePreviewFolder);
        }

        /// <summary>
        /// The store.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            if (model is TeachingImageData image)
            {
                var bytes = image.ImageDatas;
                // Path is set before the byte check, so a model with no data still points to where
                // its file would be.
                image.Path = Path.Combine(this._teachingImageFolder, image.Id);

                // Null or empty data writes nothing and leaves any existing file unchanged.
                if (bytes != null && bytes.Any())
                {
                    FileHelper.SaveFile(image.Path, bytes);
                }
            }

            // This is a separate if rather than an else, so a model matching both types would be
            // saved into both folders.
            if (model is TeachingImagePreviewData imagePreview)
            {
                var bytes = imagePreview.ImageDatas;
                imagePreview.Path = Path.Combine(this._teachingImagePreviewFolder, imagePreview.Id);

                if (bytes != null && bytes.Any())
                {
                    FileHelper.SaveFile(imagePreview.Path, bytes);
                }
            }
        }

        /// <summary>
        /// The get.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Return the data.</returns>
        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(TeachingImageData))
            {
                // The key is the Id used in Store, joined without an extension.
                var path = Path.Combine(this._teachingImageFolder, key);
                if (File.Exists(path))
                {
                    // Full images come back with ImageDatas null; callers read the file through
                    // Path themselves.
                    var newImage = new TeachingImageData { Id = key, ImageDatas = null, Path = path };
                    return newImage as T;
                }
            }

            if (typeof(T) == typeof(TeachingImagePreviewData))
            {
                var path = Path.Combine(this._teachingImagePreviewFolder, key);
                if (File.Exists(path))
                {
                    var bytes = File.ReadAllBytes(path);
                    var newImage = new TeachingImagePreviewData { Id = key, ImageDatas = bytes, Path = path };
                    return newImage as T;
                }
            }

            // Reached for a missing file or any other T, giving null for reference types.
            return default(T);
        }

        /// <summary>
        /// The get all.
        /// </summary>
        /// <returns>Return the data.</returns>
        public override System.Collections.Generic.IEnumerable<T> GetAll<T>()
        {
            // Always throws, so callers must fetch teaching images one key at a time.
            throw new System.Exception("Can't get all TeachingImages.");
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Delete<T>(T model)
        {
            // Deleting by model uses the same Id-to-file mapping as Store, so the Id must be the
            // one used when saving.
            var image = model as TeachingImageData;
            if (image != null)
            {
                var path = Path.Combine(this._teachingImageFolder, image.Id);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }

            var imagePreview = model as TeachingImagePreviewData;
            if (imagePreview != null)
            {
                var path = Path.Combine(this._teachingImagePreviewFolder, imagePreview.Id);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <typeparam name="T">The generic parameter.</typeparam>
        public override void Delete<T>(string id)
        {
            // Works like the model-based delete but chooses the folder by T. A missing file or
            // another T does nothing.
            if (typeof(T) == typeof(TeachingImageData))
            {
                var path = Path.Combine(this._teachingImageFolder, id);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }

            if (typeof(T) == typeof(TeachingImagePreviewData))
            {
                var path = Path.Combine(this._teachingImagePreviewFolder, id);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
    }
}
