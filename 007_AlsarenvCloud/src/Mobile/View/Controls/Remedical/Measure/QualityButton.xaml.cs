/*
 * Exposes a public Clicked event and raises it from the TapGrid_OnTapped handler, so users of this
 * view subscribe to one event and need not know how the tap is detected.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Remedical.Measure
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QualityButton : ContentView
    {
        public QualityButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// TapGrid OnTapped Event Handler
        /// </summary>
        private void TapGrid_OnTapped(object sender, EventArgs e)
        {
            // The null-conditional call does nothing when no handler is subscribed, and handlers
            // receive this view as sender, never the original tap source or its arguments.
            this.Clicked?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Clicked;
    }
}
