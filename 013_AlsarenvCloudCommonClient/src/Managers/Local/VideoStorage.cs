/*
 * Keeps video poster images as PNG files named {Id}.png in a Video folder under the account
 * folder. Store writes the bytes and records the path on the model, Get and GetAll read files back
 * into VideoPostorData, and Delete removes the file. OnInitialize sets and creates the folder, so
 * it must run first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    /// <summary>
    /// 视频管理Storage
    /// </summary>
    internal class VideoStorage : StorageBase
    {
        private const string ImageExtension = ".png";

        string _videoFolder;

        protected override bool IsOnCloudStorage => false;

        public override string GetRootPath => _videoFolder;

        protected override void OnInitialize()
        {
            _videoFolder = Path.Combine(PlatformManager.AccountIdFolder, "Video");
            CreateFolderIfNotExist(_videoFolder);

        }

        #region Store & Get & Delete Methods

        public override void Store<T>(T model)
        {
            if (model is VideoPostorData videoPostor)
            {
                var videoPath = Path.Combine(_videoFolder, videoPostor.Id + ImageExtension);
                byte[] data = videoPostor.ImageDatas;
                // Path is set even when data is null or empty and no file is written, so it can
                // name a file that does not exist.
                videoPostor.Path = videoPath;
                if (data != null && data.Any())
                {
                    FileHelper.SaveFile(videoPath, data);
                }
            }
        }

        public override T Get<T>(string key)
        {
            if (typeof(T) == typeof(VideoPostorData))
            {
                // The key is the Id without its extension; .png is added here, so key "a1" reads
                // a1.png.
                var imagePath = Path.Combine(_videoFolder, key + ImageExtension);
                if (System.IO.File.Exists(imagePath))
                {
                    var data = System.IO.File.ReadAllBytes(imagePath);
                    return new VideoPostorData
                    {
                        Id = key,
                        ImageDatas = data,
                        Path = imagePath
                    } as T;
                }
            }

            return default(T);
        }
        public override IEnumerable<T> GetAll<T>()
        {
            // Each file returned becomes a model whose Id is its name without the extension. Path
            // is left unset here, unlike in Get.
            var fileInfos = GetFilesByPath(_videoFolder);
            var videoPostors = new List<VideoPostorData>();
            foreach (var info in fileInfos)
            {
                byte[] data = System.IO.File.ReadAllBytes(info.FullName);
                var model = new VideoPostorData
                {
                    Id = Path.GetFileNameWithoutExtension(info.FullName),
                    ImageDatas = data,

                };
                videoPostors.Add(model);
            }

            // The as cast gives null unless T is VideoPostorData or a reference type the list
            // converts to, such as object.
            return videoPostors as IEnumerable<T>;
        }

        public override void Delete<T>(T model)
        {
            if (model is VideoPostorData videoPostorData)
            {
                // The file name is rebuilt from Id the same way Store builds it, so a model with a
                // changed Id deletes nothing.
                var videoPath = Path.Combine(_videoFolder, videoPostorData.Id + ImageExtension);
                if (System.IO.File.Exists(videoPath))
                {
                    System.IO.File.Delete(videoPath);
                }
            }
        }
        #endregion
    }
}
