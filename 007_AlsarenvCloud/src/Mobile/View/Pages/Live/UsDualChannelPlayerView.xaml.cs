/*
 * Shows two live video streams, one from the terminal and one from the camera, in a big player and
 * a small player inside a grid. Tapping the small player swaps which stream each player shows.
 * Setting IsLive to true subscribes to the frame events of the UsDualChannelPlayerViewModel in
 * BindingContext and lays out one or two players from the terminal's enabled flags; setting it
 * false unsubscribes. Frame handlers send each frame to a player according to _isRevert, hide that
 * player's loading overlay on its first frame, and drop frames while _isSwitching is set during a
 * swap.
 */
using Syncfusion.XForms.Buttons;
using System;
using System.IO;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Push.Configuration;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.IUS.Common.Log;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Mobile.View.Pages.Live
{
    /// <summary>
    /// Interaction logic for UsDualChannelPlayerView.xaml
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsDualChannelPlayerView : Grid
    {
        private readonly ILiveUSManager _liveUsManager;
        private readonly IPlatformManager _platformManager;
        private readonly IScreenStatusManager _screenStatusManager;
        /// <summary>
        /// Re-read from BindingContext on every IsLive change; camera frame routing reads the
        /// terminal's enabled flags through it.
        /// </summary>
        private UsDualChannelPlayerViewModel _viewModel;
        /// <summary>
        /// False sends terminal frames to the big player and camera frames to the small one; true
        /// reverses both.
        /// </summary>
        private bool _isRevert = false;
        /// <summary>
        /// Checked first by both frame handlers, so frames are dropped while it is true.
        /// </summary>
        private bool _isSwitching = false;
        
         /// <summary>
         /// Defaults to false and binds two-way; OnIsLiveChanged runs only when the stored value
         /// actually changes.
         /// </summary>
         public static readonly BindableProperty IsLiveProperty =
            BindableProperty.Create(nameof(IsLive), typeof(bool), typeof(UsDualChannelPlayerView), false, propertyChanged: OnIsLiveChanged, defaultBindingMode: BindingMode.TwoWay);

        public bool IsLive
        {
            get { return (bool)GetValue(IsLiveProperty); }
            set { SetValue(IsLiveProperty, value); }
        }

        private ClickHelper _clickHelper = new ClickHelper();
        public UsDualChannelPlayerView()
        {
            InitializeComponent();
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
        }

        private void OnClickSmallPlayer(object sender, EventArgs e)
        {
            // A click the helper reports as a double click is ignored, so it doesn't start a
            // second swap.
            if (_clickHelper.IsDoubleClick())
            {
                return;
            }
                
            SwitchVideo();
        }

        /// <summary>
        /// Async void, so any exception is caught and logged here rather than passed to the click
        /// handler.
        /// </summary>
        private async void SwitchVideo()
        {
            try
            {
                _isSwitching = true;

                // Waits half a second, without blocking the calling thread, while _isSwitching is
                // set, so frame handlers drop frames that arrive during the swap.
                await Task.Delay(500);
                // Toggled only after the delay, so routing changes while frames are still being
                // dropped.
                _isRevert = !_isRevert;
                if (_isRevert)
                {
                    // Rebinds the loading overlay texts so each overlay describes the stream its
                    // player now shows.
                    SmallPlayerLoading.SetBinding(RotateView.TextProperty, new Binding("TerminalVideoStatus", converter: LiveVideoStatusToTextExtension.Converter));
                    BigPlayerLoading.SetBinding(RotateView.TextProperty, new Binding("CameraVideoStatus", converter: LiveVideoStatusToTextExtension.Converter));
                }
                else
                {
                    BigPlayerLoading.SetBinding(RotateView.TextProperty, new Binding("TerminalVideoStatus", converter: LiveVideoStatusToTextExtension.Converter));
                    SmallPlayerLoading.SetBinding(RotateView.TextProperty, new Binding("CameraVideoStatus", converter: LiveVideoStatusToTextExtension.Converter));
                }
            }
            catch(Exception ex)
            {
                Logger.WriteLineError($"Duanl channel SwitchVideo ex:{ex}");
            }
            finally
            {
                // Runs even after an exception: both players are cleared so neither keeps the
                // other stream's last image, and frames are accepted again.
                BigPlayer.SetCurrentFrame(null);
                SmallPlayer.SetCurrentFrame(null);
                _isSwitching = false;
            }
        }

        private static void OnIsLiveChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as UsDualChannelPlayerView)?.IsLiveChanged();
        }

        private void IsLiveChanged()
        {
            if (IsLive)
            {
                _viewModel = BindingContext as UsDualChannelPlayerViewModel;
                if (_viewModel != null)
                {
                    _viewModel.TerminalFrameDataReceived += OnTerminalFrameDataReceived;
                    _viewModel.CameraFrameDataReceived += OnCameraFrameDataReceived;

                    var terminal = _viewModel.Terminal;
                    // With both streams enabled, the small area is shown and the big area spans
                    // one column; otherwise the small area is hidden and the big area spans two
                    // columns, filling the width.
                    if (terminal.TerminalLiveEnabled && terminal.CameraLiveEnabled)
                    {
                        BigPlayer.SetCurrentFrame(null);
                        SmallPlayer.SetCurrentFrame(null);

                        SmallPlayerArea.IsVisible = true;

                        // Overlays stay visible until the first frame reaches each player.
                        BigPlayerLoading.IsVisible = true;
                        SmallPlayerLoading.IsVisible = true;

                        BigPlayerArea.SetValue(ColumnSpanProperty, 1);
                    }
                    else
                    {
                        BigPlayer.SetCurrentFrame(null);
                        SmallPlayer.SetCurrentFrame(null);

                        SmallPlayerArea.IsVisible = false;

                        BigPlayerLoading.IsVisible = true;
                        SmallPlayerLoading.IsVisible = false;

                        BigPlayerArea.SetValue(ColumnSpanProperty, 2);
                    }
                }
            }
            else
            {
                // Unsubscribes from whatever view model BindingContext holds now.
                _viewModel = BindingContext as UsDualChannelPlayerViewModel;
                if (_viewModel != null)
                {
                    _viewModel.TerminalFrameDataReceived -= OnTerminalFrameDataReceived;
                    _viewModel.CameraFrameDataReceived -= OnCameraFrameDataReceived;
                }
            }
        }

        private void OnCameraFrameDataReceived(object sender, VideoFrameData e)
        {
            if (_isSwitching)
            {
                return;
            }

            // While reverted, camera frames go to the big player whatever the enabled flags are.
            if (_isRevert)
            {
                HandleBigImageData(e);
                return;
            }

            if (_viewModel != null)
            {
                var terminal = _viewModel.Terminal;
                // Not reverted: camera frames go to the small player when both streams are
                // enabled, or to the big player when only the camera is. If the camera is not
                // enabled, the frame is dropped.
                if (terminal.TerminalLiveEnabled && terminal.CameraLiveEnabled)
                {
                    HandleSmallImageData(e);
                }
                else if (!terminal.TerminalLiveEnabled && terminal.CameraLiveEnabled)
                {
                    HandleBigImageData(e);
                }
            }
        }

        private void OnTerminalFrameDataReceived(object sender, VideoFrameData e)
        {
            if (_isSwitching)
            {
                return;
            }

            if (_isRevert)
            {
                HandleSmallImageData(e);
                return;
            }

            // Not reverted: terminal frames always go to the big player, without checking the
            // enabled flags.
            HandleBigImageData(e);
        }

        private void HandleBigImageData(VideoFrameData e)
        {
            // The visibility check avoids a dispatcher call on every frame once the overlay is
            // hidden; hiding it is done on the main dispatcher.
            if (BigPlayerLoading.IsVisible)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    BigPlayerLoading.IsVisible = false;
                });
            }
            // The frame is handed to the player on the calling thread, not through the dispatcher.
            BigPlayer.SetCurrentFrame(e);
        }

        private void HandleSmallImageData(VideoFrameData e)
        {
            // Same pattern as HandleBigImageData, applied to the small player and its overlay.
            if (SmallPlayerLoading.IsVisible)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    SmallPlayerLoading.IsVisible = false;
                });
            }
            SmallPlayer.SetCurrentFrame(e);
        }
    }
}
