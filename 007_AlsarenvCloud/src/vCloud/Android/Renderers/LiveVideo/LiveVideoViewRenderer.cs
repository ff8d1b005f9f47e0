/*
 * Hosts a live video player inside a black RelativeLayout that fills the LiveVideoView renderer.
 * Setting LiveUrl creates a VideoPlayerView on first use and switches its URL after that. The
 * bound ILiveVideoViewModel's VideoStatusChanged event tears the player down on Error or Closed
 * and returns the screen to portrait. Creating and removing the player and changing its z-order go
 * through the platform manager's MainDispatcher, and the renderer measures and lays out the
 * container itself so the container tracks the renderer's size.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Environment;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Xamarin.Forms.View;
using RelativeLayout = Android.Widget.RelativeLayout;

[assembly: ExportRenderer(typeof(Alsaren.vCloud.Mobile.View.Controls.Common.LiveVideoView),typeof(vCloud.Android.Renderers.LiveVideo.LiveVideoViewRenderer))]
namespace vCloud.Android.Renderers.LiveVideo
{
    public class LiveVideoViewRenderer : ViewRenderer
    {
        private RelativeLayout _relativeLayout;

        private VideoPlayerView _videoPlayerView;

        private LiveVideoView _control;

        /// <summary>
        /// Taken from the element's BindingContext when the element is attached; a later
        /// BindingContext change is not picked up here.
        /// </summary>
        private ILiveVideoViewModel _liveViewModel;

        private IPlatformManager _platformManager;
        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            // Detaches from the previous view model so a replaced element's status events stop
            // reaching this renderer.
            if (e.OldElement != null && _liveViewModel != null)
            {
                _liveViewModel.VideoStatusChanged -= OnVideoStatusChanged;
            }
            if (e.NewElement != null)
            {
                _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                _control = e.NewElement as LiveVideoView;

                _liveViewModel = e.NewElement.BindingContext as ILiveVideoViewModel;

                if (_liveViewModel!=null)
                {
                   _liveViewModel.VideoStatusChanged += OnVideoStatusChanged;
                }

                // The container is created once per new element and stays empty until a LiveUrl
                // arrives.
                _relativeLayout = new RelativeLayout(Context) {LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent),Background =new ColorDrawable(Color.Black.ToAndroid()) };
               
                AddView(_relativeLayout);

            }

        }

        private void OnVideoStatusChanged(object sender, Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.ActivatorStatus e)
        {
            switch (e)
            {
                // Only Error and Closed act; other statuses fall through with no effect.
                case ActivatorStatus.Error:
                case ActivatorStatus.Closed:
                    Logger.WriteLineInfo($"Status Changed,{e}");
                    CloseVideo();
                    break;
            }
        }

        private void CloseVideo()
        {
          
            RemoveVideoView();

            var manager = AppManager.Instance.GetManager<IScreenStatusManager>();

            // If the video was left in landscape, closing it restores portrait through the screen
            // status manager.
            if (manager.CurrentScreenStatus == ScreenStatus.Landscape)
            {
                manager.ChangeScreenStatus(ScreenStatus.Portrait);
            }
        }

        private void AddVideoView(string liveUrl)
        {
            Logger.WriteLineError($"AddVideoView Get LiveUrl {liveUrl}");
            // The first URL builds the player; later URLs reuse it through SwitchUrl instead of
            // rebuilding it.
            if (_videoPlayerView == null)
            {
                _videoPlayerView = new VideoPlayerView(Context, liveUrl, _liveViewModel);
                this.LayoutParameters= new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

                // When IsOnTop is set, the surface is drawn above the window and as a media
                // overlay, and this happens before the view is added to the layout.
                if (_control.IsOnTop)
                {
                    _videoPlayerView.SetZOrderOnTop(true);
                    _videoPlayerView.SetZOrderMediaOverlay(true);
                }

                _relativeLayout?.AddView(_videoPlayerView);

                // The cast depends on the player having just been added to the RelativeLayout,
                // which gives it RelativeLayout layout parameters.
                var param = (RelativeLayout.LayoutParams) _videoPlayerView.LayoutParameters;

                param.AddRule(LayoutRules.CenterInParent);

                // Scales the video to the renderer's current Width and Height; OnSizeChanged
                // repeats this when the size changes.
                _videoPlayerView?.SetVideoScaling(Width,Height);
            }
            else
            {
                _videoPlayerView.SwitchUrl(liveUrl);
            }
        }

        private void RemoveVideoView()
        {
            Logger.WriteLineInfo("Remove video view");
            // The layout is captured before dispatching so the queued work still sees it even if
            // Dispose sets _relativeLayout to null afterwards.
            var layout = _relativeLayout;
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // A child count of zero means no player was added, so there is nothing to close.
                if (layout?.ChildCount > 0)
                {
                    _videoPlayerView.CloseVideo();

                    _videoPlayerView.Dispose();
                    _videoPlayerView = null;
                    layout?.RemoveAllViews();
                }
            });
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == "LiveUrl")
            {
                // Blank or whitespace URLs are ignored, so clearing LiveUrl does not remove an
                // existing player.
                if (!string.IsNullOrWhiteSpace(_control.LiveUrl))
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        AddVideoView(_control.LiveUrl);
                    });
                }
            }

            if (e.PropertyName == "IsOnTop")
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    if (_videoPlayerView == null)return;
                    // The player is removed and re-added around the z-order change because a
                    // SurfaceView's z-order takes effect when it is attached to the window.
                    _relativeLayout?.RemoveView(_videoPlayerView);
                    if (_control.IsOnTop)
                    {
                        _videoPlayerView?.SetZOrderOnTop(true);
                    }
                    else
                    {
                        _videoPlayerView?.SetZOrderOnTop(false);
                    }
                    _relativeLayout?.AddView(_videoPlayerView);
                });
            }

            if (e.PropertyName == "IsVisible")
            {
                // Uses Gone rather than Invisible, so the hidden container also takes no layout
                // space; unlike the other handlers, this one runs on the calling thread.
                var status = _control.IsVisible ? ViewStates.Visible : ViewStates.Gone;

                _relativeLayout.Visibility = status;

                if (_videoPlayerView != null) _videoPlayerView.Visibility = status;

            }

        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            if (_relativeLayout != null)
            {
                _videoPlayerView?.SetVideoScaling(w, h);
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            // Measures the container exactly to the renderer's own size; for l=0, t=0, r=1080,
            // b=608 it is laid out at 0,0 with size 1080×608 in the renderer's local coordinates.
            var msw = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
            var msh = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);

            _relativeLayout?.Measure(msw, msh);
            _relativeLayout?.Layout(0, 0, r - l, b - t);
        }

        protected override void Dispose(bool disposing)
        {
            Logger.WriteLineInfo("Dispose");
            
            // Unsubscribing first keeps a late status event from running CloseVideo while the
            // renderer is being torn down.
            if (_liveViewModel!=null)
            {
                _liveViewModel.VideoStatusChanged -= OnVideoStatusChanged;
            }
            
            RemoveVideoView();
            _relativeLayout = null;
            base.Dispose(disposing);
        }

    }
}
