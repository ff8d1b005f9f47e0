/*
 * Start and Stop drive a player that reports status changes and received video frames through two
 * events.
 */
using System;

namespace Alsaren.vCloud.Push.Configuration
{
    public interface IVideoPlayer
    {
        event EventHandler<LiveStatusData> StatusChanged;

        event EventHandler<VideoFrameData> VideoFrameReceived;

        void Start(bool forceExecute = false);

        void Stop();
    }
}
