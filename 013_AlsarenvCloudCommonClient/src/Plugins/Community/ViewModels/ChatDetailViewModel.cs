using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// The detail panel of a chat table (its name and members), shown beside the conversation.
    /// </summary>
    public class ChatDetailViewModel : ViewModel
    {
        public LocalChatTable ChatTable { get; }

        public string Name => ChatTable?.Name;

        public IEnumerable<LocalTableMember> Members => ChatTable?.TableMembers;

        public ChatDetailViewModel(LocalChatTable chatTable)
        {
            ChatTable = chatTable;
        }
    }
}
