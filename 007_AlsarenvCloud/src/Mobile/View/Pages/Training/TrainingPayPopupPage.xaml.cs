/*
 * Shows a web page inside a popup and switches between the web view, a loading view and a
 * wait-for-payment grid as pages start and finish. The view model taken from the binding context
 * supplies a callback regex. A starting URL that matches it makes the page send a back-button
 * press on the main dispatcher. A count of finished loads decides when the web view is first
 * revealed.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Training
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainingPayPopupPage : PrimaryContentPage
    {
        /// <summary>
        /// Counts PageFinished events; outside iOS the first finished load never reveals the web
        /// view, only later ones do.
        /// </summary>
        private int _pageFinishedIndex = 0;
        private TrainingPayPopupViewModel _viewModel = null;

        public TrainingPayPopupPage()
        {
            InitializeComponent();
           
        }

        protected override void OnBindingContextChanged()
        {
            // A binding context of another type keeps any earlier view model, and the handlers are
            // attached on every context change.
            if (BindingContext is TrainingPayPopupViewModel viewModel)
            {
                this._viewModel = viewModel;
            }
            this.MyWebView.PageFinished += MyWebView_PageFinished;
            this.MyWebView.PageStarted += MyWebView_PageStarted;
            base.OnBindingContextChanged();
        }

        private bool UrlIsWebPage(string url)
        {
            url = url.Trim().ToLower();
            return url.StartsWith("http://") || url.StartsWith("https://") || url == "about:blank";
        }
        private void MyWebView_PageFinished(object sender, string url)
        {
            // Once the wait grid is showing, later web loads leave it in place.
            if (UrlIsWebPage(url) && !this.WaitPayGrid.IsVisible)
            {
                var platform = AppManager.Instance.GetManager<IPlatformManager>();
                // On Android, index 0 keeps the loading view, then index 1 shows the page.
                if (_pageFinishedIndex > 0 || platform.OSType == OSType.iOS)
                {
                    this.MyWebView.IsVisible = true;
                    this.LoadingView.IsVisible = false;
                    this.WaitPayGrid.IsVisible = false;
                }
            }
            else
            {
                this.MyWebView.IsVisible = false;
                this.LoadingView.IsVisible = false;
                this.WaitPayGrid.IsVisible = true;
            }
            _pageFinishedIndex++;
        }

        private void MyWebView_PageStarted(object sender, string url)
        {
            // A callback match is checked before the scheme test, against the trimmed URL in its
            // original case.
            if (this._viewModel != null && this._viewModel.CallbackRegex.IsMatch(url.Trim()))
            {
                var platform = AppManager.Instance.GetManager<IPlatformManager>();

                platform.MainDispatcher.Invoke(new Action(() =>
                {
                    this.SendBackButtonPressed();
                }));

            }
            else
            {
                if (UrlIsWebPage(url))
                {
                    this.MyWebView.IsVisible = false;
                    this.LoadingView.IsVisible = true;
                    this.WaitPayGrid.IsVisible = false;
                }
                else
                {
                    this.MyWebView.IsVisible = false;
                    this.LoadingView.IsVisible = false;
                    this.WaitPayGrid.IsVisible = true;
                }
            }

        }
    }
}
