/*
 * Publishes local camera and microphone capture to an RTMP push URL and shows the local preview by
 * forwarding each preview image to UpdateFame. The constructor does all setup in one pass: it
 * stores PushUrl, asks the platform's live play manager for a pusher in playback audio mode,
 * subscribes to previews, enables preview and starts pushing. SwitchCamera and Mute pass through
 * to that pusher. Dispose detaches the preview handler and disposes the pusher before releasing
 * the base connection keeper.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class RtmpVideoPusher : VideoProvider
    {
        private readonly IPlatformManager _platformManager;
        private ILivePusher _smartPublisher;

        private string _pushUrl;
        public string PushUrl
        {
            get => _pushUrl;
            set
            {
                _pushUrl = value;
                UpdatePropertyChanged();
            }
        }

        public RtmpVideoPusher(string videoDeviceSettingValue, int micDeviceIndex, string pushUrl)
        {
            // Setting PushUrl only records the value and raises a change notification; it does not
            // restart or retarget the pusher that is already running.
            PushUrl = pushUrl;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _smartPublisher = _platformManager.LivePlayManager.CreatePusher(pushUrl, videoDeviceSettingValue, micDeviceIndex, AudioMode.Playback, LiveTalkingMode.RTMP);
            _smartPublisher.PreviewImageReceived += OnPreviewImageReceived;
            _smartPublisher.EnablePreview = true;
            _smartPublisher.Start();
        }

        ~RtmpVideoPusher()
        {
        }

        public override void SwitchCamera()
        {
            _smartPublisher?.SwitchCamera();
        }

        // 麥克風靜音呼叫
        public override void Mute(string userId, bool isMute)
        {
            _smartPublisher.IsMute = isMute;
        }

        private void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            UpdateFame(e);
        }

        public override void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            if (_smartPublisher != null)
            {
                _smartPublisher.PreviewImageReceived -= OnPreviewImageReceived;
                _smartPublisher.Dispose();
            }

            DisposeFormerConnectionKeeper();

            _disposed = true;
        }
    }
}
