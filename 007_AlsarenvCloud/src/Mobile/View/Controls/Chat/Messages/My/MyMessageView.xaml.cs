/*
 * Shows one chat message of the user's own inside a Grid whose parts come from its XAML. Whatever
 * view is assigned to MessageContent is placed in MessageContainer. Taps on that container run
 * TouchCommand and taps on the avatar run ShowProfileCommand, and either tap does nothing while
 * its command is unbound. IsAlsarenMessage swaps the bubble triangle, padding and background, and
 * a positive audio duration makes each layout pass resize the content by that duration.
 */
using System;
using System.IO;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyMessageView : Grid
    {
        /// <summary>
        /// Zero means no audio, and OnSizeAllocated then leaves the content width alone.
        /// </summary>
        private int _audioDuration = 0;
        private bool _isAlsarenMessage = false;
        protected bool IsInit;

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

        private Xamarin.Forms.View _contentView;
        public Xamarin.Forms.View MessageContent
        {
            get => _contentView;
            set => SetMessageView(value);
        }

        public bool IsAlsarenMessage
        {
            get => _isAlsarenMessage;
            set
            {
                // The style call runs only on a change, so setting false on a new view applies
                // nothing, because the field already starts false.
                if (_isAlsarenMessage != value)
                {
                    ChangeAlsarenMessageStyle(value);
                    _isAlsarenMessage = value;
                }
            }
        }

        public static readonly BindableProperty TouchCommandProperty =
            BindableProperty.Create(nameof(TouchCommand), typeof(ICommand), typeof(MyMessageView), null,
                BindingMode.TwoWay, null, null);

        public static readonly BindableProperty ShowProfileCommandProperty =
            BindableProperty.Create(nameof(ShowProfileCommand), typeof(ICommand), typeof(MyMessageView), null,
                BindingMode.TwoWay, null, null);

        protected TapGestureRecognizer TapGesture;
        private TapGestureRecognizer _avatarTapGesture;
        public MyMessageView()
        {
            InitializeComponent();

            // Both recognizers are attached once here; OnTapped is virtual, so derived views can
            // change what a tap on the bubble does.
            TapGesture = new TapGestureRecognizer();
            TapGesture.Tapped += OnTapped;
            MessageContainer.GestureRecognizers.Add(TapGesture);

            _avatarTapGesture = new TapGestureRecognizer();
            _avatarTapGesture.Tapped += OnAvatarTapped;
            AvatarImg.GestureRecognizers.Add(_avatarTapGesture);
        }

        void OnAvatarTapped(object sender, EventArgs e)
        {
            ShowProfileCommand?.Execute(null);
        }

        protected virtual void OnTapped(object sender, EventArgs e)
        {
            TouchCommand?.Execute(null);
        }

        public void SetAudioDurationTime(int duration)
        {
            _audioDuration = duration;
            // The label shows the number followed by an apostrophe, so 12 becomes 12'.
            VoiceSecondsLabel.Text = duration + "\'";
            VoiceSecondsLabel.IsVisible = true;
        }

        private void SetMessageView(Xamarin.Forms.View value)
        {
            IsInit = true;
            // A null value is replaced by an empty Grid, so the container shows an empty Grid
            // rather than the previous view, and the width code always has a view to size.
            _contentView = value ?? new Grid();
            MessageContainer.Content = _contentView;
        }

        private void ChangeAlsarenMessageStyle(bool isAlsarenMessage)
        {
            if (isAlsarenMessage)
            {
                MessageTriangle.Source =
                    ImageSource.FromStream(() =>
                        LoadImageHelper.LoadImageStream("MyAlsarenMessageTriangle"));

                MessageContainer.Padding = 0;
                MessageContainer.BackgroundColor = PrimaryButton.GetColor();
            }
            else
            {
                MessageTriangle.Source =
                    ImageSource.FromStream(() =>
                        LoadImageHelper.LoadImageStream("MyMessageTriangle"));
                MessageContainer.Padding = 5;
                MessageContainer.BackgroundColor = Color.FromHex("#3EC6D0");
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Skips layout passes that come before a real width exists or before any content has
            // been set.
            if (width > 0 && _contentView != null)
            {
                // 120 units of the allocated width are kept free beside the bubble.
                var maxWidth = width - 120;

                // 如果有音频时长设置宽度
                if (_audioDuration > 0)
                {
                    // Width grows linearly from 30 at duration 0 to maxWidth at duration 60. With
                    // width 420, maxWidth is 300, so duration 30 gives 30 + 0.5 × 270 = 165.
                    _contentView.WidthRequest = 30 + _audioDuration / 60d * (maxWidth - 30);
                }
            }
        }
    }
}
