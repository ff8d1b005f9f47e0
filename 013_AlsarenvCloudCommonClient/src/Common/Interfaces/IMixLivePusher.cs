using Alsaren.vCloud.Push.Configuration;
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Pusher that mixes screen, camera and terminal layers; EnableScreen hides the inherited
    /// member of the same name, so which one runs depends on the static type used.
    /// </summary>
    public interface IMixLivePusher : ILivePusher, IDisposable
    {
        /// <summary>
        /// 摄像头视频帧事件
        /// </summary>
        event EventHandler<VideoFrameData> CameraPreviewImageReceived;

        /// <summary>
        /// 是否开启屏幕画面
        /// </summary>
        bool EnableScreen { get; set; }

        /// <summary>
        /// 是否开启摄像头
        /// </summary>
        bool EnableCamera { get; set; }

        /// <summary>
        /// 是否开启虚拟终端界面
        /// </summary>
        bool EnableTerminal { get; set; }

        /// <summary>
        /// 设置虚拟终端背景图片
        /// </summary>
        /// <param name="path">图片地址</param>
        /// <returns>设置结果</returns>
        bool SetBackgroundImage(string path);

        /// <summary>
        /// 向图层中添加帧数据
        /// </summary>
        /// <param name="frameData">视频帧数据</param>
        void PostLayerImageData(VideoFrameData frameData);

        /// <summary>
        /// 重置参数方法
        /// </summary>
        /// <param name="cameraDeviceId">摄像头设备名称</param>
        /// <param name="terminalDeviceId">虚拟终端视频设备名称</param>
        /// <param name="audioDeviceId">音频设备名称</param>
        /// <param name="audioMode">音频模式</param>
        void ReSetConfig(string cameraDeviceId, string terminalDeviceId, int audioDeviceId, AudioMode audioMode = AudioMode.LocalMicorAudio);

        /// <summary>
        /// 设置摄像头216
        /// </summary>
        /// <param name="region">216坐标位置</param>
        void SetCameraRegion(CameraRegion region);

        /// <summary>
        /// 正在设置推流图片速率
        /// </summary>
        void SetPushImageRate(double rate);
    }
}
