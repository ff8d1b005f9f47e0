/*
 * Turns taps on chat tab rows into commands on each row's ChatTabCellViewModel, and resets the
 * list's swipe state whenever a tab is deleted.
 */
using Syncfusion.ListView.XForms;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatTabView : Grid
    {
        /// <summary>
        /// Both tap handlers share this one helper, so a delete tap that comes too soon after a row
        /// tap is dropped just like a repeated row tap.
        /// </summary>
        private readonly ClickHelper _clickHelper = new ClickHelper();

        public ChatTabView()
        {
            InitializeComponent();
            // Deleted is a static event, so every instance of this view subscribes its own handler
            // here and removes it in the finalizer.
            ChatTabViewModel.Deleted += ResetSwipe;
        }

        ~ChatTabView()
        {
            ChatTabViewModel.Deleted -= ResetSwipe;
        }
        
        private void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            if (_clickHelper.IsDoubleClick())
            {
                return;
            }

            IUS.Common.Log.Logger.WriteLineDebug("ChatTabView OnItemTapped begin");
            // Rows whose data is not a ChatTabCellViewModel are ignored, but both debug lines are
            // still written.
            if (e.ItemData is ChatTabCellViewModel vm)
            {
                vm.TabbedCommand.Execute(null);
            }
            IUS.Common.Log.Logger.WriteLineDebug("ChatTabView OnItemTapped end");
        }

        private void OnDeleteItem(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (_clickHelper.IsDoubleClick())
            {
                return;
            }

            if (e.Item is ChatTabCellViewModel vm)
            {
                vm.DeleteCommand.Execute(null);
            }

        }

        private void ResetSwipe(object sender, System.EventArgs e)
        {
            // Runs after any tab deletion so that swiped rows in listView are reset.
            listView.ResetSwipe(false);
        }
        
    }
}
