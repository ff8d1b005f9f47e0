namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// 颈动脉千层图类型图片
    /// </summary>
    public enum CarotidAIImageType
    {
        /// <summary>
        /// 基础图
        /// </summary>
        Base,

        /// <summary>
        /// 颈动脉图
        /// </summary>
        YShape,

        /// <summary>
        /// 斑块图
        /// </summary>
        Plaque
    }
}
