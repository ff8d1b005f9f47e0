using System;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages;
namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// 图片消息类型
    /// </summary>
    internal interface IImageMessageViewModel
    {
        /// <summary>
        /// 预览图
        /// </summary>
        byte[] PreviewImage { get; }

        /// <summary>
        /// 图片点击事件
        /// </summary>
        event EventHandler ImageTapped;

        /// <summary>
        /// 创建完整图象视图模型
        /// </summary>
        /// <returns></returns>
        IFullImageViewModel CreateFullImage();
    }
}
