using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Interop;
using System;
using System.ComponentModel;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Mobile.View.Pages.Training.Video;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers.Video
{
    /// <summary>
    /// Hosts the training video page in a WebView and links it to the app through a script bridge
    /// named jsBridge.
    /// </summary>
    public class HybridWebViewRenderer : ViewRenderer<HybridWebView, global::Android.Webkit.WebView>
    {
        Context _context;
        private IScreenStatusManager _screenStatusManager;
        private Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager _iPlatformManager;
        private HybridWebView _hybridWebView;
        private int _screenHeight;
        private int _statusbarheight;
        private float _density;
        private int _navigationBarHeight = 0;
        private bool _pause = false;
        public HybridWebViewRenderer(Context context) : base(context)
        {
            _context = context;
            // Enables remote debugging of web content in every WebView in the process, not just
            // this one; only in debug builds.
#if DEBUG
            global::Android.Webkit.WebView.SetWebContentsDebuggingEnabled(true);
#endif
        }

        protected override void OnElementChanged(ElementChangedEventArgs<HybridWebView> e)
        {
            base.OnElementChanged(e);
            // The WebView is built only once per renderer; later element changes reuse it.
            if (Control == null)
            {
                _iPlatformManager = AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>();
                var webView = new global::Android.Webkit.WebView(_context);
                // Lets the page start video playback without a tap.
                webView.Settings.MediaPlaybackRequiresUserGesture = false;
                // Lets the bundled file page read other local files, which the asset page relies
                // on.
                webView.Settings.AllowFileAccessFromFileURLs = true;
                // 是否支持縮放，默認true
                webView.Settings.BuiltInZoomControls = false; // 不支持縮放，全屏
                webView.Settings.LoadsImagesAutomatically = true;  // 支持自動加載圖片 
                webView.Settings.JavaScriptCanOpenWindowsAutomatically = false;
                webView.Settings.SetSupportZoom(false);
                webView.Settings.JavaScriptEnabled = true; // 支持js
                webView.Settings.DefaultTextEncodingName = "utf-8";
                webView.Settings.DisplayZoomControls = false;
                // The drawing cache is enabled and prebuilt before the view is handed to Forms.
                webView.DrawingCacheEnabled = true;
                webView.BuildDrawingCache(true);
                webView.BuildLayer();
                webView.ResumeTimers();
                SetNativeControl(webView);
                _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
                // This subscription is removed only in Dispose, so the renderer must be disposed
                // to stop it.
                _screenStatusManager.ScreenStatusChanged += _screenStatusManager_ScreenStatusChanged;
            }
            if (e.OldElement != null)
            {
                // The old bridge is removed before the new one is added under the same name.
                Control.RemoveJavascriptInterface("jsBridge");
                var hybridWebView = e.OldElement;
            }
            if (e.NewElement != null)
            {
                KeepScreenOn = true;

                // On a phone already in landscape, the screen status manager is moved to Landscape
                // so it matches the device.
                if (Xamarin.Forms.Device.Idiom == Xamarin.Forms.TargetIdiom.Phone)
                {
                    var mainActivity = (Activity)Xamarin.Forms.Forms.Context;
                    if (mainActivity.Resources.Configuration.Orientation == global::Android.Content.Res.Orientation.Landscape)
                    {
                        if (_screenStatusManager.CurrentScreenStatus == ScreenStatus.Portrait)
                        {
                            _screenStatusManager.ChangeScreenStatus(ScreenStatus.Landscape);
                        }
                    }
                }
                _hybridWebView = e.NewElement;
                // Screen metrics are measured only once, on the first element, and kept in dp.
                if (_screenHeight <= 0)
                {
                    DisplayMetrics dm = new DisplayMetrics();
                    ((Activity)Xamarin.Forms.Forms.Context).WindowManager.DefaultDisplay.GetMetrics(dm);
                    int width = dm.WidthPixels;
                    int height = dm.HeightPixels;
                    _density = dm.Density;
                    // Pixel sizes are divided by density to give dp, for example 1920 px at
                    // density 3 gives 640 dp.
                    int dpWidth = (int)(width / _density);
                    _screenHeight = (int)(height / _density);
                    var resourceId = ((Activity)Xamarin.Forms.Forms.Context).Resources.GetIdentifier("status_bar_height", "dimen", "android");
                    // The status bar height stays 0 when the system dimen is not found.
                    if (resourceId > 0)
                    {
                        var result = ((Activity)Xamarin.Forms.Forms.Context).Resources.GetDimensionPixelSize(resourceId);
                        _statusbarheight = (int)(result / _density);
                    }
                    _navigationBarHeight = GetNavigationBarHeight();
                }

                // The bridge is added before LoadUrl so the page can see jsBridge when its scripts
                // run.
                Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");
                Control.LoadUrl(string.Format($"file:///android_asset/Video/index.html"));
                Control.SystemUiVisibilityChange += Control_SystemUiVisibilityChange;

                var viewModel = _hybridWebView.BindingContext as VideoPlayerPageViewModel;
                if (viewModel != null)
                {
                    // These handlers are never removed, so the view model keeps a reference to
                    // this renderer.
                    viewModel.OnVideoPause += HandleVideoPause;
                    viewModel.OnVideoResume += HandleVideoResume;
                }
            }
        }

        /// <summary>
        /// In landscape, when the system bars come back, the page is told to reactivate the video.
        /// </summary>
        private void Control_SystemUiVisibilityChange(object sender, global::Android.Views.View.SystemUiVisibilityChangeEventArgs e)
        {
            if (_screenStatusManager.CurrentScreenStatus == ScreenStatus.Landscape)
            {
                if (e.Visibility == StatusBarVisibility.Visible)
                {
                    string js = string.Format("SetVideoActive();");
                    Control.EvaluateJavascript(js, null);
                }
            }
        }

        /// <summary>
        /// When the status returns to portrait, the page layout is reset and the navigation bar is
        /// shown on the main thread.
        /// </summary>
        private void _screenStatusManager_ScreenStatusChanged(object sender, ScreenStatus e)
        {
            if (_screenStatusManager.CurrentScreenStatus == ScreenStatus.Portrait)
            {
                _iPlatformManager.MainDispatcher.Invoke(() =>
                {
                    string js = string.Format("setPortrait();");
                    Control.EvaluateJavascript(js, null);
                    ShowNavigationBar();
                });
            }
        }

        private void ScreenSleepChanged()
        {
        }

        /// <summary>
        /// Dispose blanks the page and always returns the screen status to portrait, even when
        /// called from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Control.SystemUiVisibilityChange -= Control_SystemUiVisibilityChange;
                Control.LoadUrl("about:blank");
            }
            this.KeepScreenOn = false;
            _screenStatusManager.ChangeScreenStatus(ScreenStatus.Portrait);
            _screenStatusManager.ScreenStatusChanged -= _screenStatusManager_ScreenStatusChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only hiding is handled; passing true does nothing.
        /// </summary>
        internal void SetStatusbarChanged(bool isShow)
        {
            _iPlatformManager.MainDispatcher.Invoke(() =>
            {
                if (!isShow)
                {
                    // SDK 19 is the first level with immersive fullscreen flags.
                    if ((int)Build.VERSION.SdkInt >= 19)
                    {
                        ((Activity)Xamarin.Forms.Forms.Context).Window.DecorView.SystemUiVisibility = HideBarUiOptions();
                    }
                }
            });
        }

        /// <summary>
        /// Combines the flags for a fullscreen layout with the status and navigation bars hidden.
        /// </summary>
        private StatusBarVisibility HideBarUiOptions()
        {
            int uiOptions = (int)SystemUiFlags.LayoutStable;
            uiOptions |= (int)SystemUiFlags.LayoutHideNavigation;
            uiOptions |= (int)SystemUiFlags.LayoutFullscreen;
            uiOptions |= (int)SystemUiFlags.HideNavigation;
            uiOptions |= (int)SystemUiFlags.Fullscreen;
            return (StatusBarVisibility)uiOptions;
        }
        private void ShowNavigationBar()
        {
            // Starting from LayoutStable alone already clears the other bits, so the later masks
            // only make the cleared flags explicit.
            if ((int)Build.VERSION.SdkInt >= 19)
            {
                int uiOptions = (int)(SystemUiFlags.LayoutStable); //此参数可以防止导航栏顶部和低栏的切换时不是迅速地显示出来，而是会慢慢的向屏幕中拉出来
                uiOptions &= ~(int)(SystemUiFlags.LayoutHideNavigation);
                uiOptions &= ~(int)(SystemUiFlags.LayoutFullscreen);
                uiOptions &= ~(int)(SystemUiFlags.HideNavigation);
                uiOptions &= ~(int)(SystemUiFlags.Fullscreen);
                ((Activity)Xamarin.Forms.Forms.Context).Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
            }
        }
        /// <summary>
        /// Toggles fullscreen: portrait goes to landscape with bars hidden on phones, and any other
        /// status goes back to portrait.
        /// </summary>
        internal void WebFullScreenChanged()
        {
            if (_screenStatusManager.CurrentScreenStatus == ScreenStatus.Portrait)
            {
                _iPlatformManager.MainDispatcher.Invoke(() =>
                {
                    string js = string.Format("setLandscape();");
                    Control.EvaluateJavascript(js, null);
                    if (Xamarin.Forms.Device.Idiom == Xamarin.Forms.TargetIdiom.Tablet)
                    {
                        string js2 = string.Format("setControlBarWhenFullscreen();");
                        Control.EvaluateJavascript(js2, null);
                    }
                });
                // The status changes after queueing the script, so the portrait handler does not
                // run on this path.
                _screenStatusManager.ChangeScreenStatus(ScreenStatus.Landscape);
                if (Xamarin.Forms.Device.Idiom == Xamarin.Forms.TargetIdiom.Phone)
                {
                    SetStatusbarChanged(false);
                }
            }
            else
            {
                _screenStatusManager.ChangeScreenStatus(ScreenStatus.Portrait);
                if (Xamarin.Forms.Device.Idiom == Xamarin.Forms.TargetIdiom.Tablet)
                {
                    _iPlatformManager.MainDispatcher.Invoke(() =>
                    {
                        string js2 = string.Format("setControlBarWhenNoFullscreen();");
                        Control.EvaluateJavascript(js2, null);
                    });
                }
            }
        }
        public string GetVideoUrl()
        {
            return _hybridWebView.VideoUrl;
        }
        public string GetTitle()
        {
            var viewModel = _hybridWebView.BindingContext as VideoPlayerPageViewModel;
            if (viewModel != null)
            {
                // Windows line breaks become HTML breaks so the page shows the lines; a null Title
                // would throw.
                var title = viewModel.Title.Replace("\r\n","<br/>");
                return title;
            }
            return string.Empty;
        }
        public string GetDescription()
        {
            var viewModel = _hybridWebView.BindingContext as VideoPlayerPageViewModel;
            if (viewModel != null)
            {
                var description = viewModel.Description.Replace("\r\n", "<br/>");
                return description;
            }
            return string.Empty;
        }
        public int GetScreenHeight()
        {
            return _screenHeight;
        }
        public int GetStatusBarHeight()
        {
            return _statusbarheight;
        }
        public int GetControlBarBottom()
        {
            int result = _navigationBarHeight;
            return result;
        }

        /// <summary>
        /// Returns the navigation bar height in dp, or 20 if the lookup fails.
        /// </summary>
        private int GetNavigationBarHeight()
        {
            try
            {
                var app = Xamarin.Forms.Forms.Context as MainActivity;
                var r = app.Resources;
                int resourceId = r.GetIdentifier("navigation_bar_height", "dimen", "android");
                int navigationBarHeight = r.GetDimensionPixelSize(resourceId);
                int width = (int)(navigationBarHeight / _density);
                return width;
            }
            catch (Exception ex)
            {
                return 20;
            }
        }

        private void HandleVideoPause(object sender, EventArgs args)
        {
            _iPlatformManager.MainDispatcher.Invoke(() =>
            {
                string js2 = string.Format("PauseVideo();");
                Control.EvaluateJavascript(js2, null);
            });
        }

        private void HandleVideoResume(object sender, EventArgs args)
        {
            _iPlatformManager.MainDispatcher.Invoke(() =>
            {
                string js2 = string.Format("ResumeVideo();");
                Control.EvaluateJavascript(js2, null);
            });
        }
    }

    /// <summary>
    /// Calls from page script arrive on a WebView thread; the renderer is held weakly so the bridge
    /// does not keep it alive.
    /// </summary>
    class JSBridge : Java.Lang.Object
    {
        readonly WeakReference<HybridWebViewRenderer> hybridWebViewRenderer;

        public JSBridge(HybridWebViewRenderer hybridRenderer)
        {
            hybridWebViewRenderer = new WeakReference<HybridWebViewRenderer>(hybridRenderer);
        }

        [JavascriptInterface]
        [Export("FullScreenAction")]
        public void FullScreenAction()
        {
            HybridWebViewRenderer hybridRenderer;
            // When the renderer has been collected, calls do nothing and getters return empty or
            // 0.
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                hybridRenderer.WebFullScreenChanged();
            }
        }
        [JavascriptInterface]
        [Export("HideNavigationBarAction")]
        public void HideNavigationBarAction()
        {
            HybridWebViewRenderer hybridRenderer;
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                hybridRenderer.SetStatusbarChanged(false);
            }
        }

        [JavascriptInterface]
        [Export("GetVideoUrl")]
        public string GetVideoUrl()
        {
            HybridWebViewRenderer hybridRenderer;
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                return hybridRenderer.GetVideoUrl();
            }
            return string.Empty;
        }
        [JavascriptInterface]
        [Export("GetTitle")]
        public string GetTitle()
        {
            HybridWebViewRenderer hybridRenderer;
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                return hybridRenderer.GetTitle();
            }
            return string.Empty;
        }
        [JavascriptInterface]
        [Export("GetDescription")]
        public string GetDescription()
        {
            HybridWebViewRenderer hybridRenderer;
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                return hybridRenderer.GetDescription();
            }
            return string.Empty;
        }
        [JavascriptInterface]
        [Export("GetScreenHeight")]
        public int GetScreenHeight()
        {
            HybridWebViewRenderer hybridRenderer;
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                return hybridRenderer.GetScreenHeight();
            }
            return 0;
        }
        [JavascriptInterface]
        [Export("GetStatusBarHeight")]
        public int GetStatusBarHeight()
        {
            HybridWebViewRenderer hybridRenderer;
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                return hybridRenderer.GetStatusBarHeight();
            }
            return 0;
        }
        [JavascriptInterface]
        [Export("GetControlBarBottom")]
        public int GetControlBarBottom()
        {
            HybridWebViewRenderer hybridRenderer;
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out hybridRenderer))
            {
                return hybridRenderer.GetControlBarBottom();
            }
            return 0;
        }

        [JavascriptInterface]
        [Export("ShowToast")]
        public void ShowToast(string message)
        {
            Toast.MakeText(Xamarin.Forms.Forms.Context, message, ToastLength.Short).Show();
        }
    }
}
