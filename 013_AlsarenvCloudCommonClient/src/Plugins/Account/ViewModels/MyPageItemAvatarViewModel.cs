/*
 * Holds the name fields and small avatar image for a user summary item, plus a command that opens
 * the user's info page. DisplayName is derived: setting NickName or FullName recomputes it,
 * preferring a non-blank full name over the nickname. In that path only DisplayName raises a
 * change notification. The avatar starts as a default image loaded at construction. When the
 * account manager reports a visitor, the detail command shows a hint instead of opening the page.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class MyPageItemAvatarViewModel : ViewModel
    {
        private string _nickName;

        private string _name;

        private string _displayName;

        private string _fullName;

        private byte[] _smallAvator;

        public string NickName
        {
            get
            {
                return this._nickName;
            }
            set
            {
                if (this._nickName != value)
                {
                    this._nickName = value;
                    // NickName and FullName raise no notification of their own; bindings see the
                    // change only through DisplayName.
                    this.OnDisplayNameChanged();
                }
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                if (this._name != value)
                {
                    this._name = value;
                    this.OnPropertyChanged(() => this.Name);
                }
            }
        }

        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                if (this._displayName != value)
                {
                    this._displayName = value;
                    this.OnPropertyChanged(() => this.DisplayName);
                }
            }
        }

        public string FullName
        {
            get
            {
                return this._fullName;
            }
            set
            {
                if (this._fullName != value)
                {
                    this._fullName = value;
                    this.OnDisplayNameChanged();
                }
            }
        }

        public byte[] SmallAvator
        {
            get
            {
                return _smallAvator;
            }
            set
            {
                // This compares array references, not contents, so assigning a new array with the
                // same bytes still notifies.
                if (this._smallAvator != value)
                {
                    this._smallAvator = value;
                    // This passes a string name rather than an expression, so the string has to be
                    // kept in step if the property is renamed.
                    this.OnPropertyChanged("SmallAvator");
                }
            }
        }

        public ButtonCommand DetailCommand { get; }

        public MyPageItemAvatarViewModel()
        {
            this.DetailCommand = new ButtonCommand(this.OnShowDetail, string.Empty);

            this.SmallAvator = LoadImageHelper.LoadDefaultUserAvatar();
        }

        void OnShowDetail(object o)
        {
            IUIManager manager = AppManager.Instance.GetManager<IUIManager>();
            // The visitor check is made on every execution, not once at construction.
            if (AppManager.Instance.GetManager<IAccountManager>().IsVisitor)
            {
                // The key is translated here before it is handed to the UI manager.
                manager.ShowHintMessage("NoAuthority".Translate());
            }
            else
            {
                // Each execution creates a new MyInfoPageViewModel.
                manager.ShowPageAsync<IMyInfoPageViewModel>(new MyInfoPageViewModel(), false);
            }
        }

        private void OnDisplayNameChanged()
        {
            // For example, FullName "  " with NickName "Sam" gives "Sam", and FullName "Lee" gives
            // "Lee" whatever the nickname is. If both are blank, DisplayName takes the nickname as
            // it is, which may be null or empty.
            if (!string.IsNullOrWhiteSpace(this.FullName))
            {
                this.DisplayName = this.FullName;
            }
            else
            {
                this.DisplayName = this.NickName;
            }
        }
    }
}
