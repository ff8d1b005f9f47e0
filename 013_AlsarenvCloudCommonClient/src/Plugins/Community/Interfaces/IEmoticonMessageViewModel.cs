namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// 表情数据类型
    /// </summary>
    public interface IEmoticonMessageViewModel
    {
        /// <summary>
        /// 编码
        /// </summary>
        string Code { get; }

        /// <summary>
        /// 显示名称
        /// </summary>
        string Tip { get; }

        /// <summary>
        /// 表情图片源
        /// </summary>
        byte[] ImageBytes { get; }
    }
}
