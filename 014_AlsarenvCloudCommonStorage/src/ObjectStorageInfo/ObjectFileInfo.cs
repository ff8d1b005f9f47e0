namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// 用户上传文件信息,服务端签名输出
    /// </summary>
    public class ObjectFileInfo : ObjectFileSignOutput
    {
        /// <summary>
        /// 文件名义称
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 文件夹路径
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileLength { get; set; }
    }
}
