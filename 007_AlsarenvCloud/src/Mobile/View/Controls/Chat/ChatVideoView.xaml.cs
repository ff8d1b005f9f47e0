/*
 * A Xamarin.Forms grid that shows two live video feeds, terminal and camera, next to a talking
 * view for a chat room. When the binding context changes, it moves its frame-event subscriptions
 * from the old terminal view model to the new one. Each incoming frame is passed to the matching
 * player and hides that feed's loading indicator. The IsLive property changes screen orientation
 * and rearranges the feeds and the talking view, and IsTerminalRefreshVisible swaps the loading
 * indicators for retry controls. Both callbacks read the current view model's TerminalInfo, so
 * they depend on a binding context having been set first.
 */
using System;
using Xamarin.Forms;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    public partial class ChatVideoView : Grid
    {
        /// <summary>
        /// Defaults to false; each change runs OnIsLiveChanged, which sets orientation, visibility
        /// and grid placement for live and non-live modes.
        /// </summary>
        public static readonly BindableProperty IsLiveProperty = BindableProperty.Create(
           nameof(IsLive),
           typeof(bool),
           typeof(ChatVideoView),
           false,
           BindingMode.OneWay,
           propertyChanged: OnIsLiveChanged);

        /// <summary>
        /// Defaults to false; each change runs OnTerminalRefreshVisibleChanged, which switches
        /// between retry controls and loading indicators.
        /// </summary>
        public static readonly BindableProperty IsTerminalRefreshVisibleProperty = BindableProperty.Create(
           nameof(IsTerminalRefreshVisible),
           typeof(bool),
           typeof(ChatVideoView),
           false,
           BindingMode.OneWay,
           propertyChanged: OnTerminalRefreshVisibleChanged);

        /// <summary>
        /// Kept so its frame events can be detached when the binding context changes or is cleared.
        /// </summary>
        private ChatTerminalViewModel _viewModel;

        public bool IsLive
        {
            get { return (bool)GetValue(IsLiveProperty); }
            set { SetValue(IsLiveProperty, value); }
        }

        public bool IsTerminalRefreshVisible
        {
            get { return (bool)GetValue(IsTerminalRefreshVisibleProperty); }
            set { SetValue(IsTerminalRefreshVisibleProperty, value); }
        }
        
        IPlatformManager _platformManager;

        public ChatVideoView()
        {
            InitializeComponent();
            // Cached so the frame handlers can send their visibility changes through
            // MainDispatcher.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Detaching first stops a previous view model from still pushing frames into this view
            // after the context changes.
            if (_viewModel != null)
            {
                _viewModel.CameraFrameDataReceived -= OnCameraFrameDataReceived;
                _viewModel.TerminalFrameDataReceived -= OnTerminalFrameDataReceived;
                _viewModel = null;
            }
            var chatRoomViewModel = BindingContext as ChatRoomViewModel;
            if (chatRoomViewModel != null)
            {
                // The first chat member is taken as the terminal whose camera and terminal frames
                // this view plays.
                _viewModel = chatRoomViewModel.ChatMemberCollection[0] as ChatTerminalViewModel;
                _viewModel.CameraFrameDataReceived += OnCameraFrameDataReceived;
                _viewModel.TerminalFrameDataReceived += OnTerminalFrameDataReceived;
            }
        }

        private static void OnTerminalRefreshVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as ChatVideoView;
            if (view != null)
            {
                // The retry label and button are shown exactly when both loading indicators are
                // hidden, and the reverse.
                var isVisible = (bool)newValue;
                view.LbRetry.IsVisible = isVisible;
                view.RefreshButton.IsVisible = isVisible;
                view.TerminalPlayerLoading.IsVisible = !isVisible;
                view.CameraPlayerLoading.IsVisible = !isVisible;

                if (isVisible)
                {
                    // Clearing both players keeps the last received picture from staying behind
                    // the retry controls.
                    view.TerminalPlayer.SetCurrentFrame(null);
                    view.CameraPlayer.SetCurrentFrame(null);
                }
                else
                {
                    // On hide, each feed's visibility comes back from TerminalInfo; a null
                    // TerminalInfo or null flag hides that feed.
                    var tAndCameraStatus = view._viewModel.TerminalInfo;
                    view.TerminalPlayView.IsVisible = tAndCameraStatus?.TerminalLiveEnabled ?? false;
                    view.CameraPlayView.IsVisible = tAndCameraStatus?.CameraLiveEnabled ?? false;
                }
            }
        }

        private static void OnIsLiveChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as ChatVideoView;
            if (view != null)
            {
                var isLive = (bool)newValue;
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                // Horizontal orientation is used while live and vertical otherwise; on iOS 16 a
                // blank page is then shown and closed at once through its CloseCommand.
                platformManager.MainDispatcher.Invoke(async () =>
                {
                    var screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
                    screenStatusManager.ChangeScreenStatus(isLive ? ScreenStatus.Horizontal : ScreenStatus.Vertical);
                    if (platformManager.IsIos16)
                    {
                        var uiManager = AppManager.Instance.GetManager<IUIManager>();
                        var vm = new BlankPageViewModel();
                        await uiManager.ShowPageAsync<IBlankPageViewModel>(vm);
                        vm.CloseCommand.Execute(null);
                    }
                });
                // Each flag is false when TerminalInfo or the flag itself is null.
                var tAndCameraStatus = view._viewModel.TerminalInfo;
                var isTerminalStatus = tAndCameraStatus?.TerminalLiveEnabled ?? false;
                var isCameraStatus = tAndCameraStatus?.CameraLiveEnabled ?? false;

                if (isLive)
                {
                    view.TerminalPlayer.SetCurrentFrame(null);
                    view.CameraPlayer.SetCurrentFrame(null);

                    var chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
                    view.TalkingView.IsVisible = chatLiveManager.IsChatting;
                    view.TerminalPlayView.IsVisible = isTerminalStatus;
                    view.CameraPlayView.IsVisible = isCameraStatus;
                    // The terminal view spans both columns only when the camera is explicitly
                    // disabled (false, not null) and no chat is running. For example,
                    // CameraLiveEnabled null gives a span of 1. Both branches show the loading
                    // indicators, which stay up until each feed's first frame arrives.
                    if (tAndCameraStatus?.CameraLiveEnabled == false && !chatLiveManager.IsChatting)
                    {
                        view.TerminalPlayerLoading.IsVisible = true;
                        view.CameraPlayerLoading.IsVisible = true;
                        view.TerminalPlayView.SetValue(Grid.ColumnSpanProperty, 2);
                    }
                    else
                    {
                        view.TerminalPlayerLoading.IsVisible = true;
                        view.CameraPlayerLoading.IsVisible = true;
                        view.TerminalPlayView.SetValue(Grid.ColumnSpanProperty, 1);
                    }
                }
                else
                {
                    // Outside live mode, the talking view takes the whole grid and both feeds are
                    // hidden and cleared.
                    view.TalkingView.IsVisible = true;
                    view.TerminalPlayView.IsVisible = false;
                    view.CameraPlayView.IsVisible = false;
                    view.TerminalPlayerLoading.IsVisible = false;
                    view.CameraPlayerLoading.IsVisible = false;

                    view.TerminalPlayer.SetCurrentFrame(null);
                    view.CameraPlayer.SetCurrentFrame(null);
                }
                // Placement is based on the null-defaulted camera flag, so a null camera flag is
                // placed the same way as a disabled camera.
                view.SetTalkingView(isLive, isCameraStatus);
                view.TalkingView.SetRemoteViewOnly(isLive);
            }
        }

        /// <summary>
        /// Not live puts the view at (0,0) spanning 2x2. Live with the camera puts it in the single
        /// cell (1,1). Live without the camera puts it in column 1 spanning both rows.
        /// </summary>
        private void SetTalkingView(bool isLive, bool isCameraEnable)
        {
            if (!isLive)
            {
                TalkingView.SetValue(Grid.RowProperty, 0);
                TalkingView.SetValue(Grid.ColumnProperty, 0);
                TalkingView.SetValue(Grid.RowSpanProperty, 2);
                TalkingView.SetValue(Grid.ColumnSpanProperty, 2);
            }
            else if (isCameraEnable)
            {
                TalkingView.SetValue(Grid.RowProperty, 1);
                TalkingView.SetValue(Grid.ColumnProperty, 1);
                TalkingView.SetValue(Grid.RowSpanProperty, 1);
                TalkingView.SetValue(Grid.ColumnSpanProperty, 1);
            }
            else
            {
                TalkingView.SetValue(Grid.RowProperty, 0);
                TalkingView.SetValue(Grid.ColumnProperty, 1);
                TalkingView.SetValue(Grid.RowSpanProperty, 2);
                TalkingView.SetValue(Grid.ColumnSpanProperty, 1);
            }
        }

        /// <summary>
        /// Only the visibility change goes through MainDispatcher; SetCurrentFrame is called
        /// directly on the thread that raised the event. Several frames can each queue the hide
        /// before the first one takes effect, which only sets false again.
        /// </summary>
        private void OnTerminalFrameDataReceived(object sender, VideoFrameData e)
        {
            if (TerminalPlayerLoading.IsVisible)
            {
                _platformManager.MainDispatcher.Invoke(() => TerminalPlayerLoading.IsVisible = false);
            }

            TerminalPlayer.SetCurrentFrame(e);
        }

        /// <summary>
        /// Works like the terminal handler, but for the camera indicator and player.
        /// </summary>
        private void OnCameraFrameDataReceived(object sender, VideoFrameData e)
        {
            if (CameraPlayerLoading.IsVisible)
            {
                _platformManager.MainDispatcher.Invoke(() => CameraPlayerLoading.IsVisible = false);
            }

            CameraPlayer.SetCurrentFrame(e);
        }
    }
}
