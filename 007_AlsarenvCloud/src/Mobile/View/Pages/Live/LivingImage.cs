/*
 * Extends the Xamarin.Forms Image with a bindable CurrentFrame property holding VideoFrameData, so
 * a binding source can set the current video frame on the control.
 */
using Alsaren.vCloud.Push.Configuration;
using Xamarin.Forms;


namespace  Alsaren.vCloud.Mobile.View.Pages.Live
{
    public class LivingImage:Image
    {
        /// <summary>
        /// Registered as one-way, so values flow from the binding source into the control and are
        /// never written back.
        /// </summary>
        public static readonly BindableProperty CurrentFrameProperty = BindableProperty.Create(
           "CurrentFrame",
           typeof(VideoFrameData),
           typeof(LivingImage),
           default(VideoFrameData),
           BindingMode.OneWay);
        public LivingImage() : base()
        {

        }
        public VideoFrameData CurrentFrame
        {
            get
            {
                return (VideoFrameData)GetValue(CurrentFrameProperty);
            }

            set
            {
                SetValue(CurrentFrameProperty, value);
            }
        }
    }
}
