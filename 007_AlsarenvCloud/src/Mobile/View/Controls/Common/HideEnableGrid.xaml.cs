/*
 * Hosts a live view in the grid's first column and lets the user collapse or expand it. The tap
 * grid and both buttons share one toggle, guarded by a lock and a click helper so that rapid
 * repeat taps are dropped. Setting IsButtonVisible resets the layout to expanded. Setting IsOnTop
 * moves the live view and decides whether its taps are passed on as LiveViewTapped. Dispose
 * detaches every handler and disposes the live view.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HideEnableGrid : Grid, IDisposable
    {
        /// <summary>
        /// Raised only while SetViewTop's subscription is active; SetViewBottom and Dispose remove
        /// it.
        /// </summary>
        public event EventHandler LiveViewTapped;
        public static readonly BindableProperty IsButtonVisibleProperty = BindableProperty.Create("IsButtonVisible", typeof(bool), typeof(HideEnableGrid), false, BindingMode.TwoWay, null, IsButtonVisiblePropertyChanged);
        public static readonly BindableProperty IsOnTopProperty = BindableProperty.Create("IsOnTop", typeof(bool), typeof(HideEnableGrid), false, BindingMode.TwoWay, null, OnIsOnTopPropertyChanged);



        public bool IsButtonVisible
        {
            get => (bool)GetValue(IsButtonVisibleProperty);
            set => SetValue(IsButtonVisibleProperty, value);
        }

        public bool IsOnTop
        {
            get => (bool)GetValue(IsOnTopProperty);
            set => SetValue(IsOnTopProperty, value);
        }

        /// <summary>
        /// Serializes the layout toggle and the ViewTapped subscription changes made by the public
        /// methods.
        /// </summary>
        private readonly object _locker = new object();

        private readonly ClickHelper _clickHelper = new ClickHelper();

        public HideEnableGrid()
        {
            InitializeComponent();
            // Every control starts hidden until IsButtonVisible is set to true.
            TapGrid.IsVisible = false;
            ExpandItem.IsVisible = false;
            RetractItem.IsVisible = false;
            // All three inputs share OnTapped, so the tap grid and either button flip the same
            // state.
            RetractItem.Click += OnTapped;
            ExpandItem.Click += OnTapped;
            TapGrid.Tapped += OnTapped;

        }
        /// <summary>
        /// RetractItem's visibility is the only state. If it is visible, column 0 shrinks to width
        /// 0 and the live view hides; otherwise the column returns to Star and the live view shows.
        /// </summary>
        private void OnTapped(object sender, EventArgs e)
        {
            lock (_locker)
            {
                // A tap the helper reports as a double click is logged and ignored before any
                // state changes.
                if (_clickHelper.IsDoubleClick())
                {
                    Logger.WriteLineInfo("Click too fast in HideGrid");
                    return;
                }
                if (RetractItem.IsVisible)
                {
                    RetractItem.IsVisible = false;
                    ExpandItem.IsVisible = true;
                    MainLiveView.IsVisible = false;
                    // A zero width collapses the column; hiding the live view alone would leave
                    // its space reserved.
                    ColumnDefinitions[0].Width = 0;
                }
                else
                {
                    RetractItem.IsVisible = true;
                    ExpandItem.IsVisible = false;
                    MainLiveView.IsVisible = true;
                    ColumnDefinitions[0].Width = GridLength.Star;
                }
            }
        }

        /// <summary>
        /// Every change resets the grid to the expanded layout; the new value only decides whether
        /// the tap grid and retract button show.
        /// </summary>
        private static void IsButtonVisiblePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var hideEnableGrid = bindable as HideEnableGrid;
            if (hideEnableGrid == null)
            {
                return;
            }
            // A value whose text isn't a boolean leaves the grid unchanged.
            if (!bool.TryParse(newvalue.ToString(), out bool isButtonVisible))
            {
                return;
            }
            hideEnableGrid.TapGrid.IsVisible = isButtonVisible;
            hideEnableGrid.RetractItem.IsVisible = isButtonVisible;
            hideEnableGrid.ExpandItem.IsVisible = false;
            // This runs even when the buttons are hidden, so the panel is never left collapsed
            // with no control to expand it.
            hideEnableGrid.MainLiveView.IsVisible = true;
            hideEnableGrid.ColumnDefinitions[0].Width = GridLength.Star;
        }

        private static void OnIsOnTopPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var hideEnableGrid = bindable as HideEnableGrid;
            if (hideEnableGrid == null)
            {
                return;
            }
            if (!bool.TryParse(newvalue.ToString(), out bool isOnTop))
            {
                return;
            }
            // A parsed true moves the panel to the top; false moves it to the bottom.
            if (isOnTop)
            {
                hideEnableGrid.SetViewTop();
            }
            else
            {
                hideEnableGrid.SetViewBottom();
            }
        }

        /// <summary>
        /// On top, the rotate button hides and taps on the live view are forwarded as
        /// LiveViewTapped.
        /// </summary>
        public void SetViewTop()
        {
            lock (_locker)
            {
                MainLiveView.IsOnTop = true;
                MainLiveView.IsRotateButtonVisible = false;
                // Removing first keeps a single subscription, so repeated calls raise LiveViewTapped
                // once per tap.
                MainLiveView.ViewTapped -= OnViewTapped;
                MainLiveView.ViewTapped += OnViewTapped;
            }
        }

        /// <summary>
        /// At the bottom, the rotate button shows and taps are no longer forwarded; removing a
        /// handler that was never added does nothing.
        /// </summary>
        public void SetViewBottom()
        {
            lock (_locker)
            {
                MainLiveView.IsOnTop = false;
                MainLiveView.IsRotateButtonVisible = true;
                MainLiveView.ViewTapped -= OnViewTapped;
            }
        }

        private void OnViewTapped(object sender, EventArgs e)
        {
            LiveViewTapped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unhooks the three toggle inputs and the live view tap before disposing the live view.
        /// </summary>
        public void Dispose()
        {
            RetractItem.Click -= OnTapped;
            ExpandItem.Click -= OnTapped;
            TapGrid.Tapped -= OnTapped;
            MainLiveView.ViewTapped -= OnViewTapped;
            MainLiveView.Dispose();
        }
    }
}
