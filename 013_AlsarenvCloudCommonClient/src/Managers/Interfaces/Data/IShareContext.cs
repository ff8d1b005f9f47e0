using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 分享上下文
    /// </summary>
    public interface IShareContext
    {
        /// <summary>
        /// 分享目标
        /// </summary>
        ISharedTarget SharedTarget { get; }

        /// <summary>
        /// 分享消息参数
        /// </summary>
        IShareMessageParameter ShareMessageParameter { get; }
    }
}
