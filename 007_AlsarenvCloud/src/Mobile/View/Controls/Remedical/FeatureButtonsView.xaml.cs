/*
 * Rearranges five action buttons inside ButtonsGrid whenever the app's screen status manager
 * reports a change, laying them out as a horizontal strip for portrait and a vertical strip
 * otherwise. The constructor subscribes to the manager's ScreenStatusChanged event,
 * OnScreenStatusChanged applies the layout, and Dispose removes the subscription. The layout
 * changes only when the event is raised, so until the first notification the arrangement declared
 * in the XAML stays in effect.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    using System;
    using Alsaren.vCloud.Common.Client.Managers;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Mobile.Utilities;
    using Alsaren.vCloud.Mobile.Utilities.Converts;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// FeatureButtonsView Remedical.xaml 的交互逻辑
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeatureButtonsView : ContentView, IDisposable
    {
        #region

        /// <summary>
        /// Fetched once from the application-wide AppManager in the constructor and used again in
        /// Dispose, so the same instance is both subscribed to and unsubscribed from.
        /// </summary>
        private readonly IScreenStatusManager _screenStatusManager;

        #endregion

        #region 构造函数

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureButtonsView"/> class.
        /// </summary>
        public FeatureButtonsView()
        {
            InitializeComponent();

            this._screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            // The manager holds a reference to this handler from here on, which keeps the view
            // reachable until Dispose runs.
            this._screenStatusManager.ScreenStatusChanged += this.OnScreenStatusChanged;
        }

      

        #endregion

        #region 释放事件

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            // Must be called when the view is discarded, otherwise the handler stays attached and
            // keeps repositioning buttons of a view no longer shown.
            this._screenStatusManager.ScreenStatusChanged -= this.OnScreenStatusChanged;
        }

        #endregion

        #region 横竖屏状态变化

        /// <summary>
        /// 横竖屏状态变化
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">横竖屏</param>
        private void OnScreenStatusChanged(object sender, ScreenStatus e)
        {
            // Only Portrait takes this branch; every other ScreenStatus value, not just landscape,
            // gets the vertical layout below.
            if (e == ScreenStatus.Portrait)
            {
                this.BackgroundColor = Color.FromHex("#A9A9A9");
                ButtonsGrid.HeightRequest = 48;
                // -1 is the Xamarin.Forms default meaning no requested size, so the strip is 48
                // high and as wide as its container allows.
                ButtonsGrid.WidthRequest = -1;
                // In portrait each button takes its own column, 0 to 4, and spans all five rows,
                // giving one row of buttons; for example SaveButton lands at column 1, row 0 with
                // row span 5.
                this.ReportButton.SetValue(Grid.ColumnProperty, 0);
                this.ReportButton.SetValue(Grid.ColumnSpanProperty, 1);
                this.ReportButton.SetValue(Grid.RowProperty, 0);
                this.ReportButton.SetValue(Grid.RowSpanProperty, 5);
                // Labels are shown only in portrait, where the wider strip leaves room for them.
                this.ReportButton.TextVisible = true;

                this.SaveButton.SetValue(Grid.ColumnProperty, 1);
                this.SaveButton.SetValue(Grid.ColumnSpanProperty, 1);
                this.SaveButton.SetValue(Grid.RowProperty, 0);
                this.SaveButton.SetValue(Grid.RowSpanProperty, 5);
                this.SaveButton.TextVisible = true;

                this.MeasureButton.SetValue(Grid.ColumnProperty, 2);
                this.MeasureButton.SetValue(Grid.ColumnSpanProperty, 1);
                this.MeasureButton.SetValue(Grid.RowProperty, 0);
                this.MeasureButton.SetValue(Grid.RowSpanProperty, 5);
                this.MeasureButton.TextVisible = true;

                this.CommentButton.SetValue(Grid.ColumnProperty, 3);
                this.CommentButton.SetValue(Grid.ColumnSpanProperty, 1);
                this.CommentButton.SetValue(Grid.RowProperty, 0);
                this.CommentButton.SetValue(Grid.RowSpanProperty, 5);
                this.CommentButton.TextVisible = true;

                this.ShareButton.SetValue(Grid.ColumnProperty, 4);
                this.ShareButton.SetValue(Grid.ColumnSpanProperty, 1);
                this.ShareButton.SetValue(Grid.RowProperty, 0);
                this.ShareButton.SetValue(Grid.RowSpanProperty, 5);
                this.ShareButton.TextVisible = true;
            }
            else
            {
                // The rows and columns swap roles here: each button gets its own row, 0 to 4, and
                // spans all five columns, so the buttons stack vertically.
                this.BackgroundColor = Color.Transparent;
                ButtonsGrid.WidthRequest = 48;
                // Resetting the height to -1 clears the 48 set by the portrait branch, so the
                // strip stretches vertically at a fixed width of 48.
                ButtonsGrid.HeightRequest = -1;
                this.ReportButton.SetValue(Grid.RowProperty, 0);
                this.ReportButton.SetValue(Grid.RowSpanProperty, 1);
                this.ReportButton.SetValue(Grid.ColumnProperty, 0);
                this.ReportButton.SetValue(Grid.ColumnSpanProperty, 5);
                // Text is hidden because the 48-wide column only fits the icon.
                this.ReportButton.TextVisible = false;

                this.SaveButton.SetValue(Grid.RowProperty, 1);
                this.SaveButton.SetValue(Grid.RowSpanProperty, 1);
                this.SaveButton.SetValue(Grid.ColumnProperty, 0);
                this.SaveButton.SetValue(Grid.ColumnSpanProperty, 5);
                this.SaveButton.TextVisible = false;

                this.MeasureButton.SetValue(Grid.RowProperty, 2);
                this.MeasureButton.SetValue(Grid.RowSpanProperty, 1);
                this.MeasureButton.SetValue(Grid.ColumnProperty, 0);
                this.MeasureButton.SetValue(Grid.ColumnSpanProperty, 5);
                this.MeasureButton.TextVisible = false;

                this.CommentButton.SetValue(Grid.RowProperty, 3);
                this.CommentButton.SetValue(Grid.RowSpanProperty, 1);
                this.CommentButton.SetValue(Grid.ColumnProperty, 0);
                this.CommentButton.SetValue(Grid.ColumnSpanProperty, 5);
                this.CommentButton.TextVisible = false;

                this.ShareButton.SetValue(Grid.RowProperty, 4);
                this.ShareButton.SetValue(Grid.RowSpanProperty, 1);
                this.ShareButton.SetValue(Grid.ColumnProperty, 0);
                this.ShareButton.SetValue(Grid.ColumnSpanProperty, 5);
                this.ShareButton.TextVisible = false;
            }
        }

        #endregion
    }
}
