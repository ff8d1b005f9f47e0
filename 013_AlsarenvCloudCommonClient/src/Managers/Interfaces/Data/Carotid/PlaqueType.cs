namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// 斑块类型
    /// </summary>
    public enum PlaqueType
    {
        /// <summary>
        /// 软斑块
        /// </summary>
        SoftPlaque,
        /// <summary>
        /// 硬斑块
        /// </summary>
        HardPlaque
    }
}
