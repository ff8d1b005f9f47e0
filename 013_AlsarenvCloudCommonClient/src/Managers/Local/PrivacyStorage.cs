/*
 * Keeps a single PrivacyInfo as a JSON file named PrivacySetting.prof directly in the VCloud
 * folder, outside any account folder. A read returns a fresh PrivacyInfo when the file yields
 * nothing.
 */
using System.Collections.Generic;
using System.IO;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Global;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
	internal class PrivacyStorage : StorageBase
    {
        private readonly string _storeFilePath;

        protected override bool IsOnCloudStorage => false;

        /// <summary>
        /// The root is the file itself, so when the auto-clear pass measures this storage,
        /// GetFolderSize sees no directory and counts 0 bytes.
        /// </summary>
        public override string GetRootPath => _storeFilePath;

        private readonly object _locker = new object();

        public PrivacyStorage()
        {
            _storeFilePath = Path.Combine(PlatformManager.VCloudFolder, "PrivacySetting.prof");
            CreateFileIfNotExist(_storeFilePath);
        }

        public override void Store<T>(T model)
        {
            var privacyInfo = model as PrivacyInfo;
            if (privacyInfo != null)
            {
                // The lock serializes writes only; Get reads the file without it.
                lock (_locker)
                {
                    privacyInfo.SaveToJsonFile(_storeFilePath);
                }
            }
        }

        public override T Get<T>(string key)
        {
            // Only PrivacyInfo is served; any other type gets null.
            if (typeof(T) != typeof(PrivacyInfo))
            {
                return null;
            }

            var privacyInfo = JsonHelper.GetModelFromJsonFile<PrivacyInfo>(_storeFilePath);
            return privacyInfo != null ? privacyInfo as T : new PrivacyInfo() as T;
        }

        public override IEnumerable<T> GetAll<T>()
        {
            // The key is ignored, so the list always holds exactly one element, the stored or
            // default PrivacyInfo.
            return new List<T> { this.Get<T>(string.Empty) };
        }
    }
}
