/*
 * An observable, titled list of new-friend cell view models.
 */
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    class NewFriendsGroupViewModel : ObservableCollection<INewFriendCellViewModel>
    {
        public string Title { get; set; }

        public NewFriendsGroupViewModel(string title)
        {
            // Only this constructor translates the title, and later assignments to Title are
            // stored as given.
            Title = TranslateHelper.Translate(title);
        }
    }
}
