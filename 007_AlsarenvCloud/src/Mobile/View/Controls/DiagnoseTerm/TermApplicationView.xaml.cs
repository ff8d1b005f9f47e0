/*
 * A Xamarin.Forms view that turns a tap on an item of its Syncfusion list into that list's
 * selection and then raises a click event for its host.
 */
using System;
using Alsaren.vCloud.Mobile.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;

namespace Alsaren.vCloud.Mobile.View.Controls.DiagnoseTerm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermApplicationView : ContentView
    {
        /// <summary>
        /// Carries empty EventArgs, so the tapped item is recorded only as the list's SelectedItem.
        /// </summary>
        public event EventHandler ApplicationItemClick;

        public TermApplicationView()
        {
            InitializeComponent();
        }

        private void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            SfListView listView = (sender as SfListView);
            if (listView != null)
            {
                listView.SelectedItem = e.ItemData;
                // The event is skipped when the tapped item's data is null.
                if (listView.SelectedItem == null)
                    return;

                this.ApplicationItemClick?.Invoke(this, new EventArgs());
            }
        }
    }
}
