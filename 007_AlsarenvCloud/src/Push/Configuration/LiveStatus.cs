namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// DownloadSpeed and TerminalRefreshRetry report events rather than connection states, yet
    /// share this sequence.
    /// </summary>
    public enum LiveStatus
    {
        /// <summary>
        /// 正在连接
        /// </summary>
        Connecting,

        /// <summary>
        /// 连接失败
        /// </summary>
        ConnectionFail,
        
        /// <summary>
        /// 连接成功
        /// </summary>
        Connected ,

        /// <summary>
        /// 连接中断
        /// </summary>
        Disconnected ,

        /// <summary>
        /// 没有收到媒体数据
        /// </summary>
        NoMediaDataReceived ,

        /// <summary>
        /// 加载数据
        /// </summary>
        StartBuffering,

        /// <summary>
        /// 加载过程中
        /// </summary>
        Buffering,

        /// <summary>
        /// 停止加载
        /// </summary>
        StopBuffering ,

        /// <summary>
        /// 网络状态
        /// </summary>
        DownloadSpeed,

        /// <summary>
        /// 开始
        /// </summary>
        Started ,

        /// <summary>
        /// 结束
        /// </summary>
        Stop ,

        /// <summary>
        /// 终端刷新重试
        /// </summary>
        TerminalRefreshRetry,
        // Members the client logic (013) uses.
        Closed,
        DisConnect,
        End,
        HeartBeat,
        Inited,
        Living,
        None,
        ParameterChanged,
        PauseConnecting,
        Playing,
        PreviewInit,
        PreviewReciveFrameError,
        PreviewStarted,
        Reconnected,
        RequestTimeout,
        Retry,
        Retrying,
        Send,
        Start,
        StartPublish,
        StartPublishError,
        Waiting,
    }
}
