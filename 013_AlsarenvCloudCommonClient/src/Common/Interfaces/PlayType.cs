/*
 * Enumerates playback kinds: Video, Audio, RealTimeAudio and VedioAudio, numbered 0 to 3.
 */
namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    public enum PlayType
    {
        Video,
        Audio,
        RealTimeAudio,
        VedioAudio,
    }
}
