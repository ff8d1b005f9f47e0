/*
 * Group-member tile that stands for an add or delete operation rather than a person, and whose tap
 * opens the add-member or delete-member page for the button's group. The base is given null in
 * place of a member.
 */
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class GroupMemberButtonViewModel : GroupMemberBaseViewModel
    {
        readonly GroupOperationButton _groupOperation;
        public GroupMemberButtonViewModel(GroupOperationButton groupOperation) : base(null)
        {
            _groupOperation = groupOperation;
            Icon = groupOperation.DisplaySmallAvatar;
        }

        protected override void OnTappedExecute(object obj)
        {
            // A disabled command or a missing operation opens nothing, and a ButtonType other than
            // Add or Delete also falls through without opening a page.
            if (!TappedCommand.IsEnabled) return;
            if (_groupOperation == null) return;
            if (_groupOperation.ButtonType == ButtonTypeEnum.Add)
            {
                UiManager.ShowPageAsync<IAddGroupMemberPageViewModel>(new AddGroupMemberPageViewModel(_groupOperation.GroupId), false, false);
            }
            if (_groupOperation.ButtonType == ButtonTypeEnum.Delete)
            {
                UiManager.ShowPageAsync<IDeleteGroupMemberPageViewModel>(new DeleteGroupMemberPageViewModel(_groupOperation.GroupId), false, false);
            }
        }
    }
}
