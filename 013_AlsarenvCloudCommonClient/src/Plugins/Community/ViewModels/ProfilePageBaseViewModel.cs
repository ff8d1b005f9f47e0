/*
 * Base for profile pages: it creates the send-message, delete, clear-chat and add-member commands
 * and binds each one to an abstract handler that the derived page implements. The add-member
 * command starts hidden.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public abstract class ProfilePageBaseViewModel:BasePageViewModel
    {
        /// <summary>
        /// The only command with a protected setter, so a derived page can replace it after this
        /// constructor runs.
        /// </summary>
        public ButtonCommand SendMessageCommand { get; protected set; }
        public ButtonCommand DeleteCommand { get; }
        public ButtonCommand ClearChatMessagesCommand { get; }
        public ImageCommand AddMemberCommand { get; }

        protected ProfilePageBaseViewModel()
        {
            SendMessageCommand = new ButtonCommand(OnSendMessage,"SendMessage");
            DeleteCommand = new ButtonCommand(OnDeleteFriend,"DeleteFriend");
            ClearChatMessagesCommand = new ButtonCommand(OnClearChatMessages,"ClearChatMessages");
            AddMemberCommand = new ImageCommand("AddMember", OnAddMember, "AddMembers")
            {
                IsVisible = false
            };
        }



        protected abstract void OnAddMember(object o);
        protected abstract void OnClearChatMessages(object obj);
        protected abstract void OnDeleteFriend(object obj);
        protected abstract void OnSendMessage(object obj);
        
    }
}
