using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// 文本消息视图模型接口
    /// </summary>
    public interface ITextMessageViewModel : IViewModel
    {
        /// <summary>
        /// 文本内容
        /// </summary>
        string Text { get; }
    }
}
