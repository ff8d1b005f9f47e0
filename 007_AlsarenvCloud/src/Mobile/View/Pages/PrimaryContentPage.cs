/*
 * Base Xamarin.Forms page that shows itself as a modal over the application's main page and ties
 * its lifetime to a page view model. Assigning ViewModel rebinds BindingContext and moves the
 * ClosedRequest handler from the old view model to the new one. A ClosedRequest runs the
 * back-button path, which reports the pop to the UI manager and disposes the page. ShowPageAsync
 * pushes the page unless a page of the same type is already in the modal stack. PopPage and
 * ClearAllPages work on the shared modal stack rather than on this instance.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Mobile.View.Pages.Chat;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Pages
{
    public class PrimaryContentPage : ContentPage, IPage, IDisposable
    {
        private IPageViewModel _viewModel;

        /// <summary>
        /// Set to true when a close came from the view model's ClosedRequest; this class never
        /// resets it, and derived pages can read it.
        /// </summary>
        protected bool FromClosedRequest = false;

        public static readonly BindableProperty ContentColorProperty = BindableProperty.Create(nameof(ContentColor),
            typeof(Color), typeof(PrimaryContentPage), Color.White, BindingMode.OneWay);

        public Color ContentColor
        {
            get => (Color)GetValue(ContentColorProperty);
            set => SetValue(ContentColorProperty, value);
        }

        public static readonly BindableProperty IsSupportRotateProperty = BindableProperty.Create("IsSupportRotate",
          typeof(bool), typeof(PrimaryContentPage), false, BindingMode.OneWay);

        public bool IsSupportRotate
        {
            get => (bool)GetValue(IsSupportRotateProperty);
            set => SetValue(IsSupportRotateProperty, value);
        }

        protected PrimaryContentPage()
        {
            var _ = Content;
            // Assigning Content raises OnPropertyChanged, which paints the new Grid with
            // ContentColor, here still the default White.
            Content = new Grid();
            Effects.Add(Effect.Resolve("VCloud.SafeAreaPaddingEffect"));
        }
        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Only replacing Content triggers a repaint; changing ContentColor later does not
            // recolor content that is already set.
            if (propertyName == ContentProperty.PropertyName)
            {
                if (Content != null)
                    Content.BackgroundColor = ContentColor;
            }
            base.OnPropertyChanged(propertyName);
        }

        public IPageViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                // Reassigning the same view model returns here, so the ClosedRequest handler is
                // never attached twice.
                if (_viewModel == value)
                    return;
                // The unsubscribe has to run while _viewModel still holds the old value; after the
                // assignment it would detach from the new model and leave the old one subscribed.
                OnViewModelChanging();
                _viewModel = value;
                BindingContext = _viewModel;

                OnViewModelChanged();
            }
        }

        /// <summary>
        /// Overrides must call this base method, or the page never reacts to ClosedRequest.
        /// </summary>
        protected virtual void OnViewModelChanged()
        {
            if (ViewModel != null)
            {
                ViewModel.ClosedRequest += OnClosedRequest;
            }
        }

        private void OnViewModelChanging()
        {
            if (ViewModel != null)
            {
                ViewModel.ClosedRequest -= OnClosedRequest;
            }
        }

        /// <summary>
        /// A close requested by the view model goes through SendBackButtonPressed, so it takes the
        /// same path as a hardware back press: OnBackButtonPressed, then the UI manager pop, then
        /// Dispose.
        /// </summary>
        protected virtual void OnClosedRequest(object sender, EventArgs e)
        {
            FromClosedRequest = true;
            SendBackButtonPressed();
        }

        protected override bool OnBackButtonPressed()
        {
            var result = base.OnBackButtonPressed();
            // The topmost modal is reported as the popped page together with this page's view
            // model, and this page is disposed whatever base returned.
            var popPage = Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            uiManager.PopPage(this.ViewModel, popPage as IPage);
            Dispose();
            return result;
        }

        public async Task PopPage()
        {
            if (Application.Current.MainPage.Navigation.ModalStack.Any())
            {
                // This pops the topmost modal without animation, whichever page this instance is.
                // Only a PrimaryContentPage result is reported and disposed.
                var page = await Application.Current.MainPage.Navigation.PopModalAsync(false) as PrimaryContentPage;
                if (page == null) return;
                if (page.BindingContext is IPageViewModel viewModel)
                {
                    IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                    uiManager.PopPage(viewModel, page);
                }
                page.Dispose();
            }
        }

        public virtual async Task ShowPageAsync()
        {
            Logger.WriteLineDebug(" ShowPageAsync begin ");
            try
            {
                var pageStacks = Application.Current.MainPage.Navigation.ModalStack;
                var topPage = pageStacks.LastOrDefault();
                // repeatPage is the first page of the same type anywhere in the modal stack, not
                // only the top one.
                var repeatPage = pageStacks.FirstOrDefault(c => c.GetType() == GetType());
                if (repeatPage != null)
                {
                    // The same type is already on top, so this new instance is disposed and never
                    // shown.
                    if (topPage?.GetType() == this.GetType())
                    {
                        Logger.WriteLineInfo($"Current Page is {this.GetType()},Repeated clicks Dispose it");
                        Dispose();
                    }
                    else if (this.GetType() == typeof(ChatTablePage))
                    {
                        // This branch pops down to the existing ChatTablePage, and the new
                        // instance is neither pushed nor disposed. For example, the stack [Home,
                        // ChatTablePage, A, B] pops B, then A, and stops.
                        while (topPage?.GetType() != this.GetType())
                        {
                            await Application.Current.MainPage.Navigation.PopModalAsync(false);
                            // topPage still refers to the page that was just popped, so that page
                            // is reported and disposed.
                            if (topPage?.BindingContext is IPageViewModel viewModel)
                            {
                                IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                                uiManager.PopPage(viewModel, topPage as IPage);
                                if (topPage is PrimaryContentPage page)
                                {
                                    page.Dispose();
                                }
                            }
                            topPage = Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();
                        }
                    }
                    else
                    {
                        var uiManager = AppManager.Instance.GetManager<IUIManager>();
                        uiManager.ShowHintMessage(TranslateHelper.Translate("ReportPageNoRepeatOpened"));
                        Dispose();
                    }
                }
                else
                {
                    Logger.WriteLineDebug(" PushModalAsync begin ");
                    await Application.Current.MainPage.Navigation.PushModalAsync(this, true);
                    Logger.WriteLineDebug(" PushModalAsync end ");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show Page Error:{ex}");
            }
            Logger.WriteLineDebug(" ShowPageAsync end ");
        }
        public async Task ClearAllPages()
        {
            var closedPageCount = 0;
            // The loop pops while more than one modal remains. It may also pop a lone last modal,
            // but only if no PrimaryContentPage has been disposed yet. With three pages it pops
            // two and leaves the bottom one. With a single page it pops that page.
            while (Application.Current.MainPage.Navigation.ModalStack.Count > 1 || (closedPageCount == 0 && Application.Current.MainPage.Navigation.ModalStack.Count > 0))
            {
                var popPage = await Application.Current.MainPage.Navigation.PopModalAsync(false);
                if (popPage is PrimaryContentPage page)
                {
                    page.Dispose();
                    closedPageCount++;
                }
            }
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Pages popped here are not reported one by one through PopPage; the UI manager's
            // cache is cleared once at the end instead.
            uiManager.ClearCachePages();
        }

        public void ShowPage()
        {

        }

        /// <summary>
        /// Only the view model is disposed; the ClosedRequest handler stays attached and ViewModel
        /// keeps its reference.
        /// </summary>
        public virtual void Dispose()
        {
            ViewModel?.Dispose();
        }

        void IPage.SetOnwer(IPage onwerPage)
        {
        }
    }
}
