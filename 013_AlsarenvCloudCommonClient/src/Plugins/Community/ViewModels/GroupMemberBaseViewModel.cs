/*
 * Base of a group-member grid tile: holds an optional table member and its icon, notifies on each
 * icon set, and routes TappedCommand to the subclass's OnTappedExecute; the UI manager is fetched
 * once at construction for subclasses.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// A tile of the group member grid: a member (or, for the add/remove buttons, none) with its
    /// icon; tapping runs OnTappedExecute.
    /// </summary>
    public abstract class GroupMemberBaseViewModel : ViewModel
    {
        private byte[] _icon;

        protected IUIManager UiManager { get; }

        public LocalTableMember TableMember { get; }

        /// <summary>
        /// Null when the tile has no member, as for the add and remove buttons.
        /// </summary>
        public string MemberId => TableMember?.MemberId;

        public byte[] Icon
        {
            get => _icon;
            set
            {
                _icon = value;
                // Notifies on every set, even when the same array is assigned again.
                OnPropertyChanged(() => Icon);
            }
        }

        public ButtonCommand TappedCommand { get; }

        protected GroupMemberBaseViewModel(LocalTableMember tableMember)
        {
            TableMember = tableMember;
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            TappedCommand = new ButtonCommand(OnTappedExecute);
        }

        protected abstract void OnTappedExecute(object obj);
    }
}
