using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// 摄像头管理类
    /// </summary>
    public interface ICameraHelper: IDisposable
    {
        /// <summary>
        /// 截取VideoCapture图片事件
        /// </summary>
        event EventHandler<CameraDatas> ImageCaptured;

        /// <summary>
        /// 视频宽
        /// </summary>
        int PreviewWidth { get; }

        /// <summary>
        /// 视频高
        /// </summary>
        int PreviewHeight { get; }

        /// <summary>
        /// 初始化
        /// </summary>
        void Init(object view, int width, int height);

        /// <summary>
        /// Changes the active camera. PreviewWidth and PreviewHeight may differ after switching, so
        /// read them again.
        /// </summary>
        void SwitchCamera();
    }
}
