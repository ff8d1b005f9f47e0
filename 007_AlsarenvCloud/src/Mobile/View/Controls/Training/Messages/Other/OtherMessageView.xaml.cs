/*
 * Renders a chat message from another participant as a Grid whose inner container holds a
 * replaceable content view. A tap recognizer attached at construction sends taps on that container
 * to a bindable command, and derived views can override the tap handler. On each layout pass the
 * content width is scaled by an audio duration, so longer clips get wider bubbles within the
 * available width.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherMessageView : Grid
    {
        #region Public Properties

        /// <summary>
        /// Bindable so XAML can bind a view-model command, which runs with a null parameter on each
        /// tap.
        /// </summary>
        public static readonly BindableProperty TouchCommandProperty =
            BindableProperty.Create(nameof(TouchCommand), typeof(ICommand), typeof(OtherMessageView));

        public static readonly BindableProperty ShowProfileCommandProperty =
            BindableProperty.Create("ShowProfileCommand", typeof(ICommand), typeof(OtherMessageView));

        public ICommand TouchCommand
        {
            get => (ICommand)GetValue(TouchCommandProperty);
            set => SetValue(TouchCommandProperty, value);
        }

        public Xamarin.Forms.View MessageContent
        {
            get => _contentView;
            set => SetMessageView(value);
        }

        #endregion

        #region Private Variables

        private int _audioDuration;
        private bool _isAlsarenMessage;
        private bool _isInit;

        protected Xamarin.Forms.View _contentView;
        protected TapGestureRecognizer TapGesture;
        private TapGestureRecognizer _avatarTapGesture;

        #endregion

        #region Constructors

        public OtherMessageView()
        {
            InitializeComponent();

            TapGesture = new TapGestureRecognizer();
            TapGesture.Tapped += OnTapped;
            // Attached to the inner container rather than the whole grid, so only taps on the
            // message body run the command.
            MessageContainer.GestureRecognizers.Add(this.TapGesture);
        }

        protected virtual void OnTapped(object sender, System.EventArgs e)
        {
            this.TouchCommand?.Execute(null);
        }

        protected void SetMessageView(Xamarin.Forms.View value)
        {
            _isInit = true;
            // A null value is kept as an empty Grid, so later size handling still has a view to
            // resize.
            _contentView = value ?? new Grid();
            this.MessageContainer.Content = value;
        }

        /// <summary>
        /// Dynamic size according to Audio duration
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && this._contentView != null)
            {
                // Keeps 120 units of the row free beside the bubble.
                double horizontalSpace = width - 120;
                if (_audioDuration > 0)
                {
                    // Width grows linearly from 30 at zero seconds to the full horizontal space at
                    // 60 seconds; with width 360 and 30 seconds, horizontalSpace is 240 and the
                    // width is 30 + 0.5 * 210 = 135.
                    this._contentView.WidthRequest = 30 + this._audioDuration / 60.0 * (horizontalSpace - 30);
                }
            }
        }
        #endregion
    }
}
