namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// 留影详细信息类型
    /// </summary>
    public enum VideoDetailItemType
    {
        /// <summary>
        /// 名称
        /// </summary>
        Title,
        /// <summary>
        /// 持续时间
        /// </summary>
        Duration,
        /// <summary>
        /// 大小
        /// </summary>
        Size,
        /// <summary>
        /// 影片描述
        /// </summary>
        Description,
        /// <summary>
        /// 云存储下载地址
        /// </summary>
        Url,
        /// <summary>
        /// 重要性
        /// </summary>
        Importance,
        /// <summary>
        /// 创建人编号
        /// </summary>
        CreatorId,
        /// <summary>
        /// 权限
        /// </summary>
        Permissions,
        /// <summary>
        /// 海报下载令牌
        /// </summary>
        PosterToken,
        /// <summary>
        /// 海报图片字节
        /// </summary>
        PosterByte,
    }
}
