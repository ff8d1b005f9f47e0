/*
 * A Grid-based message view that hosts content supplied by the caller inside MessageContainer and
 * runs TouchCommand when that container is tapped. Setting MessageContent replaces what the
 * container shows. On each layout pass the view may resize the content's width from
 * _audioDuration.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyMessageView : Grid
    {
        private int _audioDuration;
        private bool _isAlsarenMessage;
        protected bool IsInit;
        private Xamarin.Forms.View _contentView;

        public static readonly BindableProperty TouchCommandProperty =
            BindableProperty.Create("TouchCommand", typeof(ICommand), typeof(MyMessageView), null,
                BindingMode.OneWay);

        public static readonly BindableProperty ShowProfileCommandProperty =
            BindableProperty.Create("ShowProfileCommand", typeof(ICommand), typeof(MyMessageView), null,
                BindingMode.OneWay);

        protected TapGestureRecognizer TapGesture;

        private TapGestureRecognizer _avatarTapGesture;

        public ICommand TouchCommand
        {
            get => (ICommand) GetValue(TouchCommandProperty);
            set => SetValue(TouchCommandProperty, value);
        }

        public Xamarin.Forms.View MessageContent
        {
            get => _contentView;
            set => SetMessageView(value);
        }

        public MyMessageView()
        {
            InitializeComponent();
            TapGesture = new TapGestureRecognizer();
            TapGesture.Tapped += OnTapped;
            // The recognizer is attached here rather than in XAML, so taps anywhere on the hosted
            // content reach OnTapped.
            MessageContainer.GestureRecognizers.Add(TapGesture);
        }


        protected virtual void OnTapped(object sender, EventArgs e)
        {
            // The command runs with a null parameter, and CanExecute is not checked first. Nothing
            // happens when no command is bound.
            TouchCommand?.Execute(null);
        }

        private void SetMessageView(Xamarin.Forms.View value)
        {
            IsInit = true;
            // A null value becomes an empty Grid. This keeps _contentView non-null after any
            // assignment.
            _contentView = value ?? new Grid();
            MessageContainer.Content = _contentView;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Layout passes that report zero width are ignored, as is any pass before content has
            // been set.
            if (width > 0 && _contentView != null)
            {
                var realShowWidth = width - 120;
                if (_audioDuration > 0)
                {
                    // Width grows linearly from 30 toward realShowWidth. For example, width 420
                    // gives realShowWidth 300, and a duration of 30 gives 30 + 0.5 × 270 = 165. A
                    // duration of 60 reaches 300, and any larger duration exceeds it.
                    _contentView.WidthRequest = 30 + _audioDuration / 60d * (realShowWidth - 30);
                }
            }
        }
    }
}
