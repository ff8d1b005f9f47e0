/*
 * Chat page view model for mobile that supplies its own contacts tab, built once in the
 * constructor with the flag false.
 */
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Mobile.ViewModel
{
    public class ChatPageMobileViewModel : ChatPageViewModel
    {
        public override ContactsTabViewModel ContactsTab { get; }

        public ChatPageMobileViewModel()
        {
            ContactsTab = new ContactsTabViewModel(false);
        }
    }
}
