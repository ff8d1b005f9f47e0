using System.Net.Http.Headers;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// 用户上传文件信息,客户端签名输出
    /// </summary>
    public class ObjectFileSignClientOutput : ObjectFileSignOutput
    {
        /// <summary>
        /// Media type of the file, for the client to send with its own signed upload request.
        /// </summary>
        public MediaTypeHeaderValue ContentType { get; set; }

        /// <summary>
        /// 文件夹路径
        /// /{user_id}/{sport_id}/
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 文件名
        /// {hash}{mime}
        ///</summary>
        public string FileName { get; set; }
    }
}
