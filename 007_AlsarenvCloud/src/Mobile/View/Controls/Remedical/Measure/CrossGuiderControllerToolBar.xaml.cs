/*
 * Fills a toolbar with one button per controller item of a CrossGuiderControllerViewModel and
 * switches its layout between a row and a column as the screen status manager reports orientation
 * changes. The constructor subscribes to that manager, and Dispose removes the same handler.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical.Measure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CrossGuiderControllerToolBar : ContentView, IDisposable
    {
        private readonly IScreenStatusManager _screenStatusManager;

        public CrossGuiderControllerToolBar()
        {
            InitializeComponent();
            // The manager is kept in a field so Dispose can detach the handler from the same
            // instance that was subscribed to.
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
        }

        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            // Landscape stacks the buttons vertically at the start edge. Any other status centres
            // them in a horizontal row.
            if (e == ScreenStatus.LandScape)
            {
                HorizontalOptions = LayoutOptions.Start;
                ControllerLayout.Orientation = StackOrientation.Vertical;
            }
            else
            {
                HorizontalOptions = LayoutOptions.Center;
                ControllerLayout.Orientation = StackOrientation.Horizontal;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Clearing first makes each context change replace the buttons instead of adding more.
            // If the layout's context is not the expected view model, the toolbar stays empty.
            ControllerLayout.Children.Clear();
            if (ControllerLayout.BindingContext is CrossGuiderControllerViewModel viewModel)
            {
                foreach (var item in viewModel.ControllerItems)
                {
                    var button = new RightAngleBorderButton
                    {
                        WidthRequest = 70,
                        BindingContext = item,
                        Text = item.Name,
                        TextColor = AppManager.IsHtykService ? Color.FromHex("#0081A4") : Color.FromHex("#036EB8"),
                        BackgroundColor = Color.Transparent,
                        Command = item.SelectedCommand
                    };
                    // These bindings resolve against each button's own item, so later IsSelected
                    // or IsVisible changes on the item update that button.
                    var selectBinding = new Binding("IsSelected", BindingMode.OneWay);
                    var visibleBinding = new Binding("IsVisible", BindingMode.OneWay);
                    button.SetBinding(RightAngleBorderButton.IsSelectedProperty, selectBinding);
                    button.SetBinding(IsVisibleProperty, visibleBinding);
                    ControllerLayout.Children.Add(button);
                }
            }
        }

        public void Dispose()
        {
            _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
        }
    }
}
