/*
 * Switches a six-button measurement toolbar between a narrow vertical strip and a full-width
 * horizontal bar whenever the shared screen-status manager reports a change. The constructor looks
 * up that manager through AppManager and subscribes to its ScreenStatusChanged event. Each event
 * reassigns every button's grid cell and text visibility, the grid's size request and the
 * background colour. Until the first event arrives, the layout is whatever InitializeComponent
 * built. Dispose must be called when the view is discarded, since the long-lived manager otherwise
 * keeps a reference to it through the handler.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.Utilities.Converts;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasureButtonsView : ContentView, IDisposable
    {
        /// <summary>
        /// Kept so that Dispose can unsubscribe the same handler from the same manager instance it
        /// was attached to.
        /// </summary>
        private readonly IScreenStatusManager _screenStatusManager;
        public MeasureButtonsView()
        {
            InitializeComponent();
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            // Subscribing after InitializeComponent ensures that the named grid and buttons the
            // handler touches already exist when an event fires.
            _screenStatusManager.ScreenStatusChanged += OnScreenStatusChanged;
        }

        public void Dispose()
        {
            _screenStatusManager.ScreenStatusChanged -= OnScreenStatusChanged;
        }

        /// <summary>
        /// Any status other than Compress falls through to the horizontal layout, so a new enum
        /// value would also get the wide bar.
        /// </summary>
        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            if (e == ScreenStatus.Compress)
            {
                BackgroundColor = Color.Transparent;
                // The compressed strip is fixed at 48 wide, and -1 clears the height request so
                // the parent layout sizes it; the wide branch swaps these two.
                ButtonsGrid.WidthRequest = 48;
                ButtonsGrid.HeightRequest = -1;
                LineButton.SetValue(Grid.ColumnProperty, 0);
                // In compressed mode each button spans all six columns and takes its own row, from
                // 0 for LineButton to 5 for ExitButton, so they stack top to bottom.
                LineButton.SetValue(Grid.ColumnSpanProperty, 6);
                LineButton.SetValue(Grid.RowProperty, 0);
                LineButton.SetValue(Grid.RowSpanProperty, 1);
                // Labels are hidden in the narrow strip and shown again in the wide bar.
                LineButton.TextVisible = false;
                AreaButton.SetValue(Grid.ColumnProperty, 0);
                AreaButton.SetValue(Grid.ColumnSpanProperty, 6);
                AreaButton.SetValue(Grid.RowProperty, 1);
                AreaButton.SetValue(Grid.RowSpanProperty, 1);
                AreaButton.TextVisible = false;
                UndoButton.SetValue(Grid.ColumnProperty, 0);
                UndoButton.SetValue(Grid.ColumnSpanProperty, 6);
                UndoButton.SetValue(Grid.RowProperty, 2);
                UndoButton.SetValue(Grid.RowSpanProperty, 1);
                UndoButton.TextVisible = false;
                ClearButton.SetValue(Grid.ColumnProperty, 0);
                ClearButton.SetValue(Grid.ColumnSpanProperty, 6);
                ClearButton.SetValue(Grid.RowProperty, 3);
                ClearButton.SetValue(Grid.RowSpanProperty, 1);
                ClearButton.TextVisible = false;
                SaveButton.SetValue(Grid.ColumnProperty, 0);
                SaveButton.SetValue(Grid.ColumnSpanProperty, 6);
                SaveButton.SetValue(Grid.RowProperty, 4);
                SaveButton.SetValue(Grid.RowSpanProperty, 1);
                SaveButton.TextVisible = false;
                ExitButton.SetValue(Grid.ColumnProperty, 0);
                ExitButton.SetValue(Grid.ColumnSpanProperty, 6);
                ExitButton.SetValue(Grid.RowProperty, 5);
                ExitButton.SetValue(Grid.RowSpanProperty, 1);
                ExitButton.TextVisible = false;
            }
            else
            {
                // The wide bar gets a solid grey background, while the compressed strip is
                // transparent.
                BackgroundColor = Color.FromHex("#A9A9A9");

                // A fixed 48 height with -1 width lets the bar stretch horizontally across its
                // container.
                ButtonsGrid.HeightRequest = 48;
                ButtonsGrid.WidthRequest = -1;
                //LineButton
                LineButton.SetValue(Grid.ColumnProperty, 0);
                LineButton.SetValue(Grid.ColumnSpanProperty, 1);
                LineButton.SetValue(Grid.RowProperty, 0);
                // The mirror of the compressed layout: each button spans all six rows and takes
                // its own column, from 0 to 5 in the same order, so they sit side by side.
                LineButton.SetValue(Grid.RowSpanProperty, 6);
                LineButton.TextVisible = true;
                //AreaBTN
                AreaButton.SetValue(Grid.ColumnProperty, 1);
                AreaButton.SetValue(Grid.ColumnSpanProperty, 1);
                AreaButton.SetValue(Grid.RowProperty, 0);
                AreaButton.SetValue(Grid.RowSpanProperty, 6);
                AreaButton.TextVisible = true;
                //UndoBTN
                UndoButton.SetValue(Grid.ColumnProperty, 2);
                UndoButton.SetValue(Grid.ColumnSpanProperty, 1);
                UndoButton.SetValue(Grid.RowProperty, 0);
                UndoButton.SetValue(Grid.RowSpanProperty, 6);
                UndoButton.TextVisible = true;
                //ClearBTN
                ClearButton.SetValue(Grid.ColumnProperty, 3);
                ClearButton.SetValue(Grid.ColumnSpanProperty, 1);
                ClearButton.SetValue(Grid.RowProperty, 0);
                ClearButton.SetValue(Grid.RowSpanProperty, 6);
                ClearButton.TextVisible = true;
                //SaveBTN
                SaveButton.SetValue(Grid.ColumnProperty, 4);
                SaveButton.SetValue(Grid.ColumnSpanProperty, 1);
                SaveButton.SetValue(Grid.RowProperty, 0);
                SaveButton.SetValue(Grid.RowSpanProperty, 6);
                SaveButton.TextVisible = true;
                //ExitBut
                ExitButton.SetValue(Grid.ColumnProperty, 5);
                ExitButton.SetValue(Grid.ColumnSpanProperty, 1);
                ExitButton.SetValue(Grid.RowProperty, 0);
                ExitButton.SetValue(Grid.RowSpanProperty, 6);
                ExitButton.TextVisible = true;
            }
        }
    }
}
