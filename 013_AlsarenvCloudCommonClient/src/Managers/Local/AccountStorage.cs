/*
 * Stores account files on disk: avatar and signature images as .png files named by their Id in
 * per-account folders, and every other model as JSON in one login profile file under the vCloud
 * folder. The constructor fixes the login profile path, OnInitialize creates the per-account
 * folders, and Store, Get and Delete then choose a path by model type. Reading a broken login
 * profile deletes it and yields a new AccountProfileConfig, so a corrupt file does not block later
 * reads.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    internal class AccountStorage : StorageBase
    {
        /// <summary>
        /// Set in the constructor from VCloudFolder, unlike the image folders, which wait for
        /// OnInitialize because they depend on AccountIdFolder.
        /// </summary>
        private readonly string _loginProfilePath;
        private string _avatarsFolder;
        private string _signatureFolder;
        private const string ImageExtension = ".png";
        protected override bool IsOnCloudStorage => true;
        
        /// <summary>
        /// Null until OnInitialize has run.
        /// </summary>
        public override string GetRootPath => _avatarsFolder;

        public string GetSignaturePath => _signatureFolder;

        public AccountStorage()
        {
            _loginProfilePath = Path.Combine(PlatformManager.VCloudFolder, "LoginProfile.prof");
        }

        protected override void OnInitialize()
        {
            _signatureFolder = Path.Combine(PlatformManager.AccountIdFolder, "Signature");
            _avatarsFolder = Path.Combine(PlatformManager.AccountIdFolder, "Avatars");
            CreateFolderIfNotExist(_avatarsFolder);
            CreateFolderIfNotExist(_signatureFolder);
        }

        public override void Store<T>(T model)
        {
            var clientConfigManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            // In the all-in-one version nothing is written at all.
            if (clientConfigManager != null && clientConfigManager.IsAllInOneVersion)
                return;

            byte[] bytes;
            string path;

            // Signatures are tested before plain ImageData so that they land in the signature
            // folder; each image model also gets its Path set to the file it is written to.
            var imageDataSignature = model as ImageDataSignature;
            if (imageDataSignature != null)
            {
                path = Path.Combine(_signatureFolder, imageDataSignature.Id + ImageExtension);
                bytes = imageDataSignature.ImageDatas;
                imageDataSignature.Path = path;
            }
            else
            {
                var imageData = model as ImageData;
                if (imageData != null)
                {
                    path = Path.Combine(_avatarsFolder, imageData.Id + ImageExtension);
                    bytes = imageData.ImageDatas;
                    imageData.Path = path;
                }
                else
                {
                    // Any other model goes as JSON to the single login profile file, replacing
                    // what was there.
                    var json = JsonHelper.SerializerToJsonString(model, true);
                    bytes = new UTF8Encoding().GetBytes(json);
                    path = _loginProfilePath;
                }
            }

            // Null or empty content writes nothing, so an existing file keeps its old content even
            // though Path was already set.
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        public override T Get<T>(string key)
        {
            Logger.WriteLineInfo("AccountStorage Get " + key);

            // Image lookups use the key plus .png as the file name; a missing file gives
            // default(T).
            if (typeof(T) == typeof(ImageDataSignature))
            {
                var path = Path.Combine(_signatureFolder, key+ImageExtension);
                if (File.Exists(path))
                {
                    var data = File.ReadAllBytes(path);
                    return new ImageDataSignature {Id = key, ImageDatas = data, Path = path} as T;
                }

                return default(T);
            }
            if (typeof(T) == typeof(ImageData))
            {
                var path = Path.Combine(_avatarsFolder, key + ImageExtension);
                if (File.Exists(path))
                {
                    var data = File.ReadAllBytes(path);
                    return new ImageData {Id = key, ImageDatas = data, Path = path} as T;
                }

                return default(T);
            }

            // For every other T the key is only logged and the login profile file is read.
            try
            {
                if (File.Exists(_loginProfilePath))
                {
                    using (var reader = new StreamReader(_loginProfilePath))
                    {
                        Logger.WriteLineInfo("AccountStorage new StreamReader " + key);
                        var jsonString = reader.ReadToEnd();
                        // A blank file falls through to the new config below.
                        if (string.IsNullOrWhiteSpace(jsonString))
                        {
                            Logger.WriteLineInfo("AccountStorage is empty " + key);
                        }
                        else
                        {
                            Logger.WriteLineInfo("AccountStorage  reader.ReadToEnd() " + key);
                            return JsonHelper.DeserializerJsonResult<T>(jsonString);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any read or parse failure deletes the file so the next read does not hit the
                // same failure.
                Logger.WriteLineInfo($"Exception happen while read login profile {ex}");
                DeleteLoginProfile();
            }

            // Reached when the file is missing, blank or unreadable; the cast gives null if T is
            // not AccountProfileConfig.
            return new AccountProfileConfig() as T;
        }

        private void DeleteLoginProfile()
        {
            // Deletion errors are only logged so Get can still return.
            try
            {
                File.Delete(_loginProfilePath);
            }
            catch (System.Exception ex)
            {
                Logger.WriteLineInfo($"Exception happen while delete login profile {ex}");
            }
        }

        public override IEnumerable<T> GetAll<T>()
        {
            var loginProfile = Get<T>(StorageIDs.LoginProfile);
            return new List<T> { loginProfile };
        }

        public override void Delete<T>(T model)
        {
            var imageData = model as ImageData;
            if (imageData != null)
            {
                var path = Path.Combine(_avatarsFolder, imageData.Id + ImageExtension);
                // Signature images live in their own folder, so the avatar path is swapped.
                if (model is ImageDataSignature )
                {
                    path = Path.Combine(_signatureFolder, imageData.Id + ImageExtension);
                }
                
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                return;
            }

            // Only an AccountProfileConfig removes the login profile; other models are ignored.
            if (model is AccountProfileConfig && File.Exists(_loginProfilePath))
            {
                File.Delete(_loginProfilePath);
            }
        }
    }
}
