/*
 * Plays a live stream by URL through a player taken from the platform's live play manager. The
 * player is created the first time the live turns on with a URL set. Turning live on hooks the
 * player's status and frame events, applies mute, the play type and any subclass parameters, and
 * then plays. Turning live off unhooks and stops the player but keeps it for reuse until Dispose,
 * and a URL change switches an existing player to the new URL.
 */
using Alsaren.IUS.Common.Log;
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Managers.Community;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class PlayLive: LiveBase
    {
        /// <summary>
        /// Stays null until IsLive first turns on with a URL, and is reused after that across live
        /// toggles.
        /// </summary>
        protected ILiveVideoPlayer Player;
        private PlayType _playType;
        private bool _isMute;

        public void Stop()
        {
            Player?.Stop();
        }

        public void Play()
        {
            Player?.Play();
        }

        public bool IsPreview { get; }

        /// <summary>
        /// The value is stored even when there is no player, and OnIsLiveChanged applies it when
        /// the player starts.
        /// </summary>
        public bool IsMute
        {
            get => _isMute;
            set
            {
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

        /// <summary>
        /// Reports Portrait when there is no player. Setting the orientation without a player has
        /// no effect.
        /// </summary>
        public ScreenStatus CurrentOrientation
        {
            get
            {
                if (Player != null)
                {
                    return Player.Orientation;
                }
                else
                {
                    return ScreenStatus.Portrait;
                }
            }
            set
            {
                if (Player != null)
                {
                    Player.Orientation = value;
                }
            }
        }

        public PlayLive(bool isPreview = false)
        {
            // Starts disabled. IsPreview is fixed here, and LiveDataSourceBase reads it to pick
            // the feature source for its play request.
            IsEnabled = false;
            IsPreview = isPreview;
        }

        protected override void OnLiveUrlChanged()
        {
            base.OnLiveUrlChanged();
            if (string.IsNullOrEmpty(LiveUrl))
            {
                return;
            }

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
                        Player = PlatformManager.LivePlayManager.ApplyPlayer(LiveUrl);
                    }
                    if (Player != null)
                    {
                        if (IsMute)
                        {
                            Player.IsMute = IsMute;
                        }
                        Player.PlayType = _playType;
                        // Subclass parameters run after the play type is set and before Play, so
                        // they apply to this start.
                        SetPlayerParameters();
                        // Handlers are added on each start and removed in OnIsLiveChanging, so
                        // each live cycle subscribes once.
                        Player.StatusChanged += OnStatusChanged;
                        Player.VideoFrameReceived += OnPreviewImageReceived;
                        Player.Play();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Start Player Error:{ex}");
                }
            }
            base.OnIsLiveChanged();
        }

        private void OnStatusChanged(object sender, LiveStatusData e)
        {
            OnVideoStatusChanged(sender, e);
        }

        protected virtual void SetPlayerParameters()
        {
        }

        /// <summary>
        /// When IsLive is true here, detaches the handlers and stops the player so that no frames
        /// are forwarded once the live goes off.
        /// </summary>
        protected override void OnIsLiveChanging()
        {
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
                    Logger.WriteLineError($"Stop Player Error:{ex}");
                }
            }
            base.OnIsLiveChanging();
        }

        protected void SetPlayType(PlayType type)
        {
            _playType = type;
        }

        /// <summary>
        /// Errors are logged rather than thrown. If Player.Dispose throws, base.Dispose is not
        /// reached.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (Player != null)
                {
                    Player.Dispose();
                    Player = null;
                }
                base.Dispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Dispose Player Error:{ex}");
            }
        }
    }
}
