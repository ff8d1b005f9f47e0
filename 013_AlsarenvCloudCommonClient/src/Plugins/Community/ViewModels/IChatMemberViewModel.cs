/*
 * Disposable per-member chat model that holds the member's subscriber id, the current user's
 * whiteboard, other users' whiteboards, the current chat table and several display flags. Init
 * takes a listener id, and the model raises an event when the member's camera position changes.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public interface IChatMemberViewModel : IDisposable
    {
        /// <summary>
        /// 成员订阅方编号
        /// </summary>
        string ChatSubscriberId { get; }
        /// <summary>
        /// 当前用户白板
        /// </summary>
        InteractiveBoardViewModel MyInteractiveBoard { get; set; }
        /// <summary>
        /// 其他用户白板集合
        /// </summary>
        ObservableCollection<InteractiveBoardViewModel> OtherInteractiveBoards { get; set; }
        LocalChatTable CurrentChatTable { get; set; }
        /// <summary>
        /// 成员窗口位置改变消息
        /// </summary>
        event EventHandler<bool> CameraPositionChanged;
        bool IsVisible { get; set; }
        bool IsAppointment { get; set; }
        bool IsFenPing { get; set; }
        /// <summary>
        /// isNotifyOthers defaults to true; passing false clears the board without notifying other
        /// members.
        /// </summary>
        void ClearInteractiveBoard(bool isNotifyOthers = true);
        void Init(string listenerId);
        void UpdataMuteVideoStatus();
    }
}
