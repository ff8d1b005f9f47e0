using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract for live video. It covers VBox device discovery, the local RTMP server, RTMP
    /// pushing and local capture mode. The object is disposable.
    /// </summary>
    public interface IRealTimeVideoManager : IClientManager, IDisposable
    {
        /// <summary>
        /// 获取已枚举完成的VBox设备
        /// </summary>
        RealTimeStatusWatcher RealTimeStatusWatcher { get; }

        /// <summary>
        /// 收到视频帧时触发的事件
        /// </summary>
        event EventHandler<VideoFrameData> VideoFrameReceived;

        /// <summary>
        /// Raised with true when local capture mode turns on and false when it turns off. It is fed
        /// by OnLocalMiningModeState.
        /// </summary>
        event EventHandler<bool> LocalMiningModeStateReceived;

        /// <summary>
        /// 本地采集模式下远端断开时触发的事件
        /// </summary>
        event Action OnLocalMiningClose;

        /// <summary>
        /// 在Patient页加载前做的一些加载工作
        /// </summary>
        void LoadDataBeforeShowMainPage();

        /// <summary>
        /// 设置拔掉U盘是否自动重连
        /// </summary>
        /// <param name="isRetry"></param>
        void SetAutoRetry(bool isRetry);

        /// <summary>
        /// 启动RTMP服务
        /// </summary>
        /// <returns></returns>
        Task<bool> StartRtmpServer();

        /// <summary>
        /// 关闭RTMP服务
        /// </summary>
        /// <returns></returns>
        Task<bool> CloseRtmpServer();

        /// <summary>
        /// 收到本地实时模式状态
        /// </summary>
        /// <param name="e">true:开启 false:关闭</param>
        void OnLocalMiningModeState(bool e);

        /// <summary>
        /// 本地实时关闭通知
        /// </summary>
        void OnLocalMiningCloseNotice();

        /// <summary>
        /// 判断rtmp是否安装
        /// </summary>
        bool IsExistRtmpApp();

        /// <summary>
        /// 搜索VBOX设备
        /// </summary>
        Task<bool> BeginSearchVBoxDevices();

        /// <summary>
        /// 启动RTMP推流
        /// </summary>
        /// <returns></returns>
        Task<bool> StartRtmpPush();

        /// <summary>
        /// 停止RTMP推流
        /// </summary>
        /// <returns></returns>
        Task<bool> StopRtmpPush(); 
    }
}
