using Alsaren.vCloud.Push.Configuration;
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// 音视频推送
    /// </summary>
    public interface ILivePusher : IDisposable
    {
        /// <summary>
        /// 预览
        /// </summary>
        bool EnablePreview { get; set; }

        /// <summary>
        /// 是否屏幕
        /// </summary>
        bool EnableScreen { get; set; }

        /// <summary>
        /// 是否画面
        /// </summary>
        bool EnableWindow { get; set; }

        /// <summary>
        /// 是否静音
        /// </summary>
        bool IsMute { get; set; }

        /// <summary>
        /// 视频帧事件
        /// </summary>
        event EventHandler<VideoFrameData> PreviewImageReceived;

        /// <summary>
        /// 状态改变事件
        /// </summary>
        event EventHandler<LiveStatusData> StatusChanged;

        /// <summary>
        /// 开始
        /// </summary>
        void Start();

        /// <summary>
        /// 增加视频数据
        /// </summary>
        /// <param name="buffer">字节数组</param>
        /// <param name="width">图片宽带</param>
        /// <param name="height">图片高度</param>
        /// <param name="bytesPerRow">每行字节数</param>
        void AddImageData(object buffer, int width, int height, int bytesPerRow);

        /// <summary>
        /// 切换摄像头
        /// </summary>
        void SwitchCamera();

        /// <summary>
        /// 设置录制参数
        /// </summary>
        /// <param name="recordingDirectory">录制文件存储路径</param>
        /// <param name="maxFileSize">视频文件分割最大容量</param>
        /// <param name="filePrefix">录制文件前缀</param>
        /// <param name="attachDateTime">文件名是否加时间</param>
        void SetRecordParameter(string recordingDirectory, int maxFileSize, string filePrefix, bool attachDateTime);

        /// <summary>
        /// Starts recording with the values last passed to SetRecordParameter, so that call belongs
        /// before this one.
        /// </summary>
        void Record();

        /// <summary>
        /// 暂停录屏
        /// </summary>
        /// <param name="isPause">ture：暂停录屏，false:继续录屏</param>
        void PauseRecord(bool isPause);

        /// <summary>
        /// 停止录制
        /// </summary>
        void StopRecord();
    }
}
