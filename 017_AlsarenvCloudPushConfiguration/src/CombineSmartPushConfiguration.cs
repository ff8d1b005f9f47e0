using System.IO;

namespace Alsaren.vCloud.Push.Configuration
{
    /// <summary>
    /// 推流配置
    /// </summary>
    public class CombineSmartPushConfiguration : ISmartConfiguration
    {
        #region 单例

        private static CombineSmartPushConfiguration _instance;
        /// <summary>
        /// Created on first access. Every later read returns the same object.
        /// </summary>
        public static CombineSmartPushConfiguration Instance => _instance ?? (_instance = new CombineSmartPushConfiguration());

        #endregion

        /// <summary>
        /// 推流或录制模块
        /// </summary>
        public PushSourceModule PushSourceModule { get; set; }

        /// <summary>
        /// 客户端推流唯一编号
        /// </summary>
        public string Pid { get; set; }

        /// <summary>
        /// 流名称
        /// </summary>
        public string PineName { get; set; }

        /// <summary>
        /// 当前模式(如果是三方设备推集合推，那么AudioDeviceIndex，AudioMode均没有意义)
        /// </summary>
        public PushMode Mode { get; set; }

        /// <summary>
        /// 作为模式对应的设备序号
        /// </summary>
        public int AudioDeviceIndex { get; set; }

        /// <summary>
        /// 音频设备名称
        /// </summary>
        public string AudioDeviceName { get; }

        /// <summary>
        /// 音频设备模式
        /// </summary>
        public AudioMode AudioMode { get; set; }

        /// <summary>
        /// 当前推流分辨率，如果是集合推流时，此参数无意义！
        /// </summary>
        public ResolutionMode Resolution { get; set; }

        /// <summary>
        /// 视频数据源类型
        /// </summary>
        public PushDataSourceType PushDataSourceType { get; set; }

        /// <summary>
        /// 视频设备Id
        /// </summary>
        public string CameraId { get; set; }

        /// <summary>
        /// 流推送地址
        /// </summary>
        public string PushUrl { get; set; }

        /// <summary>
        /// 推流服务日志路径
        /// </summary>
        public string PushAppLogPath { get; protected set; }

        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// 音频设备(DirectShow)
        /// </summary>
        public string AudioDevicePath { get; set; }

        /// <summary>
        /// 是否启动预览视频流
        /// </summary>
        public bool EnablePreviewImage { get; set; }

        /// <summary>
        /// 是否展示预览视频流（开发调试使用）
        /// </summary>
        public bool ShowPreviewImage { get; set; }

        /// <summary>
        /// 是否推流 (开发调试使用)， 默认true
        /// </summary>
        public bool ShouldPushData { get; set; }

        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// 视频设备(DirectShow)
        /// </summary>
        public string VideoDevicePath { get; set; }

        /// <summary>
        /// 摄像头分辨率
        /// </summary>
        public ResolutionMode CameraResolution { get; set; }

        /// <summary>
        /// 是否静音
        /// </summary>
        public bool IsMute { get; set; }

        /// <summary>
        /// 当前应用ID
        /// </summary>
        public int AppId { get; set; }

        /// <summary>
        /// 用户签名
        /// </summary>
        public string UserSign { get; set; }

        /// <summary>
        /// 当前终端ID
        /// </summary>
        public string TerminalId { get; set; }

        /// <summary>
        /// 当前房间号
        /// </summary>
        public uint RoomId { get; set; }

        /// <summary>
        /// 推流状态
        /// </summary>
        public LivePushStatus PushStatus { get; private set; }

        /// <summary>
        /// 直播服务器地址
        /// </summary>
        public string LiveServiceUrl { get; set; }

        /// <summary>
        /// 是否一次性推流（用于抓拍推流）,默认情况为false
        /// </summary>
        public bool IsPushOnce { get; set; }

        #region IConfiguration

        /// <summary>
        ///  是否已经进行过初始化操作
        /// </summary>
        protected bool IsInitianlized { get; set; }

        /// <summary>
        /// 初始化操作
        /// </summary>
        /// <param name="logPath"></param>
        /// <returns></returns>
        public void Initianlize(string logPath)
        {
            // Only the first call applies defaults. Later calls ignore their logPath, so
            // PushAppLogPath keeps its first value.
            if (!IsInitianlized)
            {
                // A null or empty logPath leaves PushAppLogPath empty rather than null.
                string pushLogPath = string.Empty;
                if (!string.IsNullOrEmpty(logPath))
                {
                    // For example, "D:\logs" becomes "D:\logs\vCloudPusher".
                    pushLogPath = Path.Combine(logPath, "vCloudPusher");
                }

                // Set here through the protected setter, so outside code can only read it.
                PushAppLogPath = pushLogPath;

                //默认推流模式为集合推流
                this.Mode = PushMode.CombineTerminal;

                //默认集合推流模式下 推流分辨率为高分辨率
                this.Resolution = ResolutionMode.High;

                // The camera capture stays at Medium even though the push resolution defaults to
                // High.
                this.CameraResolution = ResolutionMode.Medium;

                //默认情况下会开启预览视频流
                EnablePreviewImage = true;

                // Only mode, resolutions, preview and log path get defaults here. Every other
                // setting keeps its type default until a caller sets it.
                IsInitianlized = true;
            }
        }

        /// <summary>
        /// 设置推流状态
        /// </summary>
        /// <param name="livePushStatus"></param>
        public void SetPushStatus(LivePushStatus livePushStatus)
        {
            // The only way to change PushStatus, because its setter is private.
            PushStatus = livePushStatus;
        }
        #endregion
    }
}
