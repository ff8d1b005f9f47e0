/*
 * Preview flavour of the live data source. A pusher only has its preview turned on, and a player's
 * terminal session is closed under the preview-by-device feature source.
 */
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class LivePreviewDataSource : LiveDataSourceBase
    {
        private OpenTerminalLiveResultData _liveResult;

        /// <summary>
        /// Quits under LivePreviewByDevice, the same feature source SendTerminalPlayRequest uses
        /// when the player is a preview.
        /// </summary>
        protected override void CloseTerminalLive(string deviceId)
        {
            var liveManager = AppManager.Instance.GetManager<ILiveUSManager>();
            liveManager.UltrasonicMachineLive.QuitLive(deviceId, FeatureSource.LivePreviewByDevice);
        }

        protected override void StartPusher(PushLive pusher)
        {
            // Only enables preview; IsLive is not set here.
            pusher.EnablePreview = true;
        }

        public LivePreviewDataSource(Action<object, VideoFrameData> previewImageReceived, Action<object, LiveStatusData> videoStatusReceived, Action<object, RefreshStatus> refreshCaseHappened, Action<object, VideoFrameData> cameraImageReceived) 
            : base(previewImageReceived, videoStatusReceived, refreshCaseHappened, cameraImageReceived)
        {
        }
    }
}
