/*
 * Base for profile pages: it creates the send-message, delete, clear-chat and add-member commands
 * once and routes each to an abstract handler that derived pages implement. The add-member command
 * starts hidden. Only SendMessageCommand can be replaced by derived classes, through its protected
 * setter.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    public abstract class ProfilePageBaseViewModel: BasePageViewModel
    {
        public ButtonCommand SendMessageCommand { get; protected set; }
        public ButtonCommand DeleteCommand { get; }
        public ButtonCommand ClearChatMessagesCommand { get; }
        public ImageCommand AddMemberCommand { get; }


        protected ProfilePageBaseViewModel()
        {
             SendMessageCommand = new ButtonCommand(OnSendMessage, "SendMessage");
             DeleteCommand = new ButtonCommand(OnDeleteFriend, "DeleteFriend");
             ClearChatMessagesCommand = new ButtonCommand(OnClearChatMessages, "ClearChatMessages");
             // Starts hidden; a derived page must set IsVisible to show it.
             AddMemberCommand = new ImageCommand("AddMember", OnAddMember, "AddMembers") { IsVisible = false };
        }

        protected abstract void OnAddMember(object o);

        protected abstract void OnClearChatMessages(object obj);

        protected abstract void OnDeleteFriend(object obj);

        protected abstract void OnSendMessage(object obj);
    }
}
