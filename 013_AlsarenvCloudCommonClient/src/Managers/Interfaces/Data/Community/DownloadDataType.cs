namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community
{
    /// <summary>
    /// 下载的数据类型
    /// </summary>
    public enum DownloadDataType
    {
        /// <summary>
        /// 聊天室图片
        /// </summary>
        Image,
        /// <summary>
        /// 聊天室语音
        /// </summary>
        Wav,
        /// <summary>
        /// 大图数据
        /// </summary>
        mp4
    }
}
