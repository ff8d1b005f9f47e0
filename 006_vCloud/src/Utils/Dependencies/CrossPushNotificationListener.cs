/*
 * Receives callbacks from the push notification plugin through IPushNotificationListener. The
 * registration callback is the only one that acts: it stores the device token in
 * Session.AccessToken. The message, unregistration and error callbacks take no action, and
 * ShouldShowNotification returns true in every case.
 */
using System.Collections.Generic;
using PushNotification.Plugin;
using PushNotification.Plugin.Abstractions;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace vCloud.Utils.Dependencies
{
    public class CrossPushNotificationListener : IPushNotificationListener
    {
        public void OnMessage(IDictionary<string, object> parameters, DeviceType deviceType)
        {
        }

        public void OnMessage(JObject values, DeviceType deviceType)
        {
        }

        public void OnRegistered(string token, DeviceType deviceType)
        {
            // Each registration overwrites whatever token Session.AccessToken held before, so the
            // latest token reported by the plugin wins.
            Session.AccessToken = token;
        }
    

        public void OnUnregistered(DeviceType deviceType)
        {

        }

        public void OnError(string message, DeviceType deviceType)
        {

        }

        public bool ShouldShowNotification()
        {
            // Returns true unconditionally, with no check on message content or app state.
            return true;
        }
    }
}
