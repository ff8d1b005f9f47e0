
/*
 * Mutable property bag implementing IUploadStorageFileInfo; every member is an unvalidated
 * auto-property, and the constructor sets nothing.
 */
namespace Alsaren.vCloud.Common.Storage
{

    public class UploadStorageFileInfo: IUploadStorageFileInfo
    {
        public string MD5 { get; set; }

        public string Id { get; set; }

        public string CacheFileName { get; set; }

        public int FilePosition { get; set; }

        public int FileSize { get; set; }

        public string FileToken { get; set; }

        public UploadStorageFileInfo()
        {
        }
    }
}
