namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid
{
    /// <summary>
    /// 待保存到本地磁盘的文件实体类
    /// </summary>
    public class ObjectFileDownloadInfo
    {
        /// <summary>
        /// 文件名称(必填)
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件Url(下载时根据文件名从服务器获取)
        /// </summary>
        public string FileUrl { get; set; }
        /// <summary>
        /// 本地存储文件路径(必填)
        /// </summary>
        public string FileLocalPath { get; set; }
    }
}
