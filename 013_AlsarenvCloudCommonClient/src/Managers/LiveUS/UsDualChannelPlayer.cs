/*
 * Plays a terminal's terminal and camera channels from two separate URLs, each through its own
 * player from the platform's live play manager. The base IsLive setter drives it. Going live wires
 * each existing player's status and frame events to the base handlers and starts playback, and
 * leaving live unhooks and stops them. Frames then reach listeners through the base events, keyed
 * by terminal id.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Community;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    /// <summary>
    /// us terminal live and us camera live
    /// </summary>
    public class UsDualChannelPlayer : UsLivePlayer
    {
        private readonly ILiveVideoPlayer _teminalPlayer;
        private readonly ILiveVideoPlayer _cameraPlayer;

        /// <summary>
        /// A player is requested only for an enabled channel; a disabled channel leaves its field
        /// null, which both live hooks check before use.
        /// </summary>
        public UsDualChannelPlayer(TerminalInfo terminalInfo, string terminalUrl, string cameraUrl, FeatureSource featureSource) : base(terminalInfo, featureSource)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (Terminal.TerminalLiveEnabled)
            {
                _teminalPlayer = platformManager.LivePlayManager.ApplyPlayer(terminalUrl);
            }
            // The carotid comparison and analysis features get no camera player, even when the
            // terminal's camera channel is enabled.
            if (Terminal.CameraLiveEnabled
                && featureSource != FeatureSource.CarotidComparison
                && featureSource != FeatureSource.CarotidAnalysis)
            {
                _cameraPlayer = platformManager.LivePlayManager.ApplyPlayer(cameraUrl);
            }

            // The status watcher starts at construction, not when playback starts, while StopWatch
            // runs on leaving live.
            StartWatch();
        }

        protected override void OnIsLiveChanged()
        {
            if (IsLive)
            {
                //terminal
                if (Terminal.TerminalLiveEnabled && _teminalPlayer != null)
                {
                    _teminalPlayer.StatusChanged += OnTerminalVideoStatusChanged;
                    _teminalPlayer.VideoFrameReceived += OnTerminalFrameDataReceived;
                    _teminalPlayer.Play();
                }

                //camera
                if (Terminal.CameraLiveEnabled && _cameraPlayer != null)
                {
                    _cameraPlayer.StatusChanged += OnCameraVideoStatusChanged;
                    _cameraPlayer.VideoFrameReceived += OnCameraFrameDataReceived;
                    _cameraPlayer.Play();
                }
            }
        }

        protected override void OnIsLiveChanging()
        {
            // This runs before _isLive changes, so IsLive being true here means the player is
            // leaving live.
            if (IsLive)
            {
                StopWatch();
                //terminal
                if (Terminal.TerminalLiveEnabled && _teminalPlayer != null)
                {
                    _teminalPlayer.StatusChanged -= OnTerminalVideoStatusChanged;
                    _teminalPlayer.VideoFrameReceived -= OnTerminalFrameDataReceived;
                    _teminalPlayer.Stop();
                }
                //camera
                if (Terminal.CameraLiveEnabled && _cameraPlayer != null)
                {
                    _cameraPlayer.StatusChanged -= OnCameraVideoStatusChanged;
                    _cameraPlayer.VideoFrameReceived -= OnCameraFrameDataReceived;
                    _cameraPlayer.Stop();
                }
            }
        }
    }
}
