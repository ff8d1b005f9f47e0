using System;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces
{
    /// <summary>
    /// 视频采集视图模型接口
    /// </summary>
    public interface IVideoCaptureViewModel: ILiveViewModel
    {
        /// <summary>
        /// 预览图接收事件
        /// </summary>
        event EventHandler<VideoFrameData> PreviewImageReceived;

        /// <summary>
        /// 附图接收事件
        /// </summary>
        event EventHandler<VideoFrameData> AuxiliaryImageReceived;

        /// <summary>
        /// 视频采集方式改变
        /// </summary>
        event EventHandler VideoCaptureChanged;

        /// <summary>
        /// 视频状态发生改变
        /// </summary>
        event EventHandler<LiveStatus> VideoStatusChanged;
    }
}
