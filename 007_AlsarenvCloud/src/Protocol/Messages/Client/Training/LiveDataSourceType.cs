/*
 * Live data sources for training, valued from zero in declaration order.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    public enum LiveDataSourceType
    {
        VideoInputDevice,

        TerminalLive,
        // Values the newer client code names.
        Adapter,
        Camera,
        CameraDevice,
        Capture,
        Device,
        /// <summary>
        /// Terminal (6) is a separate value from TerminalLive (1).
        /// </summary>
        Terminal,
        TerminalRecordingDevice,
    }
}
