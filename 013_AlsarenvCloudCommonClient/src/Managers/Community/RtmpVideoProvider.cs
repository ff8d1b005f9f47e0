/*
 * Plays an RTMP pull stream through a platform live player and forwards each decoded frame to the
 * base VideoProvider via UpdateFame. The constructor resolves the platform manager and starts
 * playback at once. Changing PullUrl later reuses the same player by switching its URL rather than
 * building a new one. Dispose unhooks the frame handler and stops the player before releasing the
 * base connection keeper, and the _disposed flag makes repeated calls return early.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class RtmpVideoProvider : VideoProvider
    {
        private readonly IPlatformManager _platformManager;
        private ILiveVideoPlayer _smartPlayer;

        private string _pullUrl;
        public string PullUrl
        {
            get => _pullUrl;
            set
            {
                _pullUrl = value;
                CreateSmartPlayer(_pullUrl);
                UpdatePropertyChanged();
            }
        }

        public RtmpVideoProvider(string pullUrl)
        {

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _pullUrl = pullUrl;
            // 啟動即播放串流視訊
            CreateSmartPlayer(_pullUrl);
        }

        private void CreateSmartPlayer(string url)
        {
            // A null or empty URL leaves any existing player untouched, so a provider built
            // without a URL creates nothing until PullUrl is given a non-empty value.
            if (string.IsNullOrEmpty(url))
                return;

            if (_smartPlayer != null)
            {
                _smartPlayer.SwitchUrl(url);
                return;
            }
            _smartPlayer = _platformManager.LivePlayManager.ApplyPlayer(url);
            _smartPlayer.VideoFrameReceived += OnVideoFrameReceived;
            _smartPlayer.Play();
        }

        private void OnVideoFrameReceived(object sender, VideoFrameData e)
        {
            UpdateFame(e);
        }

        public override void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            if (_smartPlayer != null)
            {
                _smartPlayer.VideoFrameReceived -= OnVideoFrameReceived;
                _smartPlayer.Stop();
                _smartPlayer = null;
            }

            DisposeFormerConnectionKeeper();

            _disposed = true;
        }

        ~RtmpVideoProvider()
        {
        }
    }
}
