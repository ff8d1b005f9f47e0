/*
 * One request row: sender id, group id when it adds a group member, avatar, display name and
 * summary, an add command, and an event carrying a boolean.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces
{
    public interface INewFriendCellViewModel
    {
        string SenderId { get; }

        #region Add Group Member

        string GroupId { get; }

        #endregion

        byte[] Avatar { get; }

        string DisplayName { get; }

        string Summary { get; }

        bool HasBeenAdded { get; set; }

        ButtonCommand AddCommand { get; }

        event EventHandler<bool> HandleApplyInfo;
    }
}
