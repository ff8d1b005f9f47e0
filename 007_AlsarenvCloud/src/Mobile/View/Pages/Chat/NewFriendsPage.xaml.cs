/*
 * Builds the new-friends page by loading its XAML, attaching a fresh view model, and splitting the
 * friend list into two translated groups by whether each request is recent.
 */
using Syncfusion.DataSource;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFriendsPage : PrimaryContentPage
    {
        public NewFriendsPage()
        {
            // Must run first, because it creates NewFriendsList, which the grouping setup below
            // uses.
            InitializeComponent();
            ViewModel = new NewFriendsPageViewModel();
            NewFriendsList.DataSource.GroupDescriptors.Add(new GroupDescriptor
            {
                PropertyName = "IsNearlyApplyFriends",
                KeySelector = obj =>
                {
                    // The older-requests label is the default, so any item that is not a
                    // NewFriendCellViewModel also lands in this group.
                    string key = TranslateHelper.Translate("ThreeDaysAgo");
                    if (obj is NewFriendCellViewModel cell && cell.IsNearlyApplyFriends)
                    {
                        key = TranslateHelper.Translate("NearlyThreeDays");
                    }
                    // The key is the translated text itself, so items whose translated label
                    // matches share one group.
                    return key;
                }
            });
        }
    }
}
