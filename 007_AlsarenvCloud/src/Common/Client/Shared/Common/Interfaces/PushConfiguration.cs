/*
 * Describes how a media push is started and turns it into a command-line argument string. Each
 * concrete configuration fixes the mode through the base constructor, and ToArguments formats its
 * properties as /p:key=value pairs. Pid and PineName can be set after construction and are read
 * only when ToArguments runs, so they must be assigned first to appear in the output.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public abstract class PushConfiguration
    {
        public PushMode Mode { get; }

        public string AudioDevicePath { get; }

        public string Pid { get; set; }

        public string PineName { get; set; }

        /// <summary>
        /// Leaves AudioDevicePath null; both subclasses use the other constructor, whose default
        /// passes an empty string instead.
        /// </summary>
        protected PushConfiguration(PushMode mode)
        {
            Mode = mode;
        }

        protected PushConfiguration(PushMode mode, string audioDevicePath)
        {
            Mode = mode;
            AudioDevicePath = audioDevicePath;
        }

        public abstract string ToArguments();

        protected string GetModeString()
        {
            // Any mode other than Screen is written as Camera.
            return Mode == PushMode.Screen ? "Screen" : "Camera";
        }

    }

    public class ScreenPushConfiguration : PushConfiguration
    {
        public ScreenPushConfiguration(string audioDevicePath = "")
            : base(PushMode.Screen, audioDevicePath)
        {
        }

        public override string ToArguments()
        {
            // The leading space lets this be appended to other arguments; values other than the
            // audio device path are inserted unquoted, and a null Pid or PineName becomes an empty value.
            return $" /p:m={GetModeString()} /p:adp=\"{AudioDevicePath}\" /p:pid={Pid} /p:pinename={PineName}";
        }
    }

    public class CameraPushConfiguration : PushConfiguration
    {
        public string VideoDevicePath { get; }

        /// <summary>
        /// Written as the vr value in ToArguments through ToString below.
        /// </summary>
        public DeviceResolution DeviceResolution { get; }

        public CameraPushConfiguration(string videoDevicePath, DeviceResolution deviceResolution,
            string audioDevicePath = "") : base(PushMode.Camera, audioDevicePath)
        {
            VideoDevicePath = videoDevicePath;
            DeviceResolution = deviceResolution;
        }

        public override string ToArguments()
        {
            // Only the video and audio device paths are quoted; vr takes DeviceResolution.ToString().
            return $" /p:m={GetModeString()} /p:vr={DeviceResolution} /p:adp=\"{AudioDevicePath}\"" +
                   $" /p:pid={Pid} /p:pinename={PineName} /p:vdp=\"{VideoDevicePath}\"";
        }
    }

    public class DeviceResolution
    {
        public int AverageFrameRate { get; }

        public int FrameHeight { get; }

        public int FrameWidth { get; }

        public DeviceResolution(int averageFrameRate, int frameHeight, int frameWidth)
        {
            AverageFrameRate = averageFrameRate;
            FrameHeight = frameHeight;
            FrameWidth = frameWidth;
        }

        public override string ToString()
        {
            // The order is rate, height, width, so 30 fps at 1280x720 gives 30;720;1280.
            return $"{AverageFrameRate};{FrameHeight};{FrameWidth}";
        }
    }
}
