/*
 * Plain holder pairing a storage server URL and storage type with the UFileConfig for that
 * storage.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Authorization
{
    public class UFileStorageInfo
    {
        public string StorageServerUrl { set; get; }
        public StorageType StorageType { set; get; }
        public UFileConfig UFileConfig { set; get; }
    }
}
