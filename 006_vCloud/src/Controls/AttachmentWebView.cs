/*
 * A WebView that carries bindable values for an attachment's address, session id and download
 * state, and that passes requests out through events. GetSession, DeleteTempFiles and
 * ShowActionDialog each just raise their matching event, so any real work is done by whatever has
 * subscribed; if nothing has subscribed, the call does nothing. RegisterAction keeps a single
 * callback until Cleanup clears it.
 */
using System;
using Xamarin.Forms;

namespace vCloud.Controls
{
    public class AttachmentWebView : WebView
    {
        /// <summary>
        /// Uri starts as an empty string, while Sid starts as null, so code reading these should
        /// expect the two different empty states.
        /// </summary>
        public static readonly BindableProperty UriProperty = BindableProperty.Create("Uri", typeof(string), typeof(AttachmentWebView), string.Empty, BindingMode.OneWay, null);
        public static readonly BindableProperty DownloadedProperty = BindableProperty.Create("Downloaded", typeof(bool), typeof(AttachmentWebView), false, BindingMode.OneWay, null);

        public static readonly BindableProperty IsDownloadingProperty = BindableProperty.Create("IsDownloading", typeof(bool), typeof(AttachmentWebView), false, BindingMode.OneWay, null);
        /// <summary>
        /// DownloadProgress starts at 0.2 rather than zero until it is set.
        /// </summary>
        public static readonly BindableProperty DownloadProgressProperty = BindableProperty.Create("DownloadProgress", typeof(double), typeof(AttachmentWebView), 0.2, BindingMode.OneWay, null);
        /// <summary>
        /// PlatformWebView has no property wrapper here, so it is read and written only through
        /// GetValue and SetValue on this field.
        /// </summary>
        public static readonly BindableProperty PlatformWebViewProperty = BindableProperty.Create("PlatformWebView", typeof(Object), typeof(AttachmentWebView), null, BindingMode.OneWay, null);
        public static readonly BindableProperty SidProperty = BindableProperty.Create("Sid", typeof(string), typeof(AttachmentWebView), null, BindingMode.OneWay, null);

        /// <summary>
        /// Holds the callback from RegisterAction. A new registration replaces the old one, and
        /// Cleanup sets it back to null.
        /// </summary>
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

        public bool Downloaded
        {
            get
            {
                return (bool)GetValue(DownloadedProperty);
            }
            set
            {
                SetValue(DownloadedProperty, value);
            }
        }

        public bool IsDownloading
        {
            get
            {
                return (bool)GetValue(IsDownloadingProperty);
            }
            set
            {
                SetValue(IsDownloadingProperty, value);
            }
        }

        public double DownloadProgress
        {
            get
            {
                return (double)GetValue(DownloadProgressProperty);
            }
            // OnDownloadProgressChange fires only when this wrapper is used. A binding or a direct
            // SetValue on DownloadProgressProperty updates the value without raising the event.
            set
            {
                SetValue(DownloadProgressProperty, value);
                // The event is raised on every set, even when the value has not changed.
                if (OnDownloadProgressChange != null)
                {
                    OnDownloadProgressChange(this, value);
                }
            }
        }
        public event EventHandler<double> OnDownloadProgressChange;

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

        public event EventHandler<string> GetSessionEvent;

        /// <summary>
        /// Subscribers receive this control as sender and newSID, which is an empty string when the
        /// caller passes nothing.
        /// </summary>
        public void GetSession(string newSID = "")
        {
            if (GetSessionEvent != null)
            {
                GetSessionEvent(this, newSID);
            }
        }

        public void RegisterAction(Action<string> callback)
        {
            action = callback;
        }

        public event EventHandler DeleteTempFilesEvent;

        public void DeleteTempFiles()
        {
            if (DeleteTempFilesEvent != null)
            {
                DeleteTempFilesEvent(this, new EventArgs());
            }
        }

        public event EventHandler ShowActionDialogEvent;

        public void ShowActionDialog()
        {
            if (ShowActionDialogEvent != null)
            {
                ShowActionDialogEvent(this, new EventArgs());
            }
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
