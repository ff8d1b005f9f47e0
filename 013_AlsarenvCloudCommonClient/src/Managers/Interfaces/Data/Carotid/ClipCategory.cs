namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid
{
    /// <summary>
    /// 裁剪范围类型
    /// </summary>
    public enum ClipCategory
    {
        /// <summary>
        /// 侧面
        /// </summary>
        Flank,

        /// <summary>
        /// 执行裁剪
        /// </summary>
        Soleplate
    }
}
