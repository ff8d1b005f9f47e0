/*
 * Shows a live video player with a loading spinner, an error layout and retry, rotate and close
 * buttons. Bindable properties push visibility and error-text changes onto named XAML elements
 * through static change callbacks. The first LiveVideoViewModelBase found in BindingContext is
 * kept, and its VideoStatusChanged event drives the spinner and error layout on the main thread.
 * Close or Dispose detaches that handler and forgets the view model, so a later binding context
 * can attach another one. Taps are raised as ViewTapped, and retry taps go to the view model
 * unless they come as a double click.
 */
using System;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LiveVideoView : IDisposable
	{
		/// <summary>
		/// Has no change callback, so setting it here only stores the value.
		/// </summary>
		public static readonly BindableProperty LiveUrlProperty =
			BindableProperty.Create(nameof(LiveUrl), typeof(string), typeof(LiveVideoView), string.Empty, BindingMode.TwoWay);

        public static readonly BindableProperty IsRotateButtonVisibleProperty = BindableProperty.Create(
            nameof(IsRotateButtonVisible), typeof(bool), typeof(LiveVideoView), false, BindingMode.TwoWay,
            propertyChanged: OnIsRotateButtonVisibleChanged);

        public static readonly BindableProperty IsOnTopProperty =
            BindableProperty.Create(nameof(IsOnTop), typeof(bool), typeof(LiveVideoView), false, BindingMode.TwoWay);

        /// <summary>
        /// The default is the key "LoadLiveFailed", not translated text, and the callback does not
        /// run for the default, so the constructor sets the label text itself.
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(
            nameof(ErrorText), typeof(string), typeof(LiveVideoView), "LoadLiveFailed", BindingMode.TwoWay,
            propertyChanged: OnErrorTextChanged);

        public static readonly BindableProperty IsSmallVideoViewProperty =
            BindableProperty.Create(nameof(IsSmallVideoView), typeof(bool), typeof(LiveVideoView), false,
                BindingMode.TwoWay);

        /// <summary>
        /// Sets the retry button's visibility directly, and also decides whether
        /// SetErrorLayoutVisible may show or hide that button.
        /// </summary>
        public static readonly BindableProperty IsRetryVisibleProperty = BindableProperty.Create(nameof(IsRetryVisible), typeof(bool), typeof(LiveVideoView), false,
			BindingMode.TwoWay, propertyChanged: OnRetryVisibleChanged);

        public static readonly BindableProperty IsCloseButtonVisibleProperty =
            BindableProperty.Create(nameof(IsCloseButtonVisible), typeof(bool), typeof(LiveVideoView), false,
                BindingMode.TwoWay, propertyChanged: OnIsCloseButtonVisibleChanged);

        public event EventHandler ViewTapped;

        public string LiveUrl
		{
			get => GetValue(LiveUrlProperty) as string;
			set => SetValue(LiveUrlProperty, value);
		}

        public bool IsRotateButtonVisible
        {
            get => (bool)GetValue(IsRotateButtonVisibleProperty);
            set => SetValue(IsRotateButtonVisibleProperty, value);
        }

        public bool IsCloseButtonVisible
        {
            get => (bool)GetValue(IsCloseButtonVisibleProperty);
            set => SetValue(IsCloseButtonVisibleProperty, value);
        }

        public bool IsOnTop
        {
            get => (bool)GetValue(IsOnTopProperty);
            set => SetValue(IsOnTopProperty, value);
        }

        public string ErrorText
        {
            get => GetValue(ErrorTextProperty) as string;
            set => SetValue(ErrorTextProperty, value);
        }

        public bool IsSmallVideoView
        {
            get => (bool)GetValue(IsSmallVideoViewProperty);
            set => SetValue(IsSmallVideoViewProperty, value);
        }

        public bool IsRetryVisible
        {
            get => (bool)GetValue(IsRetryVisibleProperty);
            set => SetValue(IsRetryVisibleProperty, value);
        }

        /// <summary>
        /// Drops repeated retry taps, so RetryPlay is not started twice by a double click.
        /// </summary>
        private readonly Utilities.ClickHelper _clickHelper = new Utilities.ClickHelper();

        /// <summary>
        /// Resolved once in the constructor; the close button reads it to choose between rotating
        /// and closing.
        /// </summary>
        private readonly IScreenStatusManager _screenStatusManager;

        /// <summary>
        /// Null until a matching binding context arrives, and again after UnregistEvent.
        /// </summary>
        private LiveVideoViewModelBase _liveViewModel;

        public LiveVideoView()
        {
            InitializeComponent();
            // Gives the label its translated default, because OnErrorTextChanged only runs once
            // ErrorText changes.
            Failedlabel.Text = TranslateHelper.Translate("LoadLiveFailed");

            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
        }

        protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

            // While a view model is held, later BindingContext changes are ignored, so the handler
            // is never subscribed twice or to a second view model.
            if (_liveViewModel == null)
            {
                _liveViewModel = BindingContext as LiveVideoViewModelBase;
                if (_liveViewModel != null)
                    _liveViewModel.VideoStatusChanged += OnVideoStatusChanged;
            }
        }

        /// <summary>
        /// Loading turns the spinner on and hides the error; Fail and Closed stop the spinner and
        /// show the error; Success clears both. Any other status changes nothing.
        /// </summary>
        private void OnVideoStatusChanged(object sender, ActivatorStatus e)
        {
            switch (e)
            {
                case ActivatorStatus.Loading:
                    {
                        SetVideoLoadingState(true, false);
                        break;
                    }
                case ActivatorStatus.Fail:
                case ActivatorStatus.Closed:
                    {
                        SetVideoLoadingState(false, true);
                        break;
                    }
                case ActivatorStatus.Success:
                    {
                        SetVideoLoadingState(false, false);
                        break;
                    }
            }
        }

        void SetVideoLoadingState(bool loading, bool failed)
        {
            // The status event may be raised off the UI thread, and the spinner and error layout
            // may only be changed on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                LoadingImage.IsRunning = loading;
                this.SetErrorLayoutVisible(failed);
            });
        }

        private static void OnIsRotateButtonVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is LiveVideoView view)
            {
                view.RotateButton.IsVisible = (bool)newValue;
            }
        }

        /// <summary>
        /// In landscape the button runs the view model's rotate command and leaves the player open;
        /// in any other status it closes the player and hides the view model.
        /// </summary>
        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            if (_screenStatusManager.CurrentScreenStatus == ScreenStatus.Landscape)
            {
                _liveViewModel.RotateCommand.Execute(null);
            }
            else
            {
                _liveViewModel.CloseVideoPlayer();
                _liveViewModel.IsVisible = false;
            }
        }

        private void OnVideoTapped(object sender, EventArgs e)
        {
            ViewTapped?.Invoke(this, EventArgs.Empty);
        }

        private static void OnErrorTextChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is LiveVideoView view)
            {
                // A null value falls back to the translated default, while an empty string is
                // shown as it is.
                view.Failedlabel.Text = newvalue as string ?? TranslateHelper.Translate("LoadLiveFailed");
            }
        }

        private static void OnRetryVisibleChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is LiveVideoView view)
            {
                view.RetryButton.IsVisible = (bool)newvalue;
            }
        }

        private static void OnIsCloseButtonVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is LiveVideoView view)
            {
                view.CloseButton.IsVisible = (bool)newValue;
            }
        }

        /// <summary>
        /// Does the same as Dispose; calling either more than once is harmless because
        /// UnregistEvent returns early once the view model is cleared.
        /// </summary>
        public void Close()
        {
            this.UnregistEvent();
        }

        public void Dispose()
        {
            UnregistEvent();
        }

        private void UnregistEvent()
        {
            if (_liveViewModel == null)
                return;

            _liveViewModel.VideoStatusChanged -= OnVideoStatusChanged;
            // Clearing the field lets OnBindingContextChanged attach a new view model later.
            _liveViewModel = null;
        }

        private void SetErrorLayoutVisible(bool isVisible)
        {
            ErrorLayout.IsVisible = isVisible;
            Failedlabel.IsVisible = isVisible;
            // The retry button follows the error layout only when IsRetryVisible is true;
            // otherwise it is left hidden by OnRetryVisibleChanged.
            if (this.IsRetryVisible)
            {
                RetryButton.IsVisible = isVisible;
            }
        }

        private void OnRetryClick(object sender, EventArgs e)
		{
			// A tap that ClickHelper reports as a double click is ignored.
			if (_clickHelper.IsDoubleClick())
			    return;

		    // The view model may be missing or already unregistered, in which case the tap does
		    // nothing.
		    _liveViewModel?.RetryPlay();
		}
    }
}
