namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 支持双向语音通话的通道信息
    /// </summary>
    public class ChannelData
    {
        /// <summary>
        /// 通道Id
        /// </summary>
        public string Id { get; }
        /// <summary>
        /// 通道媒体下载Url
        /// </summary>
        public string DownLoadUrl { get; }
        /// <summary>
        /// 通道媒体上传Url
        /// </summary>
        public string UpLoadUrl { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">通道Id</param>
        /// <param name="downLoadUrl">下载Url</param>
        public ChannelData(string id, string downLoadUrl)
        {
            // The upload address is left null until set later, so only the download side is known
            // at construction.
            Id = id;
            DownLoadUrl = downLoadUrl;
        }
    }
}
