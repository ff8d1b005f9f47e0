/*
 * Base for pages that show an avatar: it holds the image bytes as a bindable property and resolves
 * the account and UI managers from AppManager once, for derived classes.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public abstract class AvatarPageBaseViewModel : BasePageViewModel
    {
        private byte[] _avatar;

        public byte[] Avatar
        {
            get { return _avatar; }
            set
            {
                // This is a reference comparison: assigning a different array notifies, but
                // changing bytes inside the same array does not.
                if (_avatar == value)
                {
                    return;
                }
                _avatar = value;
                OnPropertyChanged("Avatar");
            }
        }

        protected readonly IAccountManager AccountManager;
        protected readonly IUIManager UiManager;

        protected AvatarPageBaseViewModel()
        {
            AccountManager = AppManager.Instance.GetManager<IAccountManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
        }
    }
}
