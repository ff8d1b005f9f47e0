/*
 * Shows an attachment in an AttachmentWebView that it builds and hosts, passing the address and
 * Sid on to that web view and showing download progress in a progress bar. Setting Uri shows the
 * view. Hiding it through IsVisible clears the web view's temp files. Close blanks the page. The
 * share button is enabled from the web view's Downloaded value.
 */
using System;
using System.IO;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using vCloud.Controls;
using vCloud.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace vCloud.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentView : ContentView, System.ComponentModel.INotifyPropertyChanged
    {
        public static readonly BindableProperty UriProperty =
                BindableProperty.Create("Uri", typeof(string), typeof(AttachmentView), defaultValue: default(string), defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty IsDownloadingProperty =
                BindableProperty.Create("IsDownloading", typeof(bool), typeof(AttachmentView), defaultValue: false, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty DownloadProgressProperty =
                BindableProperty.Create("DownloadProgress", typeof(double), typeof(AttachmentView), defaultValue: 0.2d, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty SidProperty =
                BindableProperty.Create("Sid", typeof(string), typeof(AttachmentView), defaultValue: default(string), defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Forwards each change both to the base notification and to the PropertyChanged event
        /// declared below, which hides the inherited one with new, so listeners on either event
        /// hear it.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                base.OnPropertyChanged(propertyName);
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private Controls.AttachmentWebView attachmentWebView;

        public string Uri
        {
            get
            {
                return (string)GetValue(UriProperty);
            }
            set
            {
                // The progress reset and the showing are queued on the main thread, so they may
                // run after the value has already reached the web view.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => MyProgressBar.Progress = 0);
                SetValue(UriProperty, value);
                attachmentWebView.Uri = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => IsVisible = true);
            }
        }

        /// <summary>
        /// Declared with new, so the temp-file cleanup runs only when IsVisible is set through an
        /// AttachmentView reference; setting it via a ContentView or VisualElement reference skips
        /// it.
        /// </summary>
        public new bool IsVisible
        {
            get { return base.IsVisible; }
            set
            {
                base.IsVisible = value;

                if (!value)
                {
                    attachmentWebView.DeleteTempFiles();
                }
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
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("IsDownloading"));
            }
        }

        public double DownloadProgress
        {
            get
            {
                return (double)GetValue(DownloadProgressProperty);
            }
            set
            {
                SetValue(DownloadProgressProperty, value);
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("DownloadProgress"));
                // The cast truncates, so 1.0 up to just below 2.0 hides the bar, 0.5 shows it, and
                // 0 or negative values leave its visibility as it was.
                if ((int)value == 1)
                {
                    MyProgressBar.IsVisible = false;
                }
                else
                    if (value > 0 && value < 1)
                {
                    MyProgressBar.IsVisible = true;
                }
            }
        }

        public string Sid
        {
            get { return (string)GetValue(SidProperty); }
            set
            {
                SetValue(AttachmentView.SidProperty, value);
                attachmentWebView.Sid = value;
            }

        }

        public void Close()
        {
            // Blanks the page first, then hides the view registered on VCloudHelper.Instance,
            // which is not necessarily this object.
            attachmentWebView.Uri = "about:blank";
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() => VCloudHelper.Instance.AttachmentView.IsVisible = false);
        }

        public AttachmentView()
        {
            // Bindings in the XAML resolve against this view's own properties; InitializeComponent
            // must run before the named elements AttachmentContainer and ShareButton are used.
            BindingContext = this;
            InitializeComponent();
            // The web view is built in code and exists only from here on, so the Uri, Sid and
            // IsVisible setters depend on the constructor having finished.
            attachmentWebView = new Controls.AttachmentWebView();
            AttachmentContainer.Children.Add(attachmentWebView);
            attachmentWebView.OnDownloadProgressChange += AttachmentWebView_OnDownloadProgressChange;
            ShareButton.SetBinding(IsEnabledProperty, new Binding("Downloaded", source: attachmentWebView));
        }

        void Handle_Clicked(object sender, System.EventArgs e)
        {
            Close();
        }
        void ShareButtonClicked(object sender, System.EventArgs e)
        {
            attachmentWebView.ShowActionDialog();
        }

        void AttachmentWebView_OnDownloadProgressChange(object sender, double progress)
        {
            // The web view's progress is scaled by 100 before it reaches the bar, so 0.5 becomes
            // 50; this path does not go through DownloadProgress.
            MyProgressBar.Progress = progress * 100;
        }

        public void GetSession()
        {
            // Hiding goes through the new IsVisible, which also deletes the web view's temp files,
            // but it is queued, so it may run after GetSession starts.
            Device.BeginInvokeOnMainThread(() =>  IsVisible = false);
            attachmentWebView.GetSession("");
        }
    }
}
