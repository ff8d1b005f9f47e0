/*
 * Status codes a video player reports, with explicit integer values. ExternalError is the only
 * negative value, and related codes share a hundreds group, such as buffering start and end at 500
 * and 501.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public enum PlayerStatus
    {
        ExternalError = -1,

        Error = 100,
        Prepared = 200,
        Complete = 300,
        VideoSizeChanged = 400,
        VideoRenderingStart = 402,
        AudioRenderingStart = 403,
        BufferingStart = 500,
        BufferingEnd = 501,
        SeekCompleted = 600,
        PlaybackStateChanged = 700,
        VideoParseError = 800,
        AudioDeviceOpenFailed = 900
    }
}
