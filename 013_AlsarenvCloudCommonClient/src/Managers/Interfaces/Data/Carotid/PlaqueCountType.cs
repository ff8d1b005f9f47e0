namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// 斑块个数枚举
    /// </summary>
    public enum PlaqueCountType
    {
        /// <summary>
        /// 不存在斑块
        /// </summary>
        NoPlaque,
        /// <summary>
        /// 个数为1
        /// </summary>
        OnePlaque,

        /// <summary>
        /// 数量不为1
        /// </summary>
        MultiPlaque,
        None,
    }
}
