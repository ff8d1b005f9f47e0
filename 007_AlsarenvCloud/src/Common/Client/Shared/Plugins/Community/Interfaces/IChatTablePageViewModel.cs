/*
 * A disposable chat page view model. It holds an observable list of messages, a settable loading
 * flag and a command that refreshes the messages.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client.Interfaces;
using System.Collections.ObjectModel;
using System;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    interface IChatTablePageViewModel : IPageViewModel, IViewModel, IDisposable
    {
        ObservableCollection<ChatMessageBaseViewModel> Messages { get; }

        bool IsLoading { get; set; }

        ButtonCommand RefreshMessagesCommand { get; }
    }
}
