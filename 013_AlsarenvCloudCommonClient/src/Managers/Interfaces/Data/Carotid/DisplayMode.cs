namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// 三维观察类型
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// 三维
        /// </summary>
        Free3D,

        /// <summary>
        /// 测量
        /// </summary>
        Measure
    }
}
