/*
 * A live view model that also raises events for preview frames, capture changes and video status.
 */
using System;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces
{
    interface IVideoCaptureViewModel: ILiveViewModel
    {
        event EventHandler<VideoFrameData> PreviewImageReceived;

        event EventHandler VideoCaptureChanged;

        event EventHandler<LiveStatus> VideoStatusChanged;
    }
}
