namespace Alsaren.vCloud.Common.Client.Plugins.Community.Models
{
    /// <summary>
    /// 按钮类型
    /// </summary>
    public enum ButtonTypeEnum
    {
        /// <summary>
        /// 增加类型
        /// </summary>
        Add = 0,
        /// <summary>
        /// 删除类型
        /// </summary>
        Delete = 1,
        // Names Mobile's views use.
        ImageButton,
        Hide,
    }
}
