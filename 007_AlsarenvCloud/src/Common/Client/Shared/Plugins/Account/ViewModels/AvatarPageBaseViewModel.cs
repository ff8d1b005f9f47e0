/*
 * Abstract base for avatar pages: it fetches the account and UI managers once at construction and
 * exposes a bindable Avatar byte array that raises change notification only when a different array
 * reference is assigned.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    public abstract class AvatarPageBaseViewModel : BasePageViewModel
    {
        protected readonly IAccountManager AccountManager;
        protected readonly IUIManager UiManager;

        protected AvatarPageBaseViewModel()
        {
            AccountManager = AppManager.Instance.GetManager<IAccountManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        private byte[] _avatar;

        public byte[] Avatar
        {
            get => _avatar;
            set
            {
                // The comparison is by reference, so putting new contents into the same array
                // raises no notification.
                if (_avatar == value)
                    return;

                _avatar = value;
                OnPropertyChanged("Avatar");
            }
        }
    }
}
