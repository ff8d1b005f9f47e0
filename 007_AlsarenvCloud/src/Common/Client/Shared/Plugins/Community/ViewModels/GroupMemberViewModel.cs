/*
 * Member tile built from a LocalTableMember that shows the avatar and name and opens the member's
 * contact profile when tapped. DisplayName can be changed afterwards, as the group list does on
 * rename events.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class GroupMemberViewModel: GroupMemberBaseViewModel
    {
        string _displayName;

        public string DisplayName
        {
            get { return _displayName; }
            set 
            {
                // Setting the same name again raises no PropertyChanged.
                if (_displayName == value) return;
                _displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        public GroupMemberViewModel(LocalTableMember tableMember):base(tableMember)
        {
            Icon = tableMember.DisplaySmallAvatar;
            DisplayName = tableMember.MemberName;
        }

        protected override void OnTappedExecute(object obj)
        {
            if (!TappedCommand.IsEnabled) return;
            // The profile page gets the name and avatar from TableMember, not from the possibly
            // renamed DisplayName.
            UiManager.ShowPageAsync<IContactProfilePageViewModel>(new ContactProfilePageViewModel(TableMember.MemberId, TableMember.MemberName, TableMember.DisplaySmallAvatar), false, true);
        }
    }
}
