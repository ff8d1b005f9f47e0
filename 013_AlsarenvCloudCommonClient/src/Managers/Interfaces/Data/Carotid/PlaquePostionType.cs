namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// 斑块位置类型
    /// </summary>
    public enum PlaquePostionType
    {
        /// <summary>
        /// 内膜上
        /// </summary>
        UpperIntima,
        /// <summary>
        /// 内膜下
        /// </summary>
        LowerIntima
    }
}
