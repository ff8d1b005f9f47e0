/*
 * Disposable live-stream model that raises events for preview frames and status changes; callers
 * can read or set the live flag and the stream URL.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public interface ILiveModel : IDisposable
    {
        event EventHandler<VideoFrameData> PreviewImageReceived;
        event EventHandler<LiveStatusData> VideoStatusChanged;
        bool IsLive { get; set; }
        string LiveUrl { get; set; }
    }
}
