/*
 * Keeps chat media on disk under a "ChatTable" folder inside the account folder, with one
 * subfolder per chat table. Store sorts each model by runtime type and sends it to a helper.
 * Downloaded data is written into its chat table's subfolder, while user-picked images and videos
 * and recorded audio are copied into the ChatTable root, and the model's path properties are set
 * to the new location. OnInitialize must run first, because the chat-table branch of Store, Delete
 * and GetRootPath read the folder path it stores. Delete empties a chat table's subfolder, and
 * GetDownloadedDataPath rebuilds the same file path that SaveDownloadData writes to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    internal class ChatStorage : StorageBase
    {
        #region Constants / Statics

        private const string ChatTableFolder = "ChatTable";

        #endregion

        #region Fields / Properties / Enums

        #region Fields

        /// <summary>
        /// Absolute ChatTable folder, set only in OnInitialize; it stays null until then, so
        /// GetRootPath and the folder-based branches depend on initialization.
        /// </summary>
        private string _storageFolder;

        #endregion

        #region Properties

        protected override bool IsOnCloudStorage
        {
            get { return true; }
        }

        public override string GetRootPath
        {
            get { return _storageFolder; }
        }

        #endregion

        #endregion

        #region Interface / Overrides

        /// <summary>
        /// Builds AccountIdFolder/ChatTable once and makes sure it exists, so later Store and
        /// Delete calls can work relative to it.
        /// </summary>
        protected override void OnInitialize()
        {
            _storageFolder = Path.Combine(PlatformManager.AccountIdFolder, ChatTableFolder);
            CreateFolderIfNotExist(_storageFolder);
        }

        public override void Store<T>(T model)
        {
            // Store computes the root from PlatformManager again instead of using _storageFolder,
            // so the media helpers find their target folder even if it was removed after
            // initialization.
            var filePath = Path.Combine(PlatformManager.AccountIdFolder, ChatTableFolder);
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            // Audio returns early, but the later checks are independent if-blocks, so every branch
            // whose type matches the model runs.
            if (model is AudioDownloadData audioDownloadData)
            {
                SaveDownloadData(audioDownloadData, DownloadDataType.Wav);
                return;
            }

            if (model is ImageDownloadData imageDownloadData)
            {
                SaveDownloadData(imageDownloadData, DownloadDataType.Image);
            }

            if (model is UserPickedImage)
            {
                var userPickedImage = model as UserPickedImage;
                SaveUserPickedImage(userPickedImage);
            }

            if (model is UserRecordAudio userRecordAudio)
            {
                SaveUserRecordAudio(userRecordAudio);
            }

            if (model is LocalChatTable localChatTable)
            {
                // A chat table only gets an empty subfolder here; the Id is checked first so that
                // a value such as ".." cannot place the folder outside the ChatTable root.
                var localChatTableFolder = Path.Combine(_storageFolder, localChatTable.Id);
                if (!IsInsideFolder(_storageFolder, localChatTableFolder))
                {
                    Logger.WriteLineError(string.Format("Chat table folder is outside of storage folder:{0}", localChatTable.Id));
                    return;
                }

                if (!Directory.Exists(localChatTableFolder))
                {
                    Directory.CreateDirectory(localChatTableFolder);
                }
            }

            if (model is UserPickedVideo userPickedVideo)
            {
                SaveUserPickedVideo(userPickedVideo);
            }

            if (model is VideoDownloadData videoDownloadData)
            {
                SaveDownloadData(videoDownloadData, DownloadDataType.mp4);
            }
        }

        /// <summary>
        /// Copies the recorded file to ChatTable/{Id}.wav and then records both the absolute and
        /// the relative path on the model. If the original file is missing, the model is left
        /// unchanged.
        /// </summary>
        private void SaveUserRecordAudio(UserRecordAudio userRecordAudio)
        {
            var fileExtension = DownloadDataType.Wav.ToString().ToLower();
            var relativeAudioPath = Path.Combine(ChatTableFolder, userRecordAudio.Id + "." + fileExtension);
            var absoluteAudioPath = Path.Combine(PlatformManager.AccountIdFolder, relativeAudioPath);
            if (File.Exists(userRecordAudio.OriginalAudioPath))
            {
                if (!File.Exists(userRecordAudio.AbsoluteAudioPath))
                {
                    File.Copy(userRecordAudio.OriginalAudioPath, absoluteAudioPath, true);
                }

                userRecordAudio.AbsoluteAudioPath = absoluteAudioPath;
                userRecordAudio.RelativeAudioPath = relativeAudioPath;
            }
        }

        /// <summary>
        /// The image extension comes from the enum name without ToLower, so the file is named
        /// {Id}.Image, unlike SaveDownloadData, which uses a lowercase extension.
        /// </summary>
        private void SaveUserPickedImage(UserPickedImage userPickedImage)
        {
            var relativeNewImagePath = Path.Combine(ChatTableFolder, string.Format("{0}.{1}", userPickedImage.Id, DownloadDataType.Image));
            var relativePreviewImagePath = Path.Combine(ChatTableFolder, userPickedImage.Id + ".preview");

            var absoluteNewImagePath = Path.Combine(PlatformManager.AccountIdFolder, relativeNewImagePath);
            var absolutePreviewImagePath = Path.Combine(PlatformManager.AccountIdFolder, relativePreviewImagePath);

            var buffer = PlatformManager.ImageHelper.LoadGalleryImage(userPickedImage.OriginalImagePath);
            // An empty buffer skips everything, so the model's path properties keep their old
            // values.
            if (buffer.Any())
            {
                // An existing file is not overwritten, so storing the same Id twice keeps the
                // first copy.
                if (!File.Exists(absoluteNewImagePath))
                {
                    File.WriteAllBytes(absoluteNewImagePath, buffer);
                }

                if (!File.Exists(absolutePreviewImagePath))
                {
                    var previewImage = AppManager.Instance.GetManager<IPlatformManager>().ImageHelper;
                    // Builds a 256x256 thumbnail from the copied file, not from the original, so
                    // the copy has to be written first.
                    previewImage.CreateImageThumbnail(absoluteNewImagePath, absolutePreviewImagePath, 256, 256, true);
                }

                userPickedImage.AbsoluteNewImagePath = absoluteNewImagePath;
                userPickedImage.AbsolutePreviewImagePath = absolutePreviewImagePath;

                userPickedImage.RelativeNewImagePath = relativeNewImagePath;
                userPickedImage.RelativePreviewImagePath = relativePreviewImagePath;
            }
        }

        /// <summary>
        /// Writes the video to ChatTable/{Id}.mp4, keeps the bytes on the model, and then tries to
        /// extract a first-frame JPEG next to it.
        /// </summary>
        private void SaveUserPickedVideo(UserPickedVideo userPickedVideo)
        {
            var relativeNewVideoPath = Path.Combine(ChatTableFolder, string.Format("{0}.{1}", userPickedVideo.Id, DownloadDataType.mp4));

            var absoluteNewVideoPath = Path.Combine(PlatformManager.AccountIdFolder, relativeNewVideoPath);

            var buffer = PlatformManager.ImageHelper.LoadGalleryImage(userPickedVideo.OriginalVideoPath);
            if (buffer.Any())
            {
                if (!File.Exists(absoluteNewVideoPath))
                {
                    File.WriteAllBytes(absoluteNewVideoPath, buffer);
                }
                userPickedVideo.AbsoluteNewVideoPath = absoluteNewVideoPath;
                userPickedVideo.RelativeNewVideoPath = relativeNewVideoPath;
                userPickedVideo.OriginalBuffer = buffer;

                // The frame path swaps ".mp4" for ".jpg" in the absolute path, for example
                // ChatTable/abc.mp4 becomes ChatTable/abc.jpg.
                userPickedVideo.FirstFrameImagePath = absoluteNewVideoPath.Replace(".mp4", ".jpg");
                GetTheFirstFrameOfVideo(userPickedVideo.AbsoluteNewVideoPath, userPickedVideo.FirstFrameImagePath);
                // ffmpeg failures are only logged, so the frame bytes are set only when the output
                // file actually appeared.
                if (File.Exists(userPickedVideo.FirstFrameImagePath))
                {
                    userPickedVideo.FirstFrameImage = File.ReadAllBytes(userPickedVideo.FirstFrameImagePath);
                }
            }
        }

        /// <summary>
        /// Runs an ffmpeg executable from the x64 or x86 subfolder of the application base
        /// directory, matching the process bitness. It seeks one second in with "-ss 1" and writes
        /// a single image2 frame, then blocks until the process exits.
        /// </summary>
        public static void GetTheFirstFrameOfVideo(string absoluteNewVideoPath, string firstFrameImagePath)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.WindowStyle = ProcessWindowStyle.Hidden;
            info.Arguments = " -i \"" + absoluteNewVideoPath + "\" -ss " + 1 + " -f image2 \"" + firstFrameImagePath + "\" -t 0.001 -s " + 15625;
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            var curDir = AppDomain.CurrentDomain.BaseDirectory;
            var archFolderName = Environment.Is64BitProcess ? "x64" : "x86";
            info.FileName = Path.Combine(curDir, archFolderName, "ffmpeg.exe");
            // Any start or run failure is caught and logged, so callers never see an exception
            // from this method.
            try
            {
                using (var process = new Process() { StartInfo = info })
                {
                    process.Start();
                    process.WaitForExit();
                    process.Close();
                    process.Dispose();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError("OtherVideoMessageViewModel.cs error" + e.Message);
            }
        }

        /// <summary>
        /// Writes the payload to AccountIdFolder/ChatTable/{ChatTableId}/{Id}.{lowercase type}, for
        /// example ChatTable/t1/m9.wav.
        /// </summary>
        private void SaveDownloadData(DownloadDataBase downloadData, DownloadDataType dataType)
        {
            var chatRootFolder = Path.Combine(PlatformManager.AccountIdFolder, ChatTableFolder);
            var audioFolder = Path.Combine(chatRootFolder, downloadData.ChatTableId);
            var fileExtension = dataType.ToString().ToLower();
            var dataFilePath = Path.Combine(audioFolder, downloadData.Id + "." + fileExtension);
            // Rejects the write when the chat table folder is neither inside the root nor the root
            // itself, or when the file path escapes the root. An empty ChatTableId resolves to the
            // root and is allowed, while a ChatTableId of ".." resolves to the account folder and
            // is rejected.
            if (!IsInsideFolder(chatRootFolder, audioFolder) && Path.GetFullPath(audioFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) != Path.GetFullPath(chatRootFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                || !IsInsideFolder(chatRootFolder, dataFilePath))
            {
                Logger.WriteLineError(string.Format("Download data path is outside of storage folder:{0}/{1}", downloadData.ChatTableId, downloadData.Id));
                return;
            }

            if (!Directory.Exists(audioFolder))
            {
                Directory.CreateDirectory(audioFolder);
            }

            // The folder must exist before the file is saved, which is why it is created on the
            // line above.
            FileHelper.SaveFile(dataFilePath, downloadData.Data);
        }

        /// <summary>
        /// Normalizes both paths to full form and adds a trailing separator to the root, so
        /// "C:\a\ChatTable2\x" is not counted as inside "C:\a\ChatTable". The comparison ignores
        /// case, and the root itself does not count as inside.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public override T Get<T>(string key)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<T> GetAll<T>()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only LocalChatTable models are handled, and any other type is ignored without error.
        /// </summary>
        public override void Delete<T>(T model)
        {
            if (model is LocalChatTable)
            {
                var localChatTable = model as LocalChatTable;
                var localChatTableFolder = Path.Combine(_storageFolder, localChatTable.Id);
                // Skips the deletion when the Id resolves outside the storage folder or when the
                // folder does not exist.
                if (IsInsideFolder(_storageFolder, localChatTableFolder) && Directory.Exists(localChatTableFolder))
                {
                    ClearFileUnderPath(localChatTableFolder);
                }
            }

        }

        /// <summary>
        /// Deletes only the files directly in the folder; subfolders and the folder itself remain.
        /// </summary>
        private static void ClearFileUnderPath(string dataPath)
        {
            DirectoryInfo fatherFolder = new DirectoryInfo(dataPath);
            foreach (var file in fatherFolder.GetFiles("*").ToList())
            {
                try
                {
                    // Resets attributes such as ReadOnly to Normal before deleting, because
                    // deleting a read-only file fails.
                    if (file.Attributes != FileAttributes.Normal)
                    {
                        file.Attributes = FileAttributes.Normal;
                    }
                    file.Delete();
                }
                catch (Exception e)
                {
                    // Each failure is logged and the loop continues, so one locked file does not
                    // stop the rest from being removed.
                    Logger.WriteLineError(string.Format("Delete file failed:{0}", e));
                }
            }
        }

        /// <summary>
        /// Mirrors the layout used by SaveDownloadData, so for ("t1", "m9", Wav) it returns
        /// AccountIdFolder/ChatTable/t1/m9.wav. It gets the platform manager on its own because the
        /// method is static.
        /// </summary>
        public static string GetDownloadedDataPath(string chatTableId, string tokenId, DownloadDataType downloadDataType)
        {
            var manager = AppManager.Instance.GetManager<IPlatformManager>();
            var fileExtension = downloadDataType.ToString().ToLower();
            return Path.Combine(manager.AccountIdFolder, ChatTableFolder, chatTableId, tokenId + "." + fileExtension);
        }

        #endregion
    }
}
