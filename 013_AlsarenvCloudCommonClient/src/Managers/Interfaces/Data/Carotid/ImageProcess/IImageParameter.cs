using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Carotid.ImageProcess
{
    /// <summary>
    /// Adjustable image parameter that raises ValueChanged and can be reset.
    /// </summary>
    public interface IImageParameter
    {
        /// <summary>
        /// 参数变化事件
        /// </summary>
        event EventHandler ValueChanged;

        /// <summary>
        /// 是否发生变化
        /// </summary>
        bool Changed { get; }

        /// <summary>
        /// 状态初始化
        /// </summary>
        void Reset();
    }
}
