/*
 * Draws a horizontal progress bar from two XAML elements, where bar's width is Progress percent of
 * background's width. The width is worked out again when Progress is set, when any property of
 * this view changes, and when background is resized. Errors during that work are swallowed.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace vCloud.Controls
{
    public partial class CustomProgressBar : ContentView
    {
        double progress;
        public CustomProgressBar()
        {
            
            InitializeComponent();
            bar.BackgroundColor = Color.Red;
            bar.VerticalOptions = LayoutOptions.StartAndExpand;
            bar.HorizontalOptions = LayoutOptions.Start;
            this.PropertyChanged += CustomProgressBar_PropertyChanged; 

        }

        void CustomProgressBar_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Progress is a percentage: with background 300 wide and Progress 40, the width
                // becomes 300 / 100 * 40 = 120.
                bar.WidthRequest = (background.Width / 100) * Progress;
                bar.BackgroundColor = Color.FromHex("#5063e1");
                background.SizeChanged += Background_SizeChanged;
                background.BackgroundColor = Color.Transparent;

            }
            catch (Exception)
            {
                
                
            }
         
        }

        private void Background_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                bar.WidthRequest = (background.Width / 100) * Progress;

            }
            catch (Exception)
            {


            }
        }

        public double Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                // progress is a plain field, so setting it raises no PropertyChanged. The handler
                // is called directly instead, on the main thread.
                Device.BeginInvokeOnMainThread(() => CustomProgressBar_PropertyChanged(null, null));
            }
        }
    }
}
