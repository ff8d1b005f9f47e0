/*
 * Backs the avatar card on the account page. The card shows the small avatar, the user name and a
 * display name taken from the full name or else the nickname, and DetailCommand opens the editable
 * info page. NickName and FullName raise no notification of their own; each change recomputes
 * DisplayName, which is the property that notifies.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    public class MyPageItemAvatarViewModel : ViewModel
    {
        private string _nickName;
        public string NickName
        {
            get => _nickName;
            set
            {
                if (_nickName != value)
                {
                    _nickName = value;
                    OnDisplayNameChanged();
                }
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        private string _displayName;
        public string DisplayName
        {
            get => _displayName;
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged(() => DisplayName);
                }
            }
        }

        private string _fullName;
        public string FullName
        {
            get => _fullName;
            set
            {
                if (_fullName != value)
                {
                    _fullName = value;
                    OnDisplayNameChanged();
                }
            }
        }

        private byte[] _smallAvator;
        /// <summary>
        /// Holds the default avatar set in the constructor until a caller assigns real data.
        /// </summary>
        public byte[] SmallAvator
        {
            get => _smallAvator;
            set
            {
                if (_smallAvator == value) return;
                _smallAvator = value;
                OnPropertyChanged();
            }
        }

        public ButtonCommand DetailCommand { get; }

        public MyPageItemAvatarViewModel()
        {
            DetailCommand = new ButtonCommand(o =>
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                // The managers are looked up each time the command runs. Visitor accounts get the
                // translated NoAuthority hint instead of the page, and the page call is not
                // awaited, so the command returns at once.
                if (accountManager.IsVisitor)
                {
                    uiManager.ShowHintMessage(TranslateHelper.Translate("NoAuthority"));
                }
                else
                    uiManager.ShowPageAsync<IMyInfoPageViewModel>(new MyInfoPageViewModel());

            }, "");
            SmallAvator = LoadImageHelper.LoadDefaultUserAvatar();
        }

        private void OnDisplayNameChanged()
        {
            // Example: with FullName "  " and NickName "nick", DisplayName becomes "nick"; any
            // non-blank full name takes precedence over the nickname.
            if (!string.IsNullOrWhiteSpace(FullName))
            {
                DisplayName = FullName;
            }
            else
                DisplayName = NickName;
        }
    }
}
