/*
 * Chat bubble for messages from other users. Markup-defined parts (MessageContainer, AvatarImg,
 * the voice and unread labels) get tap recognizers at construction. Bubble taps run TouchCommand
 * and avatar taps run ShowProfileCommand. Callers supply the inner view via MessageContent, switch
 * the bubble style with IsAlsarenMessage, and set a voice duration that later widens the content
 * during layout.
 */
using System;
using System.Windows.Input;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherMessageView : Grid
    {
        /// <summary>
        /// Seconds of voice audio. Zero means this is not a voice message, so OnSizeAllocated
        /// leaves the content width alone.
        /// </summary>
        private int _audioDuration;
        private bool _isAlsarenMessage;
        private bool _isInit;

        /// <summary>
        /// Set by SetMessageView and never null after that. OnSizeAllocated skips resizing until it
        /// is set.
        /// </summary>
        protected Xamarin.Forms.View _contentView;
        protected TapGestureRecognizer TapGesture;
        private TapGestureRecognizer _avatarTapGesture;

        public static readonly BindableProperty TouchCommandProperty =
            BindableProperty.Create(nameof(TouchCommand), typeof(ICommand), typeof(OtherMessageView));

        public static readonly BindableProperty ShowProfileCommandProperty =
            BindableProperty.Create(nameof(ShowProfileCommand), typeof(ICommand), typeof(OtherMessageView));

        public ICommand TouchCommand
        {
            get { return (ICommand)GetValue(TouchCommandProperty); }
            set { SetValue(TouchCommandProperty, value); }
        }

        public ICommand ShowProfileCommand
        {
            get { return (ICommand)GetValue(ShowProfileCommandProperty); }
            set { SetValue(ShowProfileCommandProperty, value); }
        }

        public Xamarin.Forms.View MessageContent
        {
            get { return _contentView; }
            set { SetMessageView(value); }
        }

        public bool IsAlsarenMessage
        {
            
            get { return _isAlsarenMessage; }
            set
            {
                // The style is only reapplied when the value changes. Because the field starts
                // false, setting false on a new view does nothing.
                if (_isAlsarenMessage != value)
                {
                    ChangeAlsarenMessageStyle(value);
                    _isAlsarenMessage = value;
                }
            }
        }
     
        #region //Constructor

        public OtherMessageView()
        {
            // InitializeComponent must run first, because MessageContainer and AvatarImg come from
            // the markup and are null before it.
            InitializeComponent();

            //内容的Tap
            TapGesture = new TapGestureRecognizer();
            TapGesture.Tapped += OnTapped;

            MessageContainer.GestureRecognizers.Add(TapGesture);

            _avatarTapGesture = new TapGestureRecognizer();
            _avatarTapGesture.Tapped += OnAvatarTapped;
            AvatarImg.GestureRecognizers.Add(_avatarTapGesture);
        }

        #endregion

        #region //Event

        private void OnAvatarTapped(object sender, EventArgs e)
        {
            // With no bound command, an avatar tap is silently ignored.
            ShowProfileCommand?.Execute(null);
        }

        protected virtual void OnTapped(object sender, EventArgs e)
        {
            // Virtual so derived bubbles can change the tap behaviour; with no bound command the
            // tap does nothing.
            TouchCommand?.Execute(null);
        }
        #endregion

        /// <summary>
        /// Shows the duration with a trailing apostrophe, so 12 becomes "12'". The stored value
        /// only affects the width at the next size allocation.
        /// </summary>
        public void SetAudioDurationTime(int duration)
        {
            _audioDuration = duration;
            VoiceSecondsLabel.Text = duration + "'";
            VoiceSecondsLabel.IsVisible = true;
        }

        public void SetUnReadHitVisible(bool hasPlayed)
        {
            // The marker is shown while the message has not been played.
            UnReadHit.IsVisible = !hasPlayed;
        }

        protected void SetMessageView(Xamarin.Forms.View value)
        {
            _isInit = true;
            // Null input is stored as an empty Grid, so the width logic still has a view, while
            // the container receives the value as given.
            _contentView = value ?? new Grid();
            MessageContainer.Content = value;
        }

        /// <summary>
        /// Swaps the bubble's pointer image, padding and background colour; the Alsaren style has
        /// no padding.
        /// </summary>
        private void ChangeAlsarenMessageStyle(bool isAlsarenMessage)
        {
            if (isAlsarenMessage)
            {
                MessageTriangle.Source = ImageSource.FromStream(() => LoadImageHelper.LoadImageStream("OtherAlsarenMessageTriangle"));
                MessageContainer.Padding = 0;
                MessageContainer.BackgroundColor = Color.FromHex("#7BC3FF");
            }
            else
            {
                MessageTriangle.Source = ImageSource.FromStream(() => LoadImageHelper.LoadImageStream("OtherMessageTriangle"));
                MessageContainer.Padding = 5;
                MessageContainer.BackgroundColor = Color.FromHex("#F1F1F1");
            }
        }
               
        private static void MessageTimePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is OtherMessageView view && newvalue is DateTime time)
            {
                // Formats with a fixed 24-hour pattern, and ignores values that are not DateTime.
                view.SendTimeLabel.Text = time.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && _contentView != null)
            {
                // Keeps 120 units of the row for the avatar and margins.
                var conWidth = width - 120;
                if (_audioDuration > 0) //修改语音消息的宽度
                {
                    // The width grows linearly from 30 at 0 seconds to conWidth at 60. For
                    // example, width 320 gives conWidth 200, so 30 seconds gives 30 + 0.5 × 170 =
                    // 115.
                    _contentView.WidthRequest = 30 + (_audioDuration/ 60d) * (conWidth - 30);
                }
            }
        }
    }
}
