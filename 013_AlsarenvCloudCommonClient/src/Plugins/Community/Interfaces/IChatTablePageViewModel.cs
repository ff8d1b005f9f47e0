/*
 * Chat list page model: an observable collection of messages, a loading flag, editable draft text,
 * and commands to send a text message and to refresh the messages.
 */
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// 通讯列表页的视图模型接口
    /// </summary>
    public interface IChatTablePageViewModel : IPageViewModel
    {
        #region 接口成员

        ObservableCollection<ChatMessageBaseViewModel> Messages { get; }

        bool IsLoading { get; set; }

        /// <summary>
        /// Draft text, both readable and settable.
        /// </summary>
        string EditingText { get; set; }

        ButtonCommand SendTextMessageCommand { get; }

        ButtonCommand RefreshMessagesCommand { get; }
        #endregion
    }
}
