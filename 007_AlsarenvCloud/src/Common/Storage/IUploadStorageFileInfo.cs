/*
 * Upload state of one storage file: hash, id, cache file name, int position and size, and token.
 */
namespace Alsaren.vCloud.Common.Storage
{
    public interface IUploadStorageFileInfo
    {
        string MD5 { get; set; }

        string Id { get; set; }

        string CacheFileName { get; set; }

        int FilePosition { get; set; }

        int FileSize { get; set; }

        string FileToken { get; set; }
    }
}
