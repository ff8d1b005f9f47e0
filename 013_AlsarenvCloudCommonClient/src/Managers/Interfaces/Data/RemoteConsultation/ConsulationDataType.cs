namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation
{
    /// <summary>
    /// 下载的数据类型
    /// </summary>
    public enum ConsulationDataType
    {
        /// <summary>
        /// 聊天室图片
        /// </summary>
        Image,
        /// <summary>
        /// 录像
        /// </summary>
        Video,
        /// <summary>
        /// 预览图
        /// </summary>
        PreviewImage

    }
}
