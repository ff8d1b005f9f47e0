/*
 * A disposable live video source with a settable URL and live flag, raising events for preview
 * frames and status changes.
 */
using System;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    public interface ILiveModel : IDisposable
    {
        bool IsLive { get; set; }

        string LiveUrl { get; set; }

        event EventHandler<VideoFrameData> PreviewImageReceived;

        event EventHandler<LiveStatusData> VideoStatusChanged;
    }
}
