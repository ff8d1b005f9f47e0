/*
 * A chat message view derived from OtherMessageView whose icon shows a phone image or a camera
 * image depending on the bindable IsSpeech flag. Setting IsSpeech, by binding or directly, runs
 * the static change callback, which swaps the icon source.
 */
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherLiveTalkingMessageView : OtherMessageView
    {
        /// <summary>
        /// The default is false, and the callback runs only when the value actually changes, so a
        /// view left at false never passes through it.
        /// </summary>
        public static readonly BindableProperty IsSpeechProperty
            = BindableProperty.Create(nameof(IsSpeech), typeof(bool), typeof(OtherLiveTalkingMessageView), default(bool), BindingMode.OneWay, null, OnIsSpeechPropertyChanged);

        public bool IsSpeech
        {
            get
            {
                return (bool)GetValue(IsSpeechProperty);
            }
            set
            {
                SetValue(IsSpeechProperty, value);
            }
        }

        public OtherLiveTalkingMessageView()
        {
            InitializeComponent();
        }

        private static void OnIsSpeechPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // The as-cast gives null for any other bindable type, and the callback then does
            // nothing.
            var control = bindable as OtherLiveTalkingMessageView;
            if (control != null)
            {
                var isSpeech = (bool)newvalue;
                // True loads "PhoneGray" and false loads "CameraGray".
                control.LiveTalkingIcon.Source = ImageSource.FromStream(() => LoadImageHelper.LoadImageStream(isSpeech ? "PhoneGray" : "CameraGray"));
            }
        }
    }
}
