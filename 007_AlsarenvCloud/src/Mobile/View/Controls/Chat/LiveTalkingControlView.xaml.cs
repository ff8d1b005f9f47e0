/*
 * A chat control that shows either a video control or a speech control and briefly shows its
 * buttons and talk-time label before hiding them. The bindable TalkingMode picks which control is
 * visible. HideButton shows the buttons and label, then, in webcam use, runs a one-second timer
 * that hides them again. Taps, screen touches and webcam chats arriving from the chat live manager
 * all restart that countdown. Each binding-context change re-attaches the chat event handlers.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveTalkingControlView : StackLayout
    {
        /// <summary>
        /// Two-way bindable mode. Its change callback swaps which control is visible.
        /// </summary>
        public static readonly BindableProperty TalkingModeProperty =
            BindableProperty.Create(
                nameof(TalkingMode),
                typeof(LiveTalkingMode),
                typeof(LiveTalkingControlView),
                defaultValue: LiveTalkingMode.WebCam,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnLiveTalkingModeChanged);

        public LiveTalkingMode TalkingMode
        {
            get { return (LiveTalkingMode)GetValue(TalkingModeProperty); }
            set { SetValue(TalkingModeProperty, value); }
        }

        /// <summary>
        /// Countdown ticks left. HideButton resets it to 5, so calls made while a timer runs extend
        /// it instead of starting another timer.
        /// </summary>
        private int _totalSeconds;
        /// <summary>
        /// Set on the first timer tick and cleared when the timer stops. It keeps HideButton from
        /// starting a second timer.
        /// </summary>
        private bool _countDownActive;

        private ChatRoomViewModel _chatRoomViewModel;
        private IChatLiveManager _chatLiveManager;

        public LiveTalkingControlView()
        {
            InitializeComponent();

            _chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();

            HideButton();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Handlers are removed only when a view model was previously held, so both events are
            // not handled twice.
            if (_chatRoomViewModel != null)
            {
                _chatLiveManager.Initiator.JoinChatNotifyArrived -= OnChatArrived;
                _chatLiveManager.Recipient.ChatAccepted -= OnChatArrived;

                _chatRoomViewModel = null;
            }

            // Always true at this point, so handlers are attached for every binding context, even
            // one that is not a ChatRoomViewModel.
            if (_chatRoomViewModel == null)
            {
                _chatRoomViewModel = BindingContext as ChatRoomViewModel;

                _chatLiveManager.Initiator.JoinChatNotifyArrived += OnChatArrived;
                _chatLiveManager.Recipient.ChatAccepted += OnChatArrived;
            }
        }

        private void OnChatArrived(object sender, CurrentChatInfo e)
        {
            // Only webcam chats restart the countdown. Events may arrive off the UI thread, hence
            // the dispatch.
            if (e.ChatMode == LiveTalkingMode.WebCam)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HideButton();
                });
            }
        }

        public void ChangeSwitchButtonVisible(bool hide)
        {
            // Acts only when the view model is in webcam mode. For example, hide = true shows the
            // speech control and hides the video control.
            if(_chatRoomViewModel?.LiveTalkingMode == LiveTalkingMode.WebCam)
            {
                VideoControl.IsVisible = !hide;
                SpeechControl.IsVisible = hide;
            }
        }

        public void TouchScreen()
        {
            HideButton();
        }

        void OnTapped(object sender, EventArgs e)
        {
            HideButton();
        }

        /// <summary>
        /// Despite its name, this makes the buttons visible first and only hides them later,
        /// through the timer.
        /// </summary>
        void HideButton()
        {
            _totalSeconds = 5;

            TalkTimeLabel.IsVisible = true;
            ButtonContainer.IsVisible = true;

            // No countdown runs while the speech control is visible or the mode is Empty, so the
            // buttons stay shown.
            if (_countDownActive ||
                SpeechControl.IsVisible ||
                _chatRoomViewModel?.LiveTalkingMode == LiveTalkingMode.Empty)
                return;



            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                _countDownActive = true;

                // Starting from 5, five ticks count down to 0 and the sixth hides the controls,
                // about six seconds after the timer starts.
                if (_totalSeconds > 0)
                {
                    _totalSeconds--;

                    return true;
                }
                else
                {
                    if (ButtonContainer.IsVisible && !SpeechControl.IsVisible)
                    {
                        ButtonContainer.IsVisible = false;
                        TalkTimeLabel.IsVisible = false;
                    }

                    _countDownActive = false;
                    return false;
                }
            });
        }

        private static void OnLiveTalkingModeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is LiveTalkingControlView view)
            {
                LiveTalkingMode talkingMode = (LiveTalkingMode)newValue;

                Logger.WriteLineInfo($"LiveTalkingModeChanged {talkingMode}");

                // Every mode other than WebCam falls to the speech layout. Both branches leave the
                // label and buttons visible.
                if (talkingMode == LiveTalkingMode.WebCam)
                {
                    view.VideoControl.IsVisible = true;
                    view.SpeechControl.IsVisible = false;
                    view.TalkTimeLabel.IsVisible = true;
                    view.ButtonContainer.IsVisible = true;
                }
                else
                {
                    view.VideoControl.IsVisible = false;
                    view.SpeechControl.IsVisible = true;
                    view.TalkTimeLabel.IsVisible = true;
                    view.ButtonContainer.IsVisible = true;
                }
            }
        }
    }
}
