using Newtonsoft.Json;

namespace Alsaren.vCloud.Common.Storage
{
    /// <summary>
    /// Describes a pending upload, so FilePosition and FileSize are int and only cover files below
    /// two gigabytes; a resumable transfer keeps its place through FilePosition.
    /// </summary>
    public interface IUploadStorageFileInfo
    {
        /// <summary>
        /// MD5验证值
        /// </summary>
        string MD5 { get; set; }

        /// <summary>
        /// 文件ID
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 上传文件缓存名称
        /// </summary>
        string CacheFileName { get; set; }

        /// <summary>
        /// 文件上传位置
        /// </summary>
        int FilePosition { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        int FileSize { get; set; }

        /// <summary>
        /// 文件Token
        /// </summary>
        string FileToken { get; set; }
    }
}
