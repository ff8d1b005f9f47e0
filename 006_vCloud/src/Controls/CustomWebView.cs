/*
 * A plain View carrying bindable values for an address, a session id, a notification and a QR
 * code. ReloadLast and DispatchViewPaths only raise their events, passing this control and the
 * string on to subscribers; with no subscriber, neither does anything. RegisterAction keeps a
 * single callback until Cleanup clears it.
 */
using System;
using vCloud.Utils.Model;
using Xamarin.Forms;

namespace vCloud.Controls
{
    public class CustomWebView : View
    {
        /// <summary>
        /// Uri, Sid and Notification default to null, while QRCode defaults to an empty string.
        /// </summary>
        public static readonly BindableProperty UriProperty = BindableProperty.Create("Uri", typeof(string), typeof(CustomWebView), null, BindingMode.OneWay, null);
        public static readonly BindableProperty PlatformWebViewProperty = BindableProperty.Create("PlatformWebView", typeof(Object), typeof(CustomWebView), null, BindingMode.OneWay, null);
        public static readonly BindableProperty SidProperty = BindableProperty.Create("Sid", typeof(string), typeof(CustomWebView), null, BindingMode.OneWay, null);
        /// <summary>
        /// Notification comes from vCloud.Utils.Model and is stored by reference like any other
        /// bindable value.
        /// </summary>
        public static readonly BindableProperty NotificationProperty = BindableProperty.Create("Notification", typeof(Notification), typeof(CustomWebView), null, BindingMode.OneWay, null);
        public static readonly BindableProperty QRCodeProperty = BindableProperty.Create("QRCode", typeof(string), typeof(CustomWebView), string.Empty, BindingMode.OneWay, null);

        private Action<string> action;

        public string Uri
        {
            get
            {
                return (string)GetValue(UriProperty);
            }

            set
            {
                SetValue(UriProperty, value);
            }
        }

        public event EventHandler<string> ReloadLastEvent;

        /// <summary>
        /// Each subscriber gets newSID unchanged.
        /// </summary>
        public void ReloadLast(string newSID)
        {
            if (ReloadLastEvent != null)
            {
                ReloadLastEvent(this, newSID);
            }
        }

        public event EventHandler<string> DispatchViewPathsEvent;

        public void DispatchViewPaths(string viewPaths)
        {
            if (DispatchViewPathsEvent != null)
            {
                DispatchViewPathsEvent(this, viewPaths);
            }
        }

        public string Sid
        {
            get
            {
                return (string)GetValue(SidProperty);
            }
            set
            {
                SetValue(SidProperty, value);
            }
        }

        public Notification Notification
        {
            get
            {
                return (Notification)GetValue(NotificationProperty);
            }
            set
            {
                SetValue(NotificationProperty, value);
            }
        }

        public string QRCode
        {
            get
            {
                return (string)GetValue(QRCodeProperty);
            }
            set
            {
                SetValue(QRCodeProperty, value);
            }
        }

        public void RegisterAction(Action<string> callback)
        {
            // Replaces any earlier callback, so only the most recent registration is kept.
            action = callback;
        }

        public void Cleanup()
        {
            action = null;
        }

        public void Dismiss()
        {
        }
    }
}
