/*
 * Wraps an ILiveVideoPlayer obtained from LivePlayManager. The player starts when IsLive becomes
 * true with a non-empty URL, and is stopped and unsubscribed before live ends. Mute, play type and
 * publisher are stored on the instance and applied at each start. Subclasses add settings through
 * SetPlayerParameters. The same player is reused across live cycles until Dispose releases it.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    using System;
    using Alsaren.IUS.Common.Log;
    using vCloud.Common.Client.Shared.Common.Interfaces;
    using Interfaces;
    using Push.Configuration;

    public class PlayLive : LiveBase 
    {
        public PlayLive()
        {
            // Channels start disabled; owners such as StudentLive enable them from course state.
            IsEnabled = false;
        }

        /// <summary>
        /// Null until the first live start and again after Dispose.
        /// </summary>
        protected ILiveVideoPlayer Player;

        private bool _isMute;
        public bool IsMute
        {
            get { return _isMute; }
            set
            {
                // The value is kept even with no player. At the next start it is applied only when
                // true.
                if (_isMute != value)
                {
                    _isMute = value;
                    if (Player != null)
                    {
                        Player.IsMute = _isMute;
                    }
                }
            }
        }

        public ScreenStatus CurrentOrientation
        {
            // Reports Portrait when there is no player, and the setter is ignored in that case.
            get { return Player == null ? ScreenStatus.Portrait : Player.Orientation; }
            set { if (Player != null) Player.Orientation = value; }
        }

        protected override void OnLiveUrlChanged()
        {
            base.OnLiveUrlChanged();
            // An empty URL is ignored. Otherwise an existing player switches source without a
            // restart.
            if (string.IsNullOrEmpty(LiveUrl))
                return;
            Player?.SwitchUrl(LiveUrl);
        }

        protected override void OnIsLiveChanged()
        {
            if (IsLive && !string.IsNullOrEmpty(LiveUrl))
            {
                try
                {
                    if (Player == null)
                    {
                        // A player is requested only once; stopping does not clear it, so later
                        // starts reuse it.
                        Player = PlatformManager.LivePlayManager.ApplyPlayer(LiveUrl);
                    }
                    if (Player != null)
                    {
                        if (IsMute)
                        {
                            Player.IsMute = IsMute;
                        }
                        if (_pusher != null)
                        {
                            Player.SetPublisher(_pusher);
                        }
                        // Play type, publisher and subclass settings are applied before Play.
                        // Handlers are added on each start and removed in OnIsLiveChanging, so
                        // repeated cycles do not stack them.
                        Player.PlayType = _playType;
                        SetPlayerParameters();
                        Player.StatusChanged += OnStatusChanged;
                        Player.VideoFrameReceived += OnPreviewImageReceived;
                        Player.Play();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Start Player Error:{0}", ex));
                }
            }
            base.OnIsLiveChanged();
        }

        protected ILivePusher _pusher = null;
        private PlayType _playType = PlayType.Video;

        private void OnStatusChanged(object sender, LiveStatusData e)
        {
            OnVideoStatusChanged(sender, e);
        }

        protected virtual void SetPlayerParameters()
        {
        }

        protected override void OnIsLiveChanging()
        {
            // Stops the player only when leaving the live state, before the base updates that
            // state.
            if (IsLive)
            {
                try
                {
                    if (Player != null)
                    {
                        Player.VideoFrameReceived -= OnPreviewImageReceived;
                        Player.StatusChanged -= OnStatusChanged;
                        Player?.Stop();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Stop Player Error:{0}", ex));
                }
            }
            base.OnIsLiveChanging();
        }

        protected void SetPlayType(PlayType type)
        {
            // Only stored; the player receives it at the next live start.
            _playType = type;
        }

        public void SetPusher(ILivePusher livePusher)
        {
            _pusher = livePusher;
        }

        public override void Dispose()
        {
            try
            {
                if (Player != null)
                {
                    Player.Dispose();
                    // Clearing the reference makes the next live start request a new player.
                    Player = null;
                }
                base.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Dispose Player Error:{0}", ex));
            }
        }
    }
}
