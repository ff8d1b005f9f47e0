/*
 * Base page view model that holds image bytes for derived pages and gets the UI and account
 * managers from the shared AppManager.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class TerminalImageBaseViewModel : BasePageViewModel
    {
        protected IUIManager UiManager;

        protected IAccountManager AccountManager;

        private byte[] _imageData;
        public byte[] ImageData
        {
            get
            {
                return _imageData;
            } 
            set
            {
                // This compares references, so assigning a different array with identical bytes
                // still raises the change notification.
                if (_imageData == value)
                {
                    return;
                }
                _imageData = value;
                OnPropertyChanged(nameof(ImageData));
            } 
        }

        /// <summary>
        /// This is protected, so only derived view models can call it. The managers are looked up
        /// once here and kept in the protected fields.
        /// </summary>
        protected TerminalImageBaseViewModel()
        {
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            AccountManager = AppManager.Instance.GetManager<IAccountManager>();
           
        }
    }
}
