/*
 * Runs a Xamarin.Forms page that shows a measurement display and switches its grid between a
 * full-screen layout and a normal layout whenever the shared screen status manager reports a
 * change. The constructor subscribes to the screen status event, and binding-context changes
 * subscribe to the view model's PropertyChanged; Dispose removes both. Appearing and disappearing
 * turn the screen brightness lock and keyboard adjust mode on and off. A flag set on disappearing
 * lets the next appearance recreate the display channel if none exists. A successful save shows a
 * hint frame for one second.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using ZXing.Mobile;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlsarenDisplayPage : PrimaryContentPage
    {
        /// <summary>
        /// Obtained once from AppManager and subscribed in the constructor, so the page stays
        /// attached to it until Dispose unsubscribes.
        /// </summary>
        private readonly IScreenStatusManager _screenStatusManager;
        private MeasureDisplayPageViewModel _viewModel;
        /// <summary>
        /// False on the first appearance, so no channel check happens then; set by OnDisappearing
        /// and cleared by the next OnAppearing or by Dispose.
        /// </summary>
        private bool _needReOpen;

        public AlsarenDisplayPage()
        {
            InitializeComponent();

            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
        }

        /// <summary>
        /// Reads _viewModel, so it relies on a MeasureDisplayPageViewModel already being the
        /// binding context when the status changes.
        /// </summary>
        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            if (e == ScreenStatus.Full)
            {
                TitleBar.IsVisible = false;
                // Only the panel matching the current IsInComment value is toggled; the other
                // panel keeps whatever visibility it already had.
                if (_viewModel.FeaturesViewModel.IsInComment)
                    CommentsView.IsVisible = false;
                else
                    PatientView.IsVisible = false;

                // In full screen the display spans rows 0–3, and the features and measures views
                // move into column 2 beside it, spanning the same rows.
                DisplayView.SetValue(Grid.RowProperty, 0);
                DisplayView.SetValue(Grid.RowSpanProperty, 4);
                FeaturesView.SetValue(Grid.RowProperty, 0);
                FeaturesView.SetValue(Grid.RowSpanProperty, 4);
                FeaturesView.SetValue(Grid.ColumnProperty, 2);
                FeaturesView.SetValue(Grid.ColumnSpanProperty, 1);
                MeasuresView.SetValue(Grid.RowProperty, 0);
                MeasuresView.SetValue(Grid.RowSpanProperty, 4);
                MeasuresView.SetValue(Grid.ColumnProperty, 2);
                MeasuresView.SetValue(Grid.ColumnSpanProperty, 1);

                // Needs MeasureGrid to define at least four rows, because index 3 is addressed
                // directly.
                MeasureGrid.RowDefinitions[3].SetValue(RowDefinition.HeightProperty, GridLength.Auto);
            }
            else
            {
                TitleBar.IsVisible = true;
                if (_viewModel.FeaturesViewModel.IsInComment)
                    CommentsView.IsVisible = true;
                else
                    PatientView.IsVisible = true;

                DisplayView.SetValue(Grid.RowProperty, 1);
                DisplayView.SetValue(Grid.RowSpanProperty, 1);
                FeaturesView.SetValue(Grid.RowProperty, 2);
                FeaturesView.SetValue(Grid.RowSpanProperty, 1);
                FeaturesView.SetValue(Grid.ColumnProperty, 0);
                FeaturesView.SetValue(Grid.ColumnSpanProperty, 3);
                MeasuresView.SetValue(Grid.RowProperty, 2);
                MeasuresView.SetValue(Grid.RowSpanProperty, 1);
                MeasuresView.SetValue(Grid.ColumnProperty, 0);
                MeasuresView.SetValue(Grid.ColumnSpanProperty, 3);

                // Restores row 3 to a 0.45 star share of the proportional height.
                MeasureGrid.RowDefinitions[3].SetValue(RowDefinition.HeightProperty, new GridLength(0.45, GridUnitType.Star));
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The old view model is unhooked before being replaced, so its property changes no
            // longer drive this page.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            _viewModel = BindingContext as MeasureDisplayPageViewModel;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        protected override async void OnAppearing()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.LockScreenBright = true;
            platformManager.KeyboardHelper.SetInputMode(SoftInputMode.Adjust);

            _viewModel.IsHidden = false;
            base.OnAppearing();

            // Only after the page has disappeared once does it check for a lost display channel
            // and request a new one for the current exam data.
            if (_needReOpen)
            {
                _needReOpen = false;
                var displayManager = AppManager.Instance.GetManager<IDisplayChannelManager>();
                if (displayManager.CurrentDisplayChannel == null)
                {
                    Logger.WriteLineInfo($"ReSet CurrentDisplayChannel");
                    await displayManager.RequestCreateDisplayChannelAsync(_viewModel.CurrentExamData);
                }
            }
        }

        protected override void OnDisappearing()
        {
            _needReOpen = true;
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.LockScreenBright = false;
            platformManager.KeyboardHelper.SetInputMode(SoftInputMode.Nothing);
            // Leaving the page while in full screen returns the shared status to Normal, so the
            // next page does not start in full screen.
            if (_screenStatusManager.CurrentScreenStatus == ScreenStatus.Full)
            {
                _screenStatusManager.ChangeScreenStatus(ScreenStatus.Normal);
            }

            _viewModel.IsHidden = true;
            base.OnDisappearing();
        }

        /// <summary>
        /// Only a SaveSuccess change to true shows the hint; other properties and a change to false
        /// are ignored.
        /// </summary>
        private async void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MeasureDisplayPageViewModel.SaveSuccess))
            {
                if (_viewModel.SaveSuccess)
                {
                    HintFrame.IsVisible = true;
                    // If two saves land within one second, the first delay hides the frame early,
                    // after that first second.
                    await Task.Delay(TimeSpan.FromSeconds(1));
                    HintFrame.IsVisible = false;
                }
            }

        }

        protected override bool OnBackButtonPressed()
        {
            // Back first leaves full screen, then the base handling still runs and decides the
            // return value.
            if (_screenStatusManager.CurrentScreenStatus == ScreenStatus.Full)
            {
                _screenStatusManager.ChangeScreenStatus(ScreenStatus.Normal);
            }
            return base.OnBackButtonPressed();
        }

        public override void Dispose()
        {
            // Cleared so that no later appearance tries to recreate the display channel.
            _needReOpen = false;
            _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
            _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            FeaturesView.Dispose();
            MeasuresView.Dispose();
            CommentsView.Dispose();
            DisplayView.Dispose();
            base.Dispose();
        }
    }
}
