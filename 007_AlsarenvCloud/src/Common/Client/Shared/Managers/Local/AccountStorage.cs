/*
 * Persists account data on disk in two forms: avatar images as raw bytes in a per-account Avatars
 * folder, one file per image Id with a .png suffix, and everything else as one UTF-8 JSON login
 * profile. The profile path is fixed at construction, while the avatar folder is only set in
 * OnInitialize, so image calls depend on that having run. Store, Get and Delete pick their branch
 * by the model's runtime type or by T. GetAll just wraps the single profile read.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Alsaren.IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
    using Log = IUS.Common.Log.Logger;
        
    /// <summary>
    /// The login storage.
    /// </summary>
    internal class AccountStorage : StorageBase
    {
        /// <summary>
        /// The image extension.
        /// </summary>
        private const string ImageExtension = ".png";

        /// <summary>
        /// The login profile path.
        /// </summary>
        private readonly string _loginProfilePath;

        /// <summary>
        /// Avatars folder.
        /// </summary>
        private string _avatarsFolder;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountStorage"/> class.
        /// </summary>
        public AccountStorage()
        {
            // The profile sits under VCloudFolder rather than AccountIdFolder, so one profile file
            // is shared by all accounts, unlike the per-account avatars.
            this._loginProfilePath = Path.Combine(
                PlatformManager.VCloudFolder,
                "LoginProfile.prof");
        }

        /// <summary>
        /// On Initialize.
        /// </summary>
        protected override void OnInitialize()
        {
            this._avatarsFolder = Path.Combine(PlatformManager.AccountIdFolder, "Avatars");
            this.CreateFolderIfNotExist(this._avatarsFolder);
        }

        /// <summary>
        /// Store the data.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Store<T>(T model)
        {
            // When the configuration manager reports an all-in-one build, nothing is written, not
            // even an image's Path. A missing manager fails the pattern, and storing goes ahead.
            if (AppManager.Instance.GetManager<IClientConfigurationManager>() is { IsAllInOneVersion: true })
            {
                return;
            }

            byte[] bytes;
            string filePath;
            if (model is ImageData image)
            {
                filePath = Path.Combine(this._avatarsFolder, image.Id + ImageExtension);
                bytes = image.ImageDatas;
                // Path is set on the caller's object before the byte check, so an image with no
                // data still gets a Path even though no file is written for it.
                image.Path = filePath;
            }
            else
            {
                var json = JsonHelper.SerializerToJsonString(model, true);
                bytes = new UTF8Encoding().GetBytes(json);
                filePath = this._loginProfilePath;
            }

            // Empty input writes nothing and leaves any earlier file in place. Otherwise
            // FileMode.Create truncates and overwrites it.
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Get the data.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Return the data.</returns>
        public override T Get<T>(string key)
        {
            Log.WriteLineInfo("AccountStorage Get " + key);
            // Any T other than ImageData is treated as the login profile, and the key then only
            // appears in the log.
            if (typeof(T) == typeof(ImageData))
            {
                var path = Path.Combine(this._avatarsFolder, key + ImageExtension);
                if (File.Exists(path))
                {
                    var bytes = File.ReadAllBytes(path);
                    var newImage = new ImageData { Id = key, ImageDatas = bytes, Path = path };
                    return newImage as T;
                }
                else
                {
                    return default(T);
                }
            }
            else
            {
                if (File.Exists(this._loginProfilePath))
                {
                    using (var reader = new StreamReader(this._loginProfilePath))
                    {
                        Log.WriteLineInfo("AccountStorage new StreamReader " + key);
                        var json = reader.ReadToEnd();
                        if (string.IsNullOrWhiteSpace(json))
                        {
                            Log.WriteLineInfo("AccountStorage is empty " + key);
                        }
                        else
                        {
                            Log.WriteLineInfo("AccountStorage  reader.ReadToEnd() " + key);
                            return JsonHelper.DeserializerJsonResult<T>(json);
                        }
                    }
                }

                // A missing or blank profile file yields a fresh, empty AccountProfileConfig. The
                // as cast makes this null when T is some other type.
                return new AccountProfileConfig() as T;
            }
        }

        /// <summary>
        /// Get all the data.
        /// </summary>
        /// <returns>Return the data.</returns>
        public override IEnumerable<T> GetAll<T>()
        {
            // The key equals AccountProfileConfig.Id but is only logged. The result is always a
            // one-element list, whose item can be null when T is not the profile type.
            var item = this.Get<T>("LoginProfile.prof");
            return new List<T> { item };
        }

        /// <summary>
        /// Delete the data.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Delete<T>(T model)
        {
            if (model is ImageData image)
            {
                var path = Path.Combine(this._avatarsFolder, image.Id + ImageExtension);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            else
            {
                // Only an AccountProfileConfig model removes the profile file; models of other
                // types are ignored.
                if (model is AccountProfileConfig)
                {
                    if (File.Exists(this._loginProfilePath))
                    {
                        File.Delete(this._loginProfilePath);
                    }
                }
            }
        }
    }
}
