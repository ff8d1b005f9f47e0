namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// Rest head
    /// </summary>
    public class ObjectFileSignOutput
    {
        /// <summary>
        /// 请求的URL
        /// </summary>
        public string RequestUrl { get; set; }

        /// <summary>
        /// 签名
        /// </summary>
        public string Authorization { get; set; }
    }
}
