namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    /// <summary>
    /// 打开缓存文件模式
    /// </summary>
    internal enum CacheFileMode
    {
        /// <summary>
        /// 当文件没创建时打开，否则创建
        /// </summary>
        Create,

        /// <summary>
        /// 只打开文件模式
        /// </summary>
        Open,
    }
}
