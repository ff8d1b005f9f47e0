using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using System;


namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// 视频播放
    /// </summary>
    public interface ILiveVideoPlayer : IDisposable
    {
        /// <summary>
        /// 屏幕状态
        /// </summary>
        ScreenStatus Orientation { get; set; }

        /// <summary>
        /// 播放媒体格式
        /// </summary>
        PlayType PlayType { get; set; }

        /// <summary>
        /// 是否静音
        /// </summary>
        bool IsMute { get; set; }

        /// <summary>
        /// 是否正在播放
        /// </summary>
        bool IsPlaying { get; set; }

        /// <summary>
        /// 当前视频状态改变
        /// </summary>
        event EventHandler<LiveStatusData> StatusChanged;

        /// <summary>
        /// 视频帧数据位图改变
        /// </summary>
        event EventHandler<VideoFrameData> VideoFrameReceived;

        /// <summary>
        /// 获取或设置视频缓冲时间
        /// </summary>
        int Buffer { get; set; }

        /// <summary>
        /// 开始播放视频
        /// </summary>
        void Play();

        /// <summary>
        /// 停止播放视频
        /// </summary>
        void Stop();

        /// <summary>
        /// 更换播放的视频地址
        /// </summary>
        /// <param name="url">视频地址</param>
        void SwitchUrl(string url);

        /// <summary>
        /// 设置录制参数
        /// </summary>
        /// <param name="recordingDirectory">录制文件存储路径</param>
        /// <param name="maxFileSize">视频文件分割最大容量</param>
        /// <param name="filePrefix">录制文件前缀</param>
        /// <param name="attachDateTime">文件名是否加时间</param>
        void SetRecordParameter(string recordingDirectory, int maxFileSize, string filePrefix, bool attachDateTime, bool autoRecord = true);

        /// <summary>
        /// 设置关联的直播推流对象
        /// </summary>
        /// <param name="pusher">直播端推流对象</param>
        void SetPublisher(ILivePusher pusher);

        /// <summary>
        /// 开始录制
        /// </summary>
        void Record();

        /// <summary>
        /// 停止录制
        /// </summary>
        void StopRecord();
    }
}
