/*
 * Code-behind for the group list that passes list taps and delete taps to commands on the tapped
 * cell's view model. A shared click helper can drop either event before it is passed on.
 */
using Syncfusion.ListView.XForms;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupListPage
    {
        /// <summary>
        /// Both handlers share this one instance, so its check covers tap and delete events alike.
        /// </summary>
        readonly ClickHelper _clickHelper = new ClickHelper();
        public GroupListPage()
        {
            InitializeComponent();
        }

        void OnTapped(object sender, ItemTappedEventArgs e)
        {
            if (_clickHelper.IsDoubleClick()) return;
            // Taps on items whose data is not a GroupListCellViewModel are ignored.
            if (e.ItemData is GroupListCellViewModel cell)
            {
                cell.TappedCommand.Execute(null);
            }
        }

        /// <summary>
        /// Takes Xamarin.Forms event args, whose tapped item is in Item rather than ItemData.
        /// </summary>
        void OnDeleteItem(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (_clickHelper.IsDoubleClick()) return;
            if (e.Item is GroupListCellViewModel cell)
            {
                cell.DeleteCommand.Execute(null);
            }
        }
    }
}
