/*
 * Lays out a two-pane video chat in which a camera view and a player view swap between full size
 * and a small inset, and hides the talk-time label and button container after a short idle
 * countdown. Binding-context changes, visibility changes and taps all go through HideButton, which
 * shows the controls again and starts a one-second timer unless a countdown is already running or
 * speech is active. The _isCameraViewSmall flag records which pane is the inset, and the two
 * layout methods keep it in step.
 */
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Common.Client;
using Alsaren.vCloud.Mobile.Utilities;
using Syncfusion.XForms.Effects;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoChatView
    {
        /// <summary>
        /// Seconds left before the controls hide; every HideButton call resets it to 5, so a tap
        /// during a countdown extends it.
        /// </summary>
        int _totalSeconds = 5;
        /// <summary>
        /// Set on the timer's first tick and cleared when the timer stops, so later calls reuse the
        /// running countdown.
        /// </summary>
        bool _countDownActive = false;
        ChatLiveTalkingViewModel _viewModel;
        bool _isCameraViewSmall = true;
        public VideoChatView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (this.BindingContext is ChatLiveTalkingViewModel viewModel && _viewModel != viewModel)
            {
                _viewModel = viewModel;              
                HideButton();
            }
        }

        public void HideButton()
        {
            _totalSeconds = 5;
            TalkTimeLabel.IsVisible = true;
            ButtonContainer.IsVisible = true;
            // While speech is active the controls stay visible and no countdown starts.
            if (_countDownActive || _viewModel?.IsSpeech == true) return;
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                _countDownActive = true;
                // With 5 seconds, the callback decrements on five ticks and hides on the sixth,
                // about six seconds after the timer starts.
                if (_totalSeconds > 0)
                {
                    _totalSeconds--;
                    return true;
                }
                else
                {
                    // IsSpeech is checked again because speech may have begun during the
                    // countdown.
                    if (ButtonContainer.IsVisible && _viewModel?.IsSpeech != true)
                    {
                        ButtonContainer.IsVisible = false;
                        TalkTimeLabel.IsVisible = false;
                    }

                    _countDownActive = false;
                    return false;
                }
            });
        }

        private void OnTapped(object sender, EventArgs e)
        {
            HideButton();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsVisible))
            {
                if (IsVisible)
                {
                    HideButton();
                }
                else
                {
                    // Hiding the view clears mute and restores the default layout with the camera
                    // as the inset.
                    if(_viewModel != null)
                    {
                        _viewModel.IsMute = false;
                    }
                    SetCameraViewOnTop();
                }
            }
        }

        private void OnChangeView(Object sender, EventArgs e)
        {
            HideButton();
            if(sender is TapGrid tapGrid)
            {
                // A tap on the large pane only resets the controls; a tap on the inset swaps the
                // panes.
                if (tapGrid.ClassId == "Camera" && !_isCameraViewSmall) return;
                if (tapGrid.ClassId == "Player" && _isCameraViewSmall) return;
            }

            if (_isCameraViewSmall)
            {
                SetCameraViewOnBottom();
            }
            else
            {
                SetCameraViewOnTop();
            }
        }

        private void SetCameraViewOnTop()
        {
            _isCameraViewSmall = true;
            // The camera spans one cell as the inset, and the player fills the 2x2 area; lowering
            // the player keeps the inset drawn on top.
            CameraViewItem.SetValue(Grid.RowSpanProperty, 1);
            CameraViewItem.SetValue(Grid.ColumnSpanProperty, 1);
            CameraViewItem.IsRetract = false;
            CameraViewItem.IsButtonVisible = true;

            PlayerViewItem.SetValue(Grid.RowSpanProperty, 2);
            PlayerViewItem.SetValue(Grid.ColumnSpanProperty, 2);

            PlayerViewItem.IsRetract = false;
            PlayerViewItem.IsButtonVisible = false;
            LiveChatView.LowerChild(PlayerViewItem);
        }

        private void SetCameraViewOnBottom()
        {
            _isCameraViewSmall = false;
            // Mirror of SetCameraViewOnTop: the camera fills the area and is lowered beneath the
            // player inset.
            CameraViewItem.SetValue(Grid.RowSpanProperty, 2);
            CameraViewItem.SetValue(Grid.ColumnSpanProperty, 2);
            CameraViewItem.IsButtonVisible = false;

            PlayerViewItem.SetValue(Grid.RowSpanProperty, 1);
            PlayerViewItem.SetValue(Grid.ColumnSpanProperty, 1);

            PlayerViewItem.IsButtonVisible = true;
            LiveChatView.LowerChild(CameraViewItem);
        }
    }
}
