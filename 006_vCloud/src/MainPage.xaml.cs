/*
 * Shows the web player for the signed-in user: a grid holds a custom web view that loads a page
 * built from the auth info URLs, carrying the current session id. The page registers its web view
 * with VCloudHelper and listens for its site-load event to change the background colour. On iOS it
 * also places one shared AttachmentView, kept on VCloudHelper, over the web view and reuses it on
 * later instances of the page. A storage permission request starts from the constructor without
 * being awaited.
 */
using System;
using System.Linq;
using System.Text;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using vCloud.Controls;
using vCloud.Resources;
using vCloud.Utils;
using vCloud.Utils.Dependencies;
using vCloud.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace vCloud
{
    public partial class MainPage : ContentPage
    {
        private CustomWebView webView;
        private AttachmentView attachmentView;
        private Grid mainGrid;
        public MainPage()
        {
            InitializeComponent();
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            // This async call runs in the background; the rest of the constructor continues at
            // once.
            RequestStorageWritePermission();
            mainGrid = new Grid();
            webView = new CustomWebView();
            mainGrid.Children.Add(webView);
            Content = mainGrid;
            webView.Sid = Session.SessionID;
            // Dismisses any progress HUD that is still showing.
            DependencyService.Get<IProgressHUD>().Dismiss();
            VCloudHelper.Instance.MainWebView = webView;
            VCloudHelper.Instance.OnSiteLoad += Instance_OnSiteLoad;

            // Adds a trailing slash when missing, e.g. "x/y" (length 3, last slash at 1) becomes
            // "x/y/"; an empty URL gives -1 on both sides and is left unchanged. The shared auth
            // info is changed, so later readers see the slash too.
            if (VCloudHelper.Instance.AuthInfo.authInfo.ispUrl.LastIndexOf("/") != VCloudHelper.Instance.AuthInfo.authInfo.ispUrl.Length - 1)
            {
                VCloudHelper.Instance.AuthInfo.authInfo.ispUrl += "/";
            }

            webView.Uri = VCloudHelper.Instance.AuthInfo.authInfo.ispUrl + VCloudHelper.Instance.AuthInfo.authInfo.vcollabPlayerUrl + "index.html";
            GasConnect.Track_App_Event("", "");

            if (Device.RuntimePlatform == Device.iOS)
            {
                CreateAttachmentView();
            }

            SwipeGestureRecognizer leftSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            leftSwipe.Swiped += OnSwiped;

            SwipeGestureRecognizer rightSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            rightSwipe.Swiped += OnSwiped;

            webView.GestureRecognizers.Add(leftSwipe);
            webView.GestureRecognizers.Add(rightSwipe);
        }

        /// <summary>
        /// Builds the result one character at a time, replacing backslash and the control
        /// characters \n, \r, \b, \f and \t with their two-character escapes; e.g. a, newline, b
        /// turns into a, backslash, n, b. Because each input character is handled once, an added
        /// backslash is never escaped again.
        /// </summary>
        private string EscapeJavaScriptFunctionParameter(string param)
        {
            var chars = param.ToCharArray();
            var sb = new StringBuilder();
            for (int i = 0; i < chars.Length; i++)
            {
                switch (chars[i])
                {
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\b':
                        sb.Append("\\b");
                        break;
                    case '\f':
                        sb.Append("\\f");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    default:
                        sb.Append(chars[i]);
                        break;
                }
            }
            return sb.ToString();
        }

        private void OnSwiped(Object sender, SwipedEventArgs e)
        {
        }

        private void Instance_OnSiteLoad(object sender, EventArgs e)
        {
            BackgroundColor = Color.FromHex("#233644");
        }

        /// <summary>
        /// The attachment view is created once and then kept on VCloudHelper; it starts hidden,
        /// with the hiding posted to the main thread.
        /// </summary>
        void CreateAttachmentView()
        {
            if (VCloudHelper.Instance.AttachmentView == null)
            {
                attachmentView = new AttachmentView();
                attachmentView.VerticalOptions = LayoutOptions.Fill;
                attachmentView.HorizontalOptions = LayoutOptions.Fill;
                Device.BeginInvokeOnMainThread(() =>
                {
                    attachmentView.IsVisible = false;
                });
                mainGrid.Children.Add(attachmentView);
                VCloudHelper.Instance.AttachmentView = attachmentView;
            }
            else
            {
                attachmentView = VCloudHelper.Instance.AttachmentView;
                attachmentView.VerticalOptions = LayoutOptions.Fill;
                attachmentView.HorizontalOptions = LayoutOptions.Fill;
                Device.BeginInvokeOnMainThread(() =>
                {
                    attachmentView.IsVisible = false;
                });
                // A view can belong to only one layout, so the shared view is removed from the
                // grid of an earlier page before being added to this one.
                var oldLayout = attachmentView.Parent as Layout<View>;
                if (oldLayout != null)
                {
                    oldLayout.Children.Remove(attachmentView);
                }
                mainGrid.Children.Add(attachmentView);
            }
        }

        protected override void OnDisappearing()
        {
            DependencyService.Get<IProgressHUD>().Dismiss();
            base.OnDisappearing();
            GC.Collect();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Asks for storage access only when it is not already granted; any exception from the
        /// permission plugin is caught and dropped, so the page still loads.
        /// </summary>
        private async void RequestStorageWritePermission()
        {
            try
            {
                var storagePerms = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if (storagePerms != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                    var status = results[Permission.Storage];
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
