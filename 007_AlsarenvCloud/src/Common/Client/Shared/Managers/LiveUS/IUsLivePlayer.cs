/*
 * Describes one live session as seen by its consumer. It has separate frame and status events for
 * the terminal's video and for the camera video, and exposes the terminal and feature source the
 * session was opened for. IsLive has a setter, so callers can change it as well as read it.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    public interface IUsLivePlayer
    {
        event EventHandler<VideoFrameData> TerminalFrameDataReceived;
        event EventHandler<VideoFrameData> CameraFrameDataReceived;
        event EventHandler<LiveStatusData> TerminalVideoStatusChanged;
        event EventHandler<LiveStatusData> CameraVideoStatusChanged;
        bool IsLive { get; set; }
        TerminalInfo Terminal { get; }
        Protocol.Infrastructures.FeatureSource FeatureSource { get; }
    }
}
