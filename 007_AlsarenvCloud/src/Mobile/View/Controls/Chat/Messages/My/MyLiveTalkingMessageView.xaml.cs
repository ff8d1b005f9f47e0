/*
 * Shows the user's own live-talking chat message and switches its icon by the bindable IsSpeech
 * flag, through a static change callback that sets LiveTalkingIcon.
 */
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyLiveTalkingMessageView : MyMessageView
    {
        /// <summary>
        /// The default is false, and Xamarin.Forms skips the callback for the default, so this code
        /// sets the icon only after IsSpeech changes.
        /// </summary>
        public static readonly BindableProperty IsSpeechProperty = BindableProperty.Create("IsSpeech", typeof(bool), typeof(MyLiveTalkingMessageView), false, BindingMode.OneWay, propertyChanged: OnIsSpeechPropertyChanged);
        public bool IsSpeech
        {
            get { return (bool)GetValue(IsSpeechProperty); }
            set { SetValue(IsSpeechProperty, value); }
        }

        public MyLiveTalkingMessageView()
        {
            InitializeComponent();
        }

        private static void OnIsSpeechPropertyChanged(BindableObject bindable,object oldvalue,object newvalue)
        {
            var view = bindable as MyLiveTalkingMessageView;
            if (view != null)
            {
                var value = (bool)newvalue;
                // The lambda captures the new value and opens the stream only when the image
                // loads: true gives "PhoneBlack", false gives "Camera".
                view.LiveTalkingIcon.Source = ImageSource.FromStream(() => value ? LoadImageHelper.LoadImageStream("PhoneBlack") : LoadImageHelper.LoadImageStream("Camera"));
            }
        }
    }
}
