/*
 * Android surface view that plays a live stream through the live player and keeps the live video
 * view model's status in step. The player is built only when the surface is first created, wired
 * to the listener classes and prepared asynchronously; PreparedListener then starts playback.
 * SwitchUrl and RetryPlayer both reset the player onto a URL under one lock, and the switching
 * flag blocks retries until a prepare succeeds. SetVideoScaling fits the view inside its container
 * while keeping the video's aspect ratio, and CloseVideo releases the player.
 */
using System;
using Android.Content;
using Android.Views;
using Com.Zenvalor.Neliveplayer.Sdk;
using vCloud.Android.Renderers.LiveVideo.Listener;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace vCloud.Android.Renderers.LiveVideo
{
    internal class VideoPlayerView : SurfaceView, ISurfaceHolderCallback
    {
        private NELivePlayer _livePlayer;
        private string _videoPath;
        /// <summary>
        /// Retries since the last successful prepare; SetSwitchingState resets it to zero.
        /// </summary>
        private int _retryCount;
        /// <summary>
        /// Nulled by CloseVideo; the listeners keep the references they were given when the player
        /// was created.
        /// </summary>
        private ILiveVideoViewModel _liveViewModel;
        /// <summary>
        /// Set by SwitchUrl and cleared by SetSwitchingState after a prepare, or by a failed
        /// switch; while it is set, RetryPlayer does nothing.
        /// </summary>
        private bool _isSwitching;
        /// <summary>
        /// Serializes SwitchUrl and RetryPlayer, so a reset and re-prepare from one cannot
        /// interleave with the other.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Runtime wrapping constructor; it skips Initialize, so no path is stored and no surface
        /// callback is registered.
        /// </summary>
        protected VideoPlayerView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public VideoPlayerView(Context context, string videoPath, ILiveVideoViewModel liveViewModel) : base(context)
        {
            _retryCount = 0;
            _liveViewModel = liveViewModel;
            Initialize(videoPath);
        }

        /// <summary>
        /// SizeChangedListener writes the video size and sample aspect values; SetVideoScaling
        /// reads only the width and height.
        /// </summary>
        public int VideoWidth { get; set; }

        public int VideoHeight { get; set; }

        public int PixelSarNum { get; set; }

        public int PixelSarDen { get; set; }

        /// <summary>
        /// Last container size passed to SetVideoScaling when that call was not rejected;
        /// SizeChangedListener reuses it when the video size changes.
        /// </summary>
        public int ContainerWidth { get; private set; }

        public int ContainerHeight { get; private set; }

        /// <summary>
        /// Only records the path and registers for surface callbacks; the player is built later in
        /// SurfaceCreated, because it needs a holder to display on.
        /// </summary>
        private void Initialize(string videoPath)
        {
            _videoPath = videoPath;
            VideoWidth = 0;
            VideoHeight = 0;
            PixelSarNum = 0;
            PixelSarDen = 0;
            Holder.AddCallback(this);
        }

        /// <summary>
        /// All listeners are attached before SetDataSource and PrepareAsync, so the prepared, size
        /// and error callbacks are in place when preparation completes.
        /// </summary>
        private void InitializeVideo(ISurfaceHolder holder)
        {
            Logger.WriteLineError("InitializeVideo");
            try
            {
                _livePlayer = NELivePlayer.Create(Context);
                _livePlayer.SetDisplay(holder);
                _livePlayer.SetBufferStrategy(0);
                _livePlayer.SetHardwareDecoder(false);
                _livePlayer.SetOnPreparedListener(new PreparedListener(_liveViewModel,this));
                _livePlayer.SetOnVideoSizeChangedListener(new SizeChangedListener(this));
                _livePlayer.SetOnCompletionListener(new CompletionListener());
                _livePlayer.SetOnErrorListener(new ErrorListener(_liveViewModel, this));
                _livePlayer.SetOnBufferingUpdateListener(new BufferUpdateListener());
                _livePlayer.SetOnInfoListener(new InfoListener());
                _livePlayer.SetOnSeekCompleteListener(new SeekCompleteListener());
                _livePlayer.SetDataSource(_videoPath);
                _livePlayer.PrepareAsync();
            }
            catch (Exception ex)
            {
                // Any exception while creating or configuring the player ends loading with Fail.
                Logger.WriteLineError($"Initialize media player exception: {ex}");
                _liveViewModel.VideoStatus = ActivatorStatus.Fail;
            }
        }

        public void CloseVideo()
        {
            Logger.WriteLineInfo("Close video");
            // With the path empty, any later RetryPlayer call returns early.
            _videoPath = string.Empty;
            // When no player exists, the view model reference is kept.
            if (_livePlayer != null)
            {
                // set view model to null,then the play status will not modify
                _liveViewModel = null;
                // release livePlayer
          
                _livePlayer?.Release();
                // With the field null, a later SurfaceCreated builds a fresh player instead of
                // reattaching this one.
                _livePlayer = null;
            }

        }

        public void SetVideoScaling(int width, int height)
        {
            // Returns only when both sides are nonpositive; a call with one positive side still
            // stores the container size.
            if (width <= 0 && height <= 0)
            {
                return;
            }
            ContainerWidth = width;
            ContainerHeight = height;
            // Until the video size is known, only the container size is recorded.
            if (VideoHeight <= 0 || VideoWidth <= 0)
            {
                return;
            }
            var lp = LayoutParameters;
            var containerAspectRatio = (float)width / height;
            var pixelWidthHeightRatio = (float)VideoWidth / VideoHeight;
            // Example: a 1080x1920 container (ratio 0.5625) with 1280x720 video (ratio 1.778)
            // takes the first branch, giving 1080x607. A 1920x1080 container with 720x1280 video
            // takes the second, giving 607x1080.
            if (containerAspectRatio < pixelWidthHeightRatio)
            {
                // limited by narrow width; restrict height
                lp.Width = width;
                lp.Height = (int)(width / pixelWidthHeightRatio);
            }
            else
            {
                // limited by short height; restrict width
                lp.Width = (int)(pixelWidthHeightRatio * height);
                lp.Height = height;
            }
            LayoutParameters = lp;
            // The surface buffer is fixed to the container size, not to the fitted layout size.
            Holder.SetFixedSize(ContainerWidth, ContainerHeight);
        }

        public  void SurfaceChanged(ISurfaceHolder holder, global::Android.Graphics.Format format, int width, int height)
        {
            // Rebinds the holder on each surface change, so the player draws to the current
            // surface.
            _livePlayer?.SetDisplay(holder);
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            // Later surface creations, after the surface was destroyed, only reattach the existing
            // player; only the first one builds it.
            if (_livePlayer != null)
            {
                _livePlayer.SetDisplay(holder);
            }
            else
            {
                InitializeVideo(holder);
            }
          
        }

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            // Only logs; the player is not released here, so it survives until CloseVideo.
            Logger.WriteLineInfo("SurfaceDestroyed");
        }

        public void SwitchUrl(string path)
        {
            lock (_locker)
            {
                try
                {
                    Logger.WriteLineInfo("Switch url");
                    _isSwitching = true;
                    // The path is stored even when no player exists yet, so a later
                    // InitializeVideo plays it.
                    _videoPath = path;
                    if (_livePlayer != null)
                    {
                        // Preparation completion flows to PreparedListener, which clears the
                        // switching flag; until then RetryPlayer is blocked.
                        _livePlayer.Reset();
                        _livePlayer.SwitchContentUrl(path);
                        _livePlayer.PrepareAsync();
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Switch play url exception: {e}");
                    _isSwitching = false;
                    if (_liveViewModel != null)
                    {
                        _liveViewModel.VideoStatus = ActivatorStatus.Fail;
                    }
                }
            }
            
        }

        /// <summary>
        /// Called by ErrorListener; it returns early while a switch is in progress, after
        /// CloseVideo, or when there is no path.
        /// </summary>
        public void RetryPlayer()
        {
            lock (_locker)
            {
                if (_isSwitching)
                {
                    Logger.WriteLineInfo("Is Switching url");
                    return;
                }
                if (_livePlayer == null)
                {
                    Logger.WriteLineInfo("Live player has been destory");
                    return;
                }
                if (string.IsNullOrEmpty(_videoPath))
                {
                    Logger.WriteLineInfo("Retry Player,_videoPath is null");
                    return;
                }
                // The count rises before the check: calls 1 to 4 reset and re-prepare, and the
                // fifth sets Fail. Only SetSwitchingState brings the count back to zero.
                _retryCount++;
                Logger.WriteLineInfo("Retry Player" + _retryCount);
                if (_retryCount < 5)
                {
                    if (_livePlayer != null)
                    {
                        _livePlayer.Reset();
                        _livePlayer.SwitchContentUrl(_videoPath);
                        _livePlayer.PrepareAsync();
                    }
                }
                else
                {
                    // After CloseVideo the player is null, so the earlier check returns before
                    // this line is reached with the view model that CloseVideo cleared.
                    _liveViewModel.VideoStatus = ActivatorStatus.Fail;
                }
            }
        }

        /// <summary>
        /// Called by PreparedListener after a successful prepare; it restores the full retry
        /// allowance and ends any switch, so later errors can retry again.
        /// </summary>
        public void SetSwitchingState()
        {
            _retryCount = 0;
            _isSwitching = false;
        }
    }
}
