/*
 * Xamarin.Forms content view, loaded from compiled XAML, that hides itself when its cancel handler
 * runs.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical.Measure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageScoreView : ContentView
    {
        public ImageScoreView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only hides the view, so it stays in the layout and a parent can show it again by setting
        /// IsVisible.
        /// </summary>
        void OnCancelClick(object sender, EventArgs e)
        {
            IsVisible = false;
        }
    }
}
