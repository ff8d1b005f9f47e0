using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// 视频预览器接口
    /// </summary>
    public interface IVideoPreviewer
    {
        /// <summary>
        /// 是否打开视频
        /// </summary>
        bool IsActive { get; set; }
        /// <summary>
        /// 图片接收事件
        /// </summary>
        event EventHandler<VideoFrameData> PreviewImageReceived;
        /// <summary>
        /// 附图接收事件
        /// </summary>
        event EventHandler<VideoFrameData> AuxiliaryImageReceived;
        /// <summary>
        /// 视频状态发生改变
        /// </summary>
        event EventHandler<LiveStatus> VideoStatusChanged;
        /// <summary>
        /// 数据源信息发送变化
        /// </summary>
        event EventHandler<IList<LiveDataSourceInfo>> DataSourceChanged;
        /// <summary>
        /// 当前数据源信息
        /// </summary>
        event EventHandler<LiveDataSourceInfo> CurrentDataSourceInfoChanged;
        /// <summary>
        /// 切换终端
        /// </summary>
        void ChangeDevice();
        /// <summary>
        /// 按数据源信息切换终端
        /// </summary>
        /// <param name="dataSourceInfo"></param>
        void ChangeDevice(LiveDataSourceInfo dataSourceInfo);
    }
}
