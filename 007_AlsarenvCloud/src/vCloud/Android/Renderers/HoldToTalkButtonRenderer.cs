/*
 * Replaces a HoldToTalkButton's native view with a RecordAudioButton on the gray_btn background,
 * sets its text to the translated HoldToTalk string, and hands the button's AudioMediaRecorder to
 * the Forms element so shared code can reach the recorder.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using vCloud.Android.Renderers.Audio;
using Alsaren.vCloud.Mobile.View.Controls.Chat;
using Alsaren.IUS.Common.Utilities;

namespace vCloud.Android.Renderers
{
    class HoldToTalkButtonRenderer : ButtonRenderer
    {

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                var container = e.NewElement as HoldToTalkButton;
                if (container != null)
                {
                    e.NewElement.Text = TranslateHelper.Translate("HoldToTalk");
                    var button = new RecordAudioButton(Context);
                    button.SetBackgroundResource(Resource.Drawable.gray_btn);
                    SetNativeControl(button);
                    container.AudioMediaRecorder = button.AudioMediaRecorder;
                }
            }
        }
    }
}
