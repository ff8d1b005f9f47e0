// Stands in for the PushNotification.Plugin package (CrossPushNotification, IPushNotificationListener): this machine
// has no push service; Register gives the device a token and tells the listener, as the service would.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using PushNotification.Plugin.Abstractions;

namespace PushNotification.Plugin.Abstractions
{
    public enum DeviceType { Android, iOS, WindowsPhone, Windows }

    public interface IPushNotificationListener
    {
        void OnMessage(IDictionary<string, object> parameters, DeviceType deviceType);
        void OnMessage(JObject values, DeviceType deviceType);
        void OnRegistered(string token, DeviceType deviceType);
        void OnUnregistered(DeviceType deviceType);
        void OnError(string message, DeviceType deviceType);
        bool ShouldShowNotification();
    }
}

namespace PushNotification.Plugin
{
    public static class CrossPushNotification
    {
        public static IPushNotificationListener Listener { get; set; }
        public static PushNotificationImplementation Current { get; } = new PushNotificationImplementation();
    }

    public class PushNotificationImplementation
    {
        public string Token { get; private set; }

        public void Register()
        {
            Token = Token ?? Guid.NewGuid().ToString("N");
            CrossPushNotification.Listener?.OnRegistered(Token, DeviceType.iOS);
        }
    }
}
