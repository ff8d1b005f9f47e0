/*
 * Keeps a single VBoxNetWorkData object as one JSON file, VBoxNetworkData.prof in the VCloud
 * folder, which the constructor creates if it is missing. Store overwrites that file under a lock
 * and ignores other model types, while Get and GetAll read it back whatever key is given.
 */
using System.Collections.Generic;
using System.IO;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.VBoxNetWork;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    internal class VBoxNetworkStorage : StorageBase
    {
        protected override bool IsOnCloudStorage => false;

        public override string GetRootPath => _storeFilePath;

        private readonly string _storeFilePath;
        private readonly object _locker = new object();

        public VBoxNetworkStorage() : base()
        {
            _storeFilePath = Path.Combine(PlatformManager.VCloudFolder, "VBoxNetworkData.prof");
            CreateFileIfNotExist(_storeFilePath);
        }

        public override void Store<T>(T model)
        {
            if (model is VBoxNetWorkData netWorkModel)
            {
                lock (_locker)
                    FileHelper.SaveToJsonFile(netWorkModel, _storeFilePath);
            }
        }

        public override T Get<T>(string key)
        {
            // Any other T returns default, so GetAll then holds one default element instead of
            // being empty.
            if (!(typeof(T) == typeof(VBoxNetWorkData)))
                return default(T);

            var vboxNetworkData = JsonHelper.GetModelFromJsonFile<VBoxNetWorkData>(_storeFilePath);
            if (vboxNetworkData != null)
            {
                return vboxNetworkData as T;
            }

            // A file that yields no object, such as the freshly created empty one, returns a new
            // default object instead of null.
            return new VBoxNetWorkData() as T;
        }

        public override IEnumerable<T> GetAll<T>()
        {
            return new List<T> { Get<T>(string.Empty) };
        }

    }
}
