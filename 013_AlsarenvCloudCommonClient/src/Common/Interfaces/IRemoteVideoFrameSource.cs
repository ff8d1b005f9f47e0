using System;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// A live play manager that also hands out the frames of remote RTC members, one event for all of them (the
    /// older ILivePlayManager had this event; 013's does not). 007S's RemoteVideo / TerminalVideo
    /// tiles read frames from it when the platform's ILivePlayManager implements it, and show nothing otherwise.
    /// </summary>
    public interface IRemoteVideoFrameSource
    {
        event EventHandler<RemoteVideoFrameData> RemoteVideoFrameArrived;

        /// <summary>The own camera's frames (007S's LocalVideo tile).</summary>
        event EventHandler<VideoFrameData> LocalVideoFrameArrived;
    }
}
