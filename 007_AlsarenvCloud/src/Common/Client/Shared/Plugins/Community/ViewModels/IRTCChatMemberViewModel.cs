/*
 * A disposable chat member with a subscriber id, its own interactive board and the other members'
 * boards. ClearInteractiveBoard clears the boards.
 */
using System;
using System.Collections.ObjectModel;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    public interface IRTCChatMemberViewModel : IDisposable
    {
        string ChatSubscriberId { get; }
        InteractiveBoardViewModel MyInteractiveBoard { get; set; }
        ObservableCollection<InteractiveBoardViewModel> OtherInteractiveBoards { get; set; }

        void ClearInteractiveBoard();
    }
}
