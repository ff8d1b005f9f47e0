/*
 * Shows and dismisses one HUD dialog at a time on Android. The dialog can be a spinner or
 * text-only status, a progress wheel, a success, error or custom image, or a loading screen whose
 * cancel button appears after a delay. The public Show methods route into ShowStatus,
 * ShowProgress, showImage or SetupCustomDialog, which build their views (through SetupDialog or
 * directly) and keep the dialog in CurrentDialog. Which of _statusObj, _progressWheel or
 * _imageView is non-null tells what kind of dialog is up, so ShowProgress and showImage can update
 * a dialog of their own kind in place and dismiss any other kind first. DismissCurrent does the
 * teardown: it signals _waitDismiss so pending timeout tasks stand down, then hides the dialog and
 * clears the shared fields on the UI thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using vCloud.Utils.CustomControls;
using Color = Android.Graphics.Color;

namespace vCloud.Droid.CustomRenderer
{
    public class CustomAndHUD : AndroidHUD.AndHUD
    {
        /// <summary>
        /// Set by DismissCurrent while a dismissal is pending and reset once it completes. Timeout
        /// tasks wait on it, so they skip their own dismissal if the dialog was dismissed first.
        /// </summary>
        private ManualResetEvent _waitDismiss = new ManualResetEvent(false);
        /// <summary>
        /// Guards the checks and replacement of CurrentDialog shared by the Show methods, the
        /// timeout tasks and DismissCurrent.
        /// </summary>
        private readonly object _dialogLock = new object();
        /// <summary>
        /// The dialog now showing, or null; the dismiss action in DismissCurrent sets it back to
        /// null.
        /// </summary>
        public Dialog CurrentDialog { get; private set; }
        /// <summary>
        /// Non-null only while a ShowProgress dialog is up, which is what lets ShowProgress update
        /// it instead of rebuilding it.
        /// </summary>
        private AndroidHUD.ProgressWheel _progressWheel;
        private TextView _statusText;
        private ImageView _imageView;
        /// <summary>
        /// Marker object with no data: non-null only while a ShowStatus dialog is showing.
        /// </summary>
        private object _statusObj;

        private static CustomAndHUD _shared;

        /// <summary>
        /// Created on first access; every caller going through Shared works on the same dialog and
        /// fields.
        /// </summary>
        public static CustomAndHUD Shared
        {
            get
            {
                if (_shared == null)
                    _shared = new CustomAndHUD();

                return _shared;
            }
        }

        /// <summary>
        /// Picks the dialog kind from progress: 0 or above shows the progress wheel, while the
        /// default -1 or any negative value shows the spinner status. For example, Show(ctx,
        /// "Saving", 30) goes to ShowProgress, and Show(ctx, "Saving") goes to ShowStatus with the
        /// spinner on. The centered flag only matters on the spinner path.
        /// </summary>
        public void Show(Context context, string status = null, int progress = -1,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, bool centered = true, Action cancelCallback = null)
        {
            if (progress >= 0)
            {
                ShowProgress(context, progress, status, maskType, timeout, clickCallback, cancelCallback);
                return;
            }

            ShowStatus(context, true, status, maskType, timeout, clickCallback, centered, cancelCallback);
        }

        /// <summary>
        /// State for the cancellable loading dialog: the timer that reveals the cancel controls,
        /// the callback to run on cancel, and the button wired to CancelButton_ClickHandler.
        /// </summary>
        private TimerCallback _timerCallback;
        private Timer _timer;
        private Action _cancellingMethod;
        private Button _cancelButton;

        /// <summary>
        /// Shows a non-cancelable spinner whose message and cancel button stay invisible until
        /// cancellationMessageDelay milliseconds have passed. Pressing the button runs
        /// cancelCallback and then dismisses.
        /// </summary>
        public void ShowCancellableLoading(Context context, string status, string cancellationMessage, uint cancellationMessageDelay,
                string cancelButtonLabel, Action cancelCallback = null)
        {
            SetupCustomDialog(context, status, cancellationMessage, cancellationMessageDelay, cancelButtonLabel, cancelCallback);
        }

        /// <summary>
        /// Success and error variants load the library's fixed status drawables and hand them to
        /// showImage.
        /// </summary>
        public void ShowSuccess(Context context, string status = null,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            showImage(context, context.Resources.GetDrawable(AndroidHUD.Resource.Drawable.ic_successstatus), status, maskType, timeout, clickCallback, cancelCallback);
        }

        public void ShowError(Context context, string status = null,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            showImage(context, context.Resources.GetDrawable(AndroidHUD.Resource.Drawable.ic_errorstatus), status, maskType, timeout, clickCallback, cancelCallback);
        }

        /// <summary>
        /// Same as ShowSuccess except that status has no default.
        /// </summary>
        public void ShowSuccessWithStatus(Context context, string status,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            showImage(context, context.Resources.GetDrawable(AndroidHUD.Resource.Drawable.ic_successstatus), status, maskType, timeout, clickCallback, cancelCallback);
        }

        public void ShowErrorWithStatus(Context context, string status,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            showImage(context, context.Resources.GetDrawable(AndroidHUD.Resource.Drawable.ic_errorstatus), status, maskType, timeout, clickCallback, cancelCallback);
        }

        /// <summary>
        /// Resolves the resource id to a drawable through the context's resources before handing it
        /// to showImage.
        /// </summary>
        public void ShowImage(Context context, int drawableResourceId, string status = null,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            showImage(context, context.Resources.GetDrawable(drawableResourceId), status, maskType, timeout, clickCallback, cancelCallback);
        }

        public void ShowImage(Context context, Drawable drawable, string status = null,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            showImage(context, drawable, status, maskType, timeout, clickCallback, cancelCallback);
        }

        /// <summary>
        /// Text-only status: spinner false makes ShowStatus hide the progress bar, and centered
        /// false moves the box to the bottom of the screen.
        /// </summary>
        public void ShowToast(Context context, string status,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, bool centered = true, Action clickCallback = null, Action cancelCallback = null)
        {
            ShowStatus(context, false, status, maskType, timeout, clickCallback, centered, cancelCallback);
        }

        /// <summary>
        /// Removes whatever HUD dialog is showing. The context is only used to reach a UI thread
        /// when no synchronization context exists.
        /// </summary>
        public void Dismiss(Context context = null)
        {
            DismissCurrent(context);
        }

        /// <summary>
        /// Builds the cancellable loading dialog by hand rather than through SetupDialog: a
        /// vertical, centered layout holding the loading view, a hidden message and a hidden cancel
        /// button. Any current dialog is dismissed first, and the back button cannot close this
        /// one.
        /// </summary>
        private void SetupCustomDialog(Context context,
            string status = null,
            string cancellationMessage = null,
            uint cancellationMessageDelay = 20000,
            string cancelButtonLabel = "İptal",
            Action cancelCallback = null)
        {
            DismissCurrent(context);

            CurrentDialog = new Dialog(context);
            CurrentDialog.SetCancelable(false);

            var dialogLayout = new LinearLayout(context) { Orientation = Orientation.Vertical };
            dialogLayout.SetGravity(GravityFlags.CenterVertical | GravityFlags.CenterHorizontal);
            var layoutGroup = dialogLayout as ViewGroup;

            // A null label falls back to the same text as the parameter's default value.
            _cancelButton = new Button(context) { Text = cancelButtonLabel ?? "İptal" };
            _cancelButton.Click += CancelButton_ClickHandler;
            _cancelButton.SetShadowLayer(2, 1, 1, Color.Black);

            GradientDrawable shape = new GradientDrawable();
            shape.SetCornerRadius(8);
            shape.SetColor(Color.ParseColor("#12a3ff"));
            _cancelButton.SetBackgroundDrawable(shape);
            _cancelButton.SetWidth(150);
            // Invisible rather than Gone, so the button's space is reserved and the layout does
            // not shift when the timer reveals it.
            _cancelButton.Visibility = ViewStates.Invisible;


            var cancellationMessageTextView = new TextView(context);
            cancellationMessageTextView.TextAlignment = TextAlignment.Center;

            // Only null is replaced by the built-in default text; an empty string is kept as it
            // is.
            if (cancellationMessage == null)
                cancellationMessageTextView.Text = "İşlemin tamamlanması zaman alacaktır. Beklemeye devam edebilir ya da işlemi şimdi sonlandırabilirsiniz.";
            else
                cancellationMessageTextView.Text = cancellationMessage;
            cancellationMessageTextView.Visibility = ViewStates.Invisible;

            // Reuses the library's spinner layout; its status text is removed from the layout
            // (Gone) when status is null.
            var loadingWheelView = LayoutInflater.From(context).Inflate(AndroidHUD.Resource.Layout.loading, null);
            var statusTextView = loadingWheelView.FindViewById<TextView>(AndroidHUD.Resource.Id.textViewStatus);
            if (status == null)
                statusTextView.Visibility = ViewStates.Gone;
            else
            {
                statusTextView.Visibility = ViewStates.Visible;
                statusTextView.Text = status;
            }

            // tvparams gives the message and the button a 20-pixel margin on every side; the
            // loading view gets no margin.
            var tvparams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            tvparams.SetMargins(20, 20, 20, 20);

            LinearLayout.LayoutParams layoutparams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
            layoutGroup.AddView(loadingWheelView, layoutparams);
            layoutGroup.AddView(cancellationMessageTextView, tvparams);
            layoutGroup.AddView(_cancelButton, tvparams);

            CurrentDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            CurrentDialog.Window.RequestFeature(WindowFeatures.NoTitle);
            CurrentDialog.SetContentView(dialogLayout);
            CurrentDialog.Show();

            // Kept in a field because the click handler, not this method, invokes the callback.
            // The button is copied to a local so the timer callback touches the instance built
            // here.
            _cancellingMethod = cancelCallback;
            var cancelButton = _cancelButton;

            // Runs on a thread-pool thread once the delay elapses. It posts the visibility change
            // to the message view's UI thread, then disposes the timer so it stops after this
            // first firing. Exceptions are caught and ignored.
            _timerCallback = new TimerCallback((o) =>
            {
                try
                {
                    cancellationMessageTextView.Post(() =>
                    {
                        cancellationMessageTextView.Visibility = ViewStates.Visible;
                        cancelButton.Visibility = ViewStates.Visible;
                    });

                    _timer.Dispose();
                }
                catch (Exception)
                {
                }
            });

            // The delay is in milliseconds, so 20000 reveals the controls after 20 seconds.
            // DismissCurrent disposes this timer, so dismissing earlier stops the reveal.
            _timer = new Timer(_timerCallback, null, cancellationMessageDelay, 1000);
        }

        /// <summary>
        /// Runs the stored cancel callback, if any, before dismissing, so the callback still sees
        /// the dialog as current.
        /// </summary>
        private void CancelButton_ClickHandler(object sender, EventArgs e)
        {
            if (_cancellingMethod != null)
                _cancellingMethod.Invoke();

            Dismiss();
        }

        /// <summary>
        /// Shows a status box from the library's loading layout, with or without the spinner. The
        /// view is built in SetupDialog's callback on the UI thread. A positive timeout starts a
        /// background wait that dismisses the dialog unless another dismissal signals first.
        /// </summary>
        private void ShowStatus(Context context, bool spinner, string status = null,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null,
                bool centered = true, Action cancelCallback = null)
        {
            // A missing timeout becomes zero, which means the dialog stays until it is dismissed
            // explicitly.
            if (!timeout.HasValue)
                timeout = TimeSpan.Zero;

            // Any current dialog, whatever its kind, is dismissed before a status is shown.
            DismissCurrent(context);

            if (CurrentDialog != null && _statusObj == null)
                DismissCurrent(context);  // trying to show status while another progress dialog is showing

            // Once that dismissal has run, CurrentDialog is null and a new dialog is built. The
            // else branch only changes the text of a dialog that is still present.
            lock (_dialogLock)
            {
                if (CurrentDialog == null)
                {
                    SetupDialog(context, maskType, cancelCallback, (cntxt, nifty, mask) =>
                    {
                        var view = LayoutInflater.From(context).Inflate(AndroidHUD.Resource.Layout.loading, null);
                        if (clickCallback != null)
                            view.Click += (sender, ev) => clickCallback();

                        // Marks this as a status dialog for the kind checks in the Show methods;
                        // DismissCurrent clears it.
                        _statusObj = new object();
                        _statusText = view.FindViewById<TextView>(AndroidHUD.Resource.Id.textViewStatus);

                        if (!spinner)
                        {
                            var progress = view.FindViewById<Android.Widget.ProgressBar>(AndroidHUD.Resource.Id.loadingProgressBar);
                            progress.Visibility = Android.Views.ViewStates.Gone;
                        }

                        // Only the Black mask keeps the layout's own background. Other masks get
                        // the dark rounded background, since SetupDialog removes the dim behind
                        // them.
                        if (maskType != AndroidHUD.MaskType.Black)
                            view.SetBackgroundResource(AndroidHUD.Resource.Drawable.roundedbgdark);

                        if (_statusText != null)
                        {
                            _statusText.Text = status ?? "";
                            // A null or empty status hides the text view instead of leaving an
                            // empty line.
                            _statusText.Visibility = string.IsNullOrEmpty(status) ? ViewStates.Gone : ViewStates.Visible;
                        }

                        // Anchors the window to the bottom, raised by 22 dp converted to pixels by
                        // DpToPx.
                        if (!centered)
                        {
                            nifty.Window.SetGravity(GravityFlags.Bottom);
                            WindowManagerLayoutParams wmlp = nifty.Window.Attributes;

                            wmlp.Y = DpToPx(context, 22);
                            nifty.Window.Attributes = wmlp;
                        }

                        return view;
                    });

                    if (timeout > TimeSpan.Zero)
                    {
                        // WaitOne returns true if DismissCurrent signals first, and then this task
                        // does nothing; otherwise it dismisses after the timeout. The continuation
                        // only logs a fault.
                        Task.Factory.StartNew(() =>
                        {
                            if (!_waitDismiss.WaitOne(timeout.Value))
                                DismissCurrent(context);
                        }).ContinueWith(ct =>
                        {
                            if (ct.Exception != null)
                                Android.Util.Log.Error("AndHUD", ct.Exception.ToString());
                        });
                    }
                }
                else
                {
                    // doing this on the GUI thread because we're most likely going to be
                    // trying to update text from a background thread
                    Application.SynchronizationContext.Send((a) =>
                    {
                        if (_statusText != null)
                            _statusText.Text = status ?? "";
                    }, null);
                }
            }
        }

        /// <summary>
        /// Scales dp by the screen's horizontal dpi over the default density of 160 and rounds to
        /// the nearest integer. For example, with Xdpi 320, 22 dp gives 22 * 2 = 44 pixels.
        /// </summary>
        private int DpToPx(Context context, int dp)
        {
            var displayMetrics = context.Resources.DisplayMetrics;
            return (int)Math.Round(dp * (displayMetrics.Xdpi / (int)DisplayMetricsDensity.Default));
        }

        /// <summary>
        /// Shows a progress wheel, or updates the wheel and text when a progress dialog is already
        /// up. A newly built wheel starts at 0; the progress argument is applied through the else
        /// branch on later calls.
        /// </summary>
        private void ShowProgress(Context context, int progress, string status = null,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            if (!timeout.HasValue)
                timeout = TimeSpan.Zero;

            if (CurrentDialog != null && _progressWheel == null)
                DismissCurrent(context);    // trying to show progress while a status dialog is already showing

            lock (_dialogLock)
            {
                if (CurrentDialog == null)
                {
                    SetupDialog(context, maskType, cancelCallback, (cntxt, ditto, mask) =>
                    {
                        var view = LayoutInflater.FromContext(context).Inflate(AndroidHUD.Resource.Layout.loadingprogress, null);
                        if (clickCallback != null)
                            view.Click += (sender, ev) => clickCallback();

                        _progressWheel = view.FindViewById<AndroidHUD.ProgressWheel>(AndroidHUD.Resource.Id.loadingProgressWheel);
                        _statusText = view.FindViewById<TextView>(AndroidHUD.Resource.Id.textViewStatus);

						if (maskType != AndroidHUD.MaskType.Black)
                            view.SetBackgroundResource(AndroidHUD.Resource.Drawable.roundedbgdark);

                        _progressWheel.SetProgress(0);

                        if (_statusText != null)
                        {
                            _statusText.Text = status ?? "";
                            _statusText.Visibility = string.IsNullOrEmpty(status) ? ViewStates.Gone : ViewStates.Visible;
                        }

                        return view;
                    });

                    if (timeout > TimeSpan.Zero)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            if (!_waitDismiss.WaitOne(timeout.Value))
                                DismissCurrent(context);
                        }).ContinueWith(ct =>
                        {
                            if (ct.Exception != null)
                                Android.Util.Log.Error("AndHUD", ct.Exception.ToString());
                        });
                    }
                }
                else
                {
                    // Send runs synchronously on the UI thread, so the caller blocks until the
                    // wheel and the text are updated.
                    Application.SynchronizationContext.Send((a) =>
                    {
                        _progressWheel.SetProgress(progress);
                        _statusText.Text = status ?? "";
                    }, null);
                }
            }
        }

        /// <summary>
        /// Shows an image with optional text. When an image dialog is already up, its image and
        /// text are replaced in place.
        /// </summary>
        private void showImage(Context context, Android.Graphics.Drawables.Drawable image, string status = null,
                AndroidHUD.MaskType maskType = AndroidHUD.MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            if (!timeout.HasValue)
                timeout = TimeSpan.Zero;

            if (CurrentDialog != null && _imageView == null)
                DismissCurrent(context);  // trying to show a success or error image while the progress or text is already showing

            lock (_dialogLock)
            {
                if (CurrentDialog == null)
                {
                    SetupDialog(context, maskType, cancelCallback, (cntxt, ditto, mask) =>
                    {
                        var view = LayoutInflater.FromContext(context).Inflate(AndroidHUD.Resource.Layout.loadingimage, null);
                        if (clickCallback != null)
                            view.Click += (sender, ev) => clickCallback();

                        _imageView = view.FindViewById<ImageView>(AndroidHUD.Resource.Id.loadingImage);
                        _statusText = view.FindViewById<TextView>(AndroidHUD.Resource.Id.textViewStatus);

                        if (maskType != AndroidHUD.MaskType.Black)
                            view.SetBackgroundResource(AndroidHUD.Resource.Drawable.roundedbgdark);

                        _imageView.SetImageDrawable(image);

                        if (_statusText != null)
                        {
                            _statusText.Text = status ?? "";
                            _statusText.Visibility = string.IsNullOrEmpty(status) ? ViewStates.Gone : ViewStates.Visible;
                        }

                        return view;
                    });

                    if (timeout > TimeSpan.Zero)
                    {
                        Task.Factory.StartNew(() =>
                        {
                            if (!_waitDismiss.WaitOne(timeout.Value))
                                DismissCurrent(context);
                        }).ContinueWith(ct =>
                        {
                            if (ct.Exception != null)
                                Android.Util.Log.Error("AndHUD", ct.Exception.ToString());
                        });
                    }
                }
                else
                {
                    Application.SynchronizationContext.Send((a) =>
                    { 
                        _imageView.SetImageDrawable(image);
                        _statusText.Text = status ?? "";
                    }, null);
                }
            }
        }

        /// <summary>
        /// Creates and shows the dialog on the UI thread through Send, calling customSetup to build
        /// the content view and, if it needs to, adjust the window. Black keeps the dimmed
        /// backdrop. Any other mask clears the dim, and None also makes the window not touch-modal,
        /// so touches outside the box reach the views behind it.
        /// </summary>
        private void SetupDialog(Context context, AndroidHUD.MaskType maskType, Action cancelCallback, Func<Context, Dialog, AndroidHUD.MaskType, View> customSetup)
        {
#pragma warning disable XA0002 // target SDK has a newer version that this class inherits from, so the direct virtual call will fail on older Android version, so it's recommended to run with SynchronizationContext
            Application.SynchronizationContext.Send((a) =>
            {
                CurrentDialog = new Dialog(context);
                CurrentDialog.RequestWindowFeature(1);

                if (maskType != AndroidHUD.MaskType.Black)
                    CurrentDialog.Window.ClearFlags(WindowManagerFlags.DimBehind);

                if (maskType == AndroidHUD.MaskType.None)
                    CurrentDialog.Window.SetFlags(WindowManagerFlags.NotTouchModal, WindowManagerFlags.NotTouchModal);

                CurrentDialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

                var customView = customSetup(context, CurrentDialog, maskType);

                CurrentDialog.SetContentView(customView);
                // Cancelling, for example with the back button, is enabled only when a cancel
                // callback exists. Cancelling dismisses the HUD first and then runs the callback.
                CurrentDialog.SetCancelable(cancelCallback != null);

                if (cancelCallback != null)
                {
                    CurrentDialog.CancelEvent += (sender, ev) =>
                    {
                        DismissCurrent(context);
                        cancelCallback();
                    };
                }

                CurrentDialog.Show();
            }, null);
#pragma warning restore XA0002
        }

        /// <summary>
        /// Captures the dismiss work under the lock but runs it after releasing the lock, so the
        /// UI-thread Send does not hold _dialogLock. Signalling _waitDismiss first lets pending
        /// timeout tasks stand down.
        /// </summary>
        private void DismissCurrent(Context context = null)
        {
            Action actionDismiss = null;
            lock (_dialogLock)
            {
                if (CurrentDialog != null)
                {
                    _waitDismiss.Set();

                    // If we don't do this then we can crash if you try to dismiss too quickly
                    actionDismiss = new Action(() =>
                    {
                        // A dismiss queued earlier may already have cleared the dialog.
                        if (CurrentDialog == null)
                        {
                            _waitDismiss.Reset();
                            return;
                        }

                        // Stops the cancellable dialog's reveal timer so it does not fire after
                        // teardown.
                        _timer?.Dispose();
                        CurrentDialog.Hide();
                        CurrentDialog.Dismiss();

                        // Make sure we clean up after ourselves
                        _statusText = null;
                        _statusObj = null;
                        _imageView = null;
                        _progressWheel = null;
                        CurrentDialog = null;

                        // Reset so the next dialog's timeout task waits again instead of returning
                        // at once.
                        _waitDismiss.Reset();
                    });
                }
            }

            // Nothing was showing, so there is no work to run.
            if (actionDismiss == null)
                return;

            // After SDK 23 this comes back null if called after the app has closed
            if (Application.SynchronizationContext != null)
                Application.SynchronizationContext.Send((a) => { actionDismiss(); }, null);
            else
            {
                // Fallback when there is no synchronization context. It runs on the UI thread of
                // the Activity that owns the dialog window, or else of the passed context if that
                // is an Activity; if neither is an Activity, nothing is dismissed.
                if (CurrentDialog != null && CurrentDialog.Window != null && CurrentDialog.Window.Context != null)
                {
                    var c = CurrentDialog.Window.Context as Activity;

                    if (c != null)
                    {
                        c.RunOnUiThread(actionDismiss);
                        return;
                    }
                }

                if (context != null)
                {
                    var c = context as Activity;

                    if (c != null)
                        c.RunOnUiThread(actionDismiss);
                }
            }
        }
    }
}
