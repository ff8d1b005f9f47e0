/*
 * Plays a cart's vBox terminal and camera streams through two device view models, a big one and a
 * small one. When OnLiveChanged runs with IsLive true, it asks the vBox control manager for play
 * info and fills both slots. The streams are stopped when OnLiveChanging runs while live, or when
 * the wrapped player raises PlayerStopped while live. A failed play request shows the Retry
 * command. Retry sets IsLive to false, then back to true after two seconds. The PlayerStopped
 * subscription is made in the constructor and removed in DoDispose.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.CartSystem
{
    public class UsCartLivePlayerViewModel : UsLivePlayerViewModelBase
    {
        /// <summary>
        /// Supplies the play request, the stop call and the two RTSP URLs that the device view
        /// models are built from.
        /// </summary>
        private readonly IVBoxControlManager _vBoxControlManager;
        /// <summary>
        /// Null when the player does not implement ICartStopPlayer; stop events from the player are
        /// then never handled.
        /// </summary>
        private readonly ICartStopPlayer _cartStopPlayer;

        /// <summary>
        /// Gets the terminal when result.Terminal.IsEnabled, otherwise the camera; set to null
        /// again once the stream is stopped.
        /// </summary>
        public UsCartDeviceViewModel BigDeviceViewModel { get; private set; }
        public UsCartDeviceViewModel SmallDeviceViewModel { get; private set; }

        public ButtonCommand RetryCommand { get; }

        public string SmallPlayerHideTitle
        {
            get => _smallPlayerHideTitle;
            set
            {
                if (_smallPlayerHideTitle != value)
                {
                    _smallPlayerHideTitle = value;
                    OnPropertyChanged(() => SmallPlayerHideTitle);
                }
            }
        }

        private string _smallPlayerHideTitle = "CameraLive";

        public UsCartLivePlayerViewModel(IUsLivePlayer player) : base(player)
        {
            _vBoxControlManager = AppManager.Instance.GetManager<IVBoxControlManager>();
            _cartStopPlayer = LivePlayer as ICartStopPlayer;
            if (_cartStopPlayer != null)
            {
                _cartStopPlayer.PlayerStopped += OnChannelPlayerStopped;
            }

            // Stays hidden until a play request fails.
            RetryCommand = new ButtonCommand(OnRetry, "Retry") { IsVisible = false };
        }

        private void OnRetry(object obj)
        {
            RetryCommand.IsVisible = false;
            IsLive = false;
            // After a 2000 ms delay IsLive goes back to true, the state OnLiveChanged checks
            // before it requests play again.
            Task.Delay(2000).ContinueWith((t) =>
            {
                IsLive = true;
            });
        }

        private void OnChannelPlayerStopped(object sender, EventArgs e)
        {
            // A stop event that arrives while not live does nothing.
            if (IsLive)
            {
                StopvBoxLive();
            }
        }

        protected override void OnLiveChanging()
        {
            if (IsLive)
            {
                StopvBoxLive();
            }
        }

        /// <summary>
        /// async void, so callers do not wait for it; both slots may still hold their view models
        /// for a while after the call returns. Any exception is logged here rather than passed on.
        /// </summary>
        private async void StopvBoxLive()
        {
            try
            {
                await _vBoxControlManager.StopVBoxLiveAsync();
                // The PlayUrl is emptied before the reference is dropped, so a view still bound to
                // the old view model stops playing.
                if (BigDeviceViewModel != null)
                {
                    BigDeviceViewModel.PlayUrl = string.Empty;
                    BigDeviceViewModel = null;
                }

                if (SmallDeviceViewModel != null)
                {
                    SmallDeviceViewModel.PlayUrl = string.Empty;
                    SmallDeviceViewModel = null;
                }

                Logger.WriteLineInfo("Stop cart vbox live success");
            }
            catch (Exception e)
            {
                Logger.WriteLineError("Stop cart vbox live comes exception: " + e.Message);
            }
        }

        protected override async void OnLiveChanged()
        {
            if (IsLive)
            {
                var result = await _vBoxControlManager.RequestPlayVBoxAsync();
                // A null result and an unsuccessful one are handled alike; result?.Error keeps the
                // log line from throwing when the result is null.
                if (result == null || !result.IsSuccess)
                {
                    RetryCommand.IsVisible = true;
                    Logger.WriteLineError("Cart vBox request play url result is failed,error: " + result?.Error);
                    return;
                }

                RetryCommand.IsVisible = false;
                // Example: with Terminal.IsEnabled true, the terminal goes big with
                // TerminalRtspUrl and the camera goes small with CameraRtspUrl; with false, the
                // two swap slots.
                if (result.Terminal.IsEnabled)
                {
                    BigDeviceViewModel = new UsCartDeviceViewModel(result.Terminal, _vBoxControlManager.TerminalRtspUrl);
                    SmallDeviceViewModel = new UsCartDeviceViewModel(result.Camera, _vBoxControlManager.CameraRtspUrl);
                }
                else
                {
                    SmallDeviceViewModel = new UsCartDeviceViewModel(result.Terminal, _vBoxControlManager.TerminalRtspUrl);
                    BigDeviceViewModel = new UsCartDeviceViewModel(result.Camera, _vBoxControlManager.CameraRtspUrl);
                }

                // The auto-properties raise no notification when set, so these two calls publish
                // both new slots.
                OnPropertyChanged(() => BigDeviceViewModel);
                OnPropertyChanged(() => SmallDeviceViewModel);
            }
        }

        protected override void DoDispose()
        {
            if (_cartStopPlayer != null)
            {
                _cartStopPlayer.PlayerStopped -= OnChannelPlayerStopped;
            }
        }
    }
}
