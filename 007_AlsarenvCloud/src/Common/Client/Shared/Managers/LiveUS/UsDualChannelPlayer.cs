/*
 * Plays a terminal's screen stream and camera stream as two separate video players. The
 * constructor requests each player from LivePlayManager only when its enabled flag on Terminal is
 * set, and never requests the camera for Service or Training sources. OnIsLiveChanged subscribes
 * to and starts the players that exist, and OnIsLiveChanging stops them again.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Shared.Managers;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    public class UsDualChannelPlayer : UsLivePlayer
    {
        private readonly ILiveVideoPlayer _teminalPlayer;
        private readonly ILiveVideoPlayer _cameraPlayer;

        public UsDualChannelPlayer(TerminalInfo terminalInfo,string terminalUrl, string cameraUrl,FeatureSource featureSource) : base(terminalInfo, featureSource)
        {
            var platformMgr = AppManager.Instance.GetManager<IPlatformManager>();
            // The flag was copied into TerminalInfo by the machine-live classes from the server
            // reply before this constructor runs.
            if (Terminal.TerminalLiveEnabled)
            {
                _teminalPlayer = platformMgr.LivePlayManager.ApplyPlayer(terminalUrl);
            }

            // For Service and Training, _cameraPlayer stays null even when the camera is enabled,
            // so the null checks below skip it.
            if (Terminal.CameraLiveEnabled && featureSource != FeatureSource.Service && featureSource != FeatureSource.Training)
            {
                _cameraPlayer = platformMgr.LivePlayManager.ApplyPlayer(cameraUrl);
            }

        }

        protected override void OnIsLiveChanged()
        {
            if (IsLive)
            {
                // Both the flag and the player are checked, because a channel skipped in the
                // constructor leaves its player null.
                if (Terminal.TerminalLiveEnabled && _teminalPlayer != null)
                {
                    _teminalPlayer.StatusChanged += OnTerminalVideoStatusChanged;
                    _teminalPlayer.VideoFrameReceived += OnTerminalFrameDataReceived;
                    _teminalPlayer.Play();
                }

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
            // Acts only while IsLive reads true, undoing exactly the handlers and playback that
            // OnIsLiveChanged set up for each existing player.
            if (IsLive)
            {
                if (Terminal.TerminalLiveEnabled && _teminalPlayer != null)
                {
                    _teminalPlayer.StatusChanged -= OnTerminalVideoStatusChanged;
                    _teminalPlayer.VideoFrameReceived -= OnTerminalFrameDataReceived;
                    _teminalPlayer.Stop();
                }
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
