/*
 * Holds push settings and turns them into a single command-line argument string, alongside two
 * helpers: a video device record with its capture capabilities, and a parser for a
 * semicolon-separated resolution report. ToArguments puts the quoted URL first and writes the rest
 * as /p:key=value switches, embedding the current process id. DeviceResolutions reads and writes
 * the same four-field format terminal-width;terminal-height;camera-width;camera-height, so its
 * ToString output parses back through its string constructor.
 */
using System.Diagnostics;
using NT;

namespace Alsaren.vCloud.Push.Configuration
{
    public class CombineSmartPushConfiguration : ISmartConfiguration
    {
        /// <summary>
        /// 推流设备
        /// </summary>
        public PushSourceModule PushSourceModule { get; set; }
        /// <summary>
        /// 活动设备ID
        /// </summary>
        public string Pid { get; set; }

        public string PineName { get; set; }
        /// <summary>
        /// 推流模式（音频、视频、音视频、推流文件）
        /// </summary>
        public PushMode Mode { get; set; }

        /// <summary>
        /// 音频设备Id
        /// </summary>
        public int AudioDeviceId { get; set; }

        public string AudioDeviceName { get; }
        /// <summary>
        /// 音频模式（K69专有）
        /// </summary>
        public AudioMode AudioMode { get; set; }
        /// <summary>
        /// 推流分辨率
        /// </summary>
        public ResolutionMode Resolution { get; set; }
        /// <summary>
        /// 视频数据源类型
        /// </summary>
        public PushDataSourceType PushDataSourceType { get; set; }

        /// <summary>
        /// 采集摄像头Id
        /// </summary>
        public string CameraId { get; set; }
        /// <summary>
        /// 推流服务器地址
        /// </summary>
        public string PushUrl { get; set; }
        /// <summary>
        /// 推流器日志路径
        /// </summary>
        public string PushAppLogPath { get; }
        /// <summary>
        /// 音频设备Id
        /// </summary>
        public string AudioDevicePath { get; set; }
        /// <summary>
        /// 启用推流器的预览图像显示
        /// </summary>
        public bool EnablePreviewImage { get; set; }
        /// <summary>
        /// 显示预览图像
        /// </summary>
        public bool ShowPreviewImage { get; set; }
        /// <summary>
        /// 是否向推流器输入推流数据
        /// </summary>
        public bool ShouldPushData { get; set; }
        /// <summary>
        /// 视频设备Id
        /// </summary>
        public string VideoDevicePath { get; set; }
        /// <summary>
        /// 摄像头分辨率
        /// </summary>
        public ResolutionMode CameraResolution { get; set; }

        public bool IsMute { get; set; }

        /// <summary>
        /// The log path is fixed at construction; with the default empty string the arguments
        /// contain plp="".
        /// </summary>
        public CombineSmartPushConfiguration(string pushAppLogPath = "")
        {
            PushAppLogPath = pushAppLogPath;
        }
        public string ToArguments()
        {
            // The first argument is the quoted PushUrl with no switch name. Only the URL, log
            // path, device paths and camera id are wrapped in quotes; enums and bools use their
            // default ToString, e.g. Mode as its member name and EnablePreviewImage as True or
            // False. The pid switch takes the id of the current process, not the Pid property.
            return string.Format("\"{0}\" /p:plp=\"{1}\" /p:m={2} /p:vdp=\"{3}\" /p:cid=\"{4}\" /p:adp=\"{5}\" /p:irm={6} /p:pid={7} /p:epi={8} /p:spi={9} /p:spd={10} /p:pdst={11} /p:crm={12} /p:pinename={13} /p:amute={14}"
                , PushUrl, PushAppLogPath, Mode.ToString(), VideoDevicePath, CameraId, AudioDevicePath, Resolution, Process.GetCurrentProcess().Id, EnablePreviewImage, ShowPreviewImage, ShouldPushData, PushDataSourceType, CameraResolution, PineName, IsMute);
        }
    }

    /// <summary>
    /// Pairs a device id with its capture capabilities; ToString returns the name, so string
    /// conversion shows the name rather than the type.
    /// </summary>
    class VideoDeviceInfo
    {
        private readonly string _name;

        public string Id { get; }
        /// <summary>
        /// Exposed read-only over the list passed to the constructor, which is stored as is rather
        /// than copied, so the caller's list is shared.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<NT_PB_VideoCaptureCapability> Capabilities { get; }

        public VideoDeviceInfo(string id, string name, System.Collections.Generic.List<NT_PB_VideoCaptureCapability> capabilities)
        {
            Id = id;
            _name = name;
            Capabilities = capabilities;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public class DeviceResolutions
    {

        /// <summary>
        /// Parses recData at once and throws if it does not split into exactly four fields (see
        /// ParseData).
        /// </summary>
        public DeviceResolutions(string recData)
        {
            ParseData(recData);
        }


        /// <summary>
        /// Leaves all four sizes at zero, for callers that fill the properties directly.
        /// </summary>
        public DeviceResolutions()
        {
        }

        private void ParseData(string recData)
        {
            // Expects exactly four fields, e.g. "1920;1080;1280;720" gives a terminal of 1920x1080
            // and a camera of 1280x720.
            var resolution = recData.Split(';');

            if (resolution.Length == 4)
            {
                // A field that is not an integer is skipped and its property keeps its current
                // value, zero after construction, e.g. "1920;x;1280;720" leaves TerminalHeight at
                // 0.
                if (int.TryParse(resolution[0], out var terminalWidth))
                {
                    TerminalWidth = terminalWidth;
                }
                if (int.TryParse(resolution[1], out var terminalHeight))
                {
                    TerminalHeight = terminalHeight;
                }
                if (int.TryParse(resolution[2], out var cameraWidth))
                {
                    CameraWidth = cameraWidth;
                }
                if (int.TryParse(resolution[3], out var cameraHeight))
                {
                    CameraHeight = cameraHeight;
                }
            }
            else
            {
                // Any field count other than four is rejected with a plain Exception; a trailing
                // separator counts, since it adds an empty fifth field.
                throw new System.Exception("get feedback wrong data when get resolutions");
            }
        }

        public int TerminalWidth { get; set; }

        public int TerminalHeight { get; set; }

        public int CameraWidth { get; set; }

        public int CameraHeight { get; set; }

        /// <summary>
        /// Writes the fields in the order ParseData reads them, so new
        /// DeviceResolutions(r.ToString()) reproduces r.
        /// </summary>
        public override string ToString()
        {
            return $"{TerminalWidth};{TerminalHeight};{CameraWidth};{CameraHeight}";
        }
    }
}
