/*
 * GasConnect offers static methods that forward page views, events, exceptions and custom
 * dimensions to the platform implementation of IGAService. DependencyService resolves that
 * implementation with DependencyFetchTarget.GlobalInstance, so every call reuses one shared
 * instance. Each method runs the same gate: it forwards only when Session.DebugMode is false or
 * Session.RemoteServer is true. For example, DebugMode true with RemoteServer false drops the call
 * silently. Any other combination forwards it. The gate reads Session on every call, so changing
 * those flags takes effect at once.
 */
using PushNotification.Plugin;
using PushNotification.Plugin.Abstractions;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace vCloud.Utils.Dependencies
{
    public class GasConnect
    {

        public static void Track_App_Page(string pageNameToTrack)
        {
            // The call is skipped only when debugging against a non-remote server. It goes through
            // in release mode, or in debug mode when RemoteServer is true.
            if (!Session.DebugMode || Session.RemoteServer)
                DependencyService.Get<IGAService>(DependencyFetchTarget.GlobalInstance).Track_App_Page(pageNameToTrack);
            
        }

        public static void Track_App_Event(string gaEventCategory, string eventToTrack)
        {
           
          // Uses the same gate as page tracking, so events are recorded under the same conditions.
          if (!Session.DebugMode || Session.RemoteServer)
            DependencyService.Get<IGAService>(DependencyFetchTarget.GlobalInstance).Track_App_Event(gaEventCategory, eventToTrack);
            
        }

        public static void Track_App_Exception(string exceptionMessageToTrack, bool isFatalException)
        {
           
            // isFatalException is passed through unchanged. This method does not end or rethrow
            // anything itself.
            if (!Session.DebugMode || Session.RemoteServer)
                DependencyService.Get<IGAService>(DependencyFetchTarget.GlobalInstance).Track_App_Exception(exceptionMessageToTrack, isFatalException);
      
        }

        public static void Track_App_Dimension(uint dimension, string value)
        {
           
            // dimension is an unsigned index handed straight to the service with no range check
            // here.
            if (!Session.DebugMode || Session.RemoteServer)
                DependencyService.Get<IGAService>(DependencyFetchTarget.GlobalInstance).Track_App_Dimension(dimension, value);
        }

    }
    
}
