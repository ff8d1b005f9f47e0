/*
 * Forwards page views, events, exceptions and custom dimensions from shared code to the GAService
 * library. Each call fetches GAService.GetGASInstance() and passes its arguments through
 * unchanged.
 */
using Xamarin.Forms;
using vCloud.Utils.Dependencies;
using GAServiceAndroid;

namespace vCloud.Droid.Dependencies
{
    public class GADependenciesAndroid : IGAService
    {
        public void Track_App_Page(string PageNameToTrack)
        {
            GAService.GetGASInstance().Track_App_Page(PageNameToTrack);
        }

        public void Track_App_Event(string GAEventCategory, string EventToTrack)
        {
            GAService.GetGASInstance().Track_App_Event(GAEventCategory, EventToTrack);
        }

        public void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException)
        {
            GAService.GetGASInstance().Track_App_Exception(ExceptionMessageToTrack, isFatalException);
        }

        public void Track_App_Dimension(uint dimension, string value)
        {
            GAService.GetGASInstance().Track_App_Dimension((uint)dimension, value);
        }
    }
}
