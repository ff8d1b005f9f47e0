/*
 * Shows report items in a Syncfusion list where a tap runs the item's open command and swiping is
 * blocked for submitted items. Callers set the opened flag through SetPageOpenedState, and while
 * it is true taps do nothing. A template selector picks the server template for submitted items
 * and the local one otherwise.
 */
using Syncfusion.ListView.XForms;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Mobile.View.Pages.Remedical;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportItemsView : ContentView
    {
        /// <summary>
        /// Starts false, and only SetPageOpenedState changes it.
        /// </summary>
        private bool _pageOpened = false;

        public ReportItemsView()
        {
            InitializeComponent();
        }

        public void SetPageOpenedState(bool state)
        {
            _pageOpened = state;
        }

        void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            ReportItemViewModel item = e.ItemData as ReportItemViewModel;
            if (item != null)
            {
                // Taps are ignored while the flag is set, so the open command doesn't run again
                // until a caller clears it.
                if (_pageOpened == true)
                {
                    return;
                }
                item.OpenCommand.Execute(null);
            }
        }

        void OnSwipStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            ReportItemViewModel item = e.ItemData as ReportItemViewModel;
            if (item != null)
            {
                if (item.IsSubmited == true)
                {
                    // Submitted items cannot be swiped, while other items and non-report data
                    // swipe normally.
                    e.Cancel = true;
                } 
            }
        }
    }


    class ReportItemTemplateSelector : DataTemplateSelector
    {

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var viewModel = item as ReportItemViewModel;
            if (viewModel == null)
            {
                // Data that is not a ReportItemViewModel gets no template.
                return null;
            }

            return viewModel.IsSubmited == true ? ServerReportItemTemplate : LocalReportItemTemplate;
        }

        public DataTemplate LocalReportItemTemplate { get; set; }
        public DataTemplate ServerReportItemTemplate { get; set; }
   }
}
