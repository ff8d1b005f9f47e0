/*
 * Button subclass adding only a settable recorder property, null until assigned; its constructor
 * does nothing.
 */
using Alsaren.vCloud.Mobile.Interface.Audio;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    internal class HoldToTalkButton : Button
    {
        public IAudioMediaRecorder AudioMediaRecorder { get; set; }

        public HoldToTalkButton()
        {
        }
    }
}
