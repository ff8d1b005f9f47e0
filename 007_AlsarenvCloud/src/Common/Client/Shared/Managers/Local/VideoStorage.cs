/*
 * Caches video poster images for the current account as .png files in a Video folder, one per
 * poster Id. Store writes the bytes and sets the model's Path, Get loads one poster by Id, GetAll
 * loads every file in the folder, and Delete removes one by Id. All of them need OnInitialize to
 * have set the folder.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Alsaren.IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;

    /// <summary>
    /// The video storage.
    /// </summary>
    internal class VideoStorage : StorageBase
    {
        /// <summary>
        /// The image extension.
        /// </summary>
        private const string ImageExtension = ".png";

        /// <summary>
        /// The video folder.
        /// </summary>
        private string _videoFolder;

        /// <summary>
        /// On Initialize.
        /// </summary>
        protected override void OnInitialize()
        {
            this._videoFolder = Path.Combine(PlatformManager.AccountIdFolder, "Video");
            this.CreateFolderIfNotExist(this._videoFolder);
        }

        /// <summary>
        /// The store.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            var videoPostor = model as VideoPostorData;
            if (videoPostor != null)
            {
                var path = Path.Combine(this._videoFolder, videoPostor.Id + ImageExtension);
                var bytes = videoPostor.ImageDatas;
                // Path is set before the byte check, so a poster without data still gets the path
                // it would be saved under.
                videoPostor.Path = path;

                if (bytes != null && bytes.Any())
                {
                    FileHelper.SaveFile(path, bytes);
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
            // Only VideoPostorData is served; any other T gets default.
            if (typeof(T) == typeof(VideoPostorData))
            {
                var path = Path.Combine(this._videoFolder, key + ImageExtension);
                if (File.Exists(path))
                {
                    var bytes = File.ReadAllBytes(path);
                    var newImage = new VideoPostorData { Id = key, ImageDatas = bytes, Path = path };
                    return newImage as T;
                }
            }

            return default(T);
        }

        /// <summary>
        /// The get all.
        /// </summary>
        /// <returns>Return the data.</returns>
        public override System.Collections.Generic.IEnumerable<T> GetAll<T>()
        {
            // Every file the base lookup returns is read fully into memory, one full read per
            // poster.
            var images = this.GetFilesByPath(this._videoFolder);

            var datas = new List<VideoPostorData>();
            foreach (var image in images)
            {
                var bytes = File.ReadAllBytes(image.FullName);
                // The Id is the file name without its extension, which reverses the Id plus .png
                // naming used by Store. Path is left unset here.
                var video = new VideoPostorData
                {
                    Id = Path.GetFileNameWithoutExtension(image.FullName),
                    ImageDatas = bytes
                };
                datas.Add(video);
            }

            // The list is returned through as, so the result is null unless List<VideoPostorData>
            // converts to IEnumerable<T>, as it does when T is VideoPostorData.
            return datas as IEnumerable<T>;
        }

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Delete<T>(T model)
        {
            var videoPostor = model as VideoPostorData;
            if (videoPostor != null)
            {
                // Uses the same Id plus .png name as Store; a missing file does nothing.
                var path = Path.Combine(this._videoFolder, videoPostor.Id + ImageExtension);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
    }
}
