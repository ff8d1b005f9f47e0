/*
 * Stores chat attachments as files under the account folder's ChatTable directory. Store picks a
 * path by the model's runtime type. Downloaded audio and images go into a subfolder named after
 * the chat's ChatTableId. User-recorded audio and picked images go into the ChatTable root, and
 * their new absolute and relative paths are written back onto the model. Deleting a LocalChatTable
 * empties that table's subfolder, and the static GetDownloadedDataPath rebuilds the same per-chat
 * path that SaveDownloadData writes to.
 */
using System;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    internal class ChatStorage : StorageBase
    {
        private const string ChatTableFolder = "ChatTable";
        /// <summary>
        /// Set once by OnInitialize to AccountIdFolder/ChatTable; the LocalChatTable branch of
        /// Store and the Delete method build table folders under it.
        /// </summary>
        private string _storageFolder;

        protected override void OnInitialize()
        {
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, ChatTableFolder);
            CreateFolderIfNotExist(_storageFolder);
        }
        public override void Store<T>(T model)
        {
            // Rebuilds the same folder as _storageFolder and recreates it if it was removed after
            // initialization, so the root-level copies below have a directory to land in.
            var tablePath = Path.Combine(PlatformManager.AccountIdFolder, ChatTableFolder);
            if (!Directory.Exists(tablePath))
            {
                Directory.CreateDirectory(tablePath);
            }
            // Audio downloads are tested first and skip every other branch; the remaining type
            // checks are independent ifs, so a model matching more than one of them is handled by
            // each match.
            if (model is AudioDownloadData audioDownlodData)
            {
                SaveDownloadData(audioDownlodData, DownloadDataType.Wav);
            }
            else
            {
                if (model is ImageDownloadData imageDownloadData)
                {
                    SaveDownloadData(imageDownloadData, DownloadDataType.Image);
                }
                if (model is UserPickedImage userPickedImage)
                {
                    SaveUserPickedImage(userPickedImage);
                }
                if (model is UserRecordAudio userRecordAudio)
                {
                    SaveUserRecordAudio(userRecordAudio);
                }
                // A LocalChatTable only gets an empty folder created here; nothing else about the
                // table is written by this method.
                if (model is LocalChatTable localChatTable)
                {
                    var tableFolder = Path.Combine(_storageFolder, localChatTable.Id);
                    if(!Directory.Exists(tableFolder))
                    {
                        Directory.CreateDirectory(tableFolder);
                    }
                }
            }
        }

        private void SaveUserRecordAudio(UserRecordAudio userRecordAudio)
        {
            // replace from the original path to relative path
            var fileExtension = DownloadDataType.Wav.ToString().ToLower();
            // For Id "a1" this gives ChatTable/a1.wav as the relative path and
            // AccountIdFolder/ChatTable/a1.wav as the absolute one, so the recording sits in the
            // ChatTable root, not in a per-chat subfolder.
            var relativeAudioPath = Path.Combine(ChatTableFolder, string.Format("{0}.{1}", userRecordAudio.Id, fileExtension));
            var absoluteAudioPath = Path.Combine(PlatformManager.AccountIdFolder, relativeAudioPath);
            // When the source recording does not exist, nothing is copied and the model's path
            // properties are left as they were.
            if (File.Exists(userRecordAudio.OriginalAudioPath))
            {
                if (!File.Exists(userRecordAudio.AbsoluteAudioPath))
                {
                    // The overwrite flag is set, so a file already at the destination is replaced.
                    File.Copy(userRecordAudio.OriginalAudioPath, absoluteAudioPath,true);
                }
                userRecordAudio.AbsoluteAudioPath = absoluteAudioPath;
                userRecordAudio.RelativeAudioPath = relativeAudioPath;
            }
        }

        private void SaveUserPickedImage(UserPickedImage userPickedImage)
        {
            // The extension is the enum name as written, so Id "p1" gives ChatTable/p1.Image and
            // the thumbnail ChatTable/p1.preview, unlike the lowercased extensions used for
            // downloads.
            var relativeImagePath = Path.Combine(ChatTableFolder, string.Format("{0}.{1}", userPickedImage.Id, DownloadDataType.Image));
            var relativeImagePreviewPath = Path.Combine(ChatTableFolder, string.Format("{0}.preview", userPickedImage.Id));

            var absoluteImagePath = Path.Combine(PlatformManager.AccountIdFolder, relativeImagePath);
            var absolutePreviewPath = Path.Combine(PlatformManager.AccountIdFolder, relativeImagePreviewPath);
            var imageDatas = PlatformManager.ImageHelper.LoadGalleryImage(userPickedImage.OriginalImagePath);
            // An empty byte result from the gallery loader skips every write and leaves the
            // model's path properties unchanged.
            if (imageDatas.Any())
            {
                if (!File.Exists(absoluteImagePath))
                {
                    File.WriteAllBytes(absoluteImagePath, imageDatas);
                }
                // The thumbnail is built from the full image written just above, so this step has
                // to follow that write; an existing preview is kept as it is.
                if(!File.Exists(absolutePreviewPath))
                {
                    var manager = AppManager.Instance.GetManager<IPlatformManager>();
                    manager.ImageHelper.CreateImageThumbnail(absoluteImagePath, absolutePreviewPath, 256, 256, true);
                }
               
                userPickedImage.AbsoluteNewImagePath = absoluteImagePath;
                userPickedImage.AbsolutePreviewImagePath = absolutePreviewPath;

                userPickedImage.RelativeNewImagePath = relativeImagePath;
                userPickedImage.RelativePreviewImagePath = relativeImagePreviewPath;

            }
        }

        private void SaveDownloadData(DownloadDataBase downloadData,DownloadDataType dataType)
        {
            // Downloads are grouped per chat: ChatTableId "c1", Id "t9" and Wav give
            // ChatTable/c1/t9.wav, and GetDownloadedDataPath has to keep this same layout.
            var folder = Path.Combine(PlatformManager.AccountIdFolder, ChatTableFolder,downloadData.ChatTableId);
            if(!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            var extension = dataType.ToString().ToLower();
            var path = Path.Combine(folder, string.Format("{0}.{1}",downloadData.Id, extension));
            FileHelper.SaveFile(path, downloadData.Data);
        }

        public override void Delete<T>(T model)
        {
            // Only LocalChatTable models are handled; any other type passed in is ignored.
            if (model is LocalChatTable chatTable)
            {
                var path = Path.Combine(_storageFolder, chatTable.Id);
                //將現存的檔案先刪掉
                if (Directory.Exists(path))
                {
                    // Only files directly inside the table folder are removed; the folder itself,
                    // its subfolders and the user images or recordings kept in the ChatTable root
                    // remain.
                    ClearFileUnderPath(path);
                }
            }
        }

        private void ClearFileUnderPath(string dataPath)
        {
            var directory = new DirectoryInfo(dataPath);
            // Delete all file from the data folder.
            var listFile = directory.GetFiles("*").ToList();
            foreach (FileInfo file in listFile)
            {
                try
                {
                    // set readonly file to be writable
                    if (file.Attributes != FileAttributes.Normal)
                    {
                        file.Attributes = FileAttributes.Normal;
                    }
                    file.Delete();
                }
                catch (Exception ex)
                {
                    // A failure on one file is logged and the loop goes on to the next, so one
                    // failing file does not stop the rest from being removed.
                    Logger.WriteLineError(string.Format("Delete file failed:{0}", ex));
                }
            }
        }

        /// <summary>
        /// Static, so callers can find a downloaded file without an instance; it reads the account
        /// folder from the platform manager and lowercases the enum name, so Image becomes .image.
        /// </summary>
        public static string GetDownloadedDataPath(string chatTableId, string tokenId, DownloadDataType downloadDataType)
        {
            var manager = AppManager.Instance.GetManager<IPlatformManager>();

            var extension = downloadDataType.ToString().ToLower();
            return Path.Combine(manager.AccountIdFolder, ChatTableFolder, chatTableId,string.Format("{0}.{1}",tokenId, extension));
        }
    }
}
