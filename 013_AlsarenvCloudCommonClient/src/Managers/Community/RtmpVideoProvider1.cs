/*
 * Wraps a platform live player that pulls a stream from PullUrl and passes each received video
 * frame to UpdateFame on the VideoProvider base. Its state is a lazily created player: the
 * constructor and the PullUrl setter both route through CreateSmartPlayer, which builds the player
 * on first use. Dispose detaches the handler, stops and clears the player, then calls
 * DisposeFormerConnectionKeeper, setting _disposed so a second call returns early.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class RtmpVideoProvider1 : VideoProvider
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

        public RtmpVideoProvider1(string pullUrl)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _pullUrl = pullUrl;
            CreateSmartPlayer(_pullUrl);
        }

        private void CreateSmartPlayer(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;

            // Only the first non-empty URL creates and starts a player; later URLs reuse it
            // through SwitchUrl, so the frame handler is subscribed just once.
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

        ~RtmpVideoProvider1()
        {
        }
    }
}
