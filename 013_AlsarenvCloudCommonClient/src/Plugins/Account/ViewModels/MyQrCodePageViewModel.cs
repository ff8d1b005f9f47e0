/*
 * Holds the current account's login name, display name, small avatar and QR code image as bindable
 * properties, and refreshes them whenever the account manager raises AccountDetailUpdated. The
 * constructor takes the configuration and account managers from AppManager and subscribes to that
 * event. The handler then reads the manager's CurrentAccountDetail to fill the properties. The
 * subscription keeps this instance referenced by the manager until RemoveRegisteredEvent
 * unsubscribes it.
 */
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Mobile.ViewModel;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    /// <summary>
    ///     個人資料頁面的 ViewModel
    /// </summary>
    public class MyQrCodePageViewModel : BasePageViewModel, IMyQrCodePageViewModel
    {
        #region Fields
        private string _name;
        private string _displayName;
        private byte[] _avatar;
        private string _fullName;
        private byte[] _qrCodeImage;
        private readonly IClientConfigurationManager _clientConfig;
        private readonly IAccountManager _accountManager;
        #endregion

        #region Properties
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings compare by value here, so assigning the same text again raises no
                // PropertyChanged.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged(nameof(DisplayName));
                }
            }
        }

        /// <summary>
        /// 個人大頭貼
        /// </summary>
        public byte[] Avatar
        {
            get { return _avatar; }
            set
            {
                // For byte arrays != compares references, so a new array with identical bytes
                // still counts as a change and notifies the view.
                if (_avatar != value)
                {
                    _avatar = value;
                    OnPropertyChanged(nameof(Avatar));
                }
            }
        }

        /// <summary>
        /// QR Code 圖片
        /// </summary>
        public byte[] QrCodeImage
        {
            get { return _qrCodeImage; }
            set
            {
                if (_qrCodeImage != value)
                {
                    _qrCodeImage = value;
                    OnPropertyChanged(nameof(QrCodeImage));
                }
            }
        }
        #endregion
        #region Constructors
        public MyQrCodePageViewModel()
        {
            _clientConfig = AppManager.Instance.GetManager<IClientConfigurationManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            // The manager's event now holds a delegate to this instance, so it is kept alive and
            // keeps receiving updates until RemoveRegisteredEvent runs.
            _accountManager.AccountDetailUpdated += OnAccountDetailUpdated;
        }

        public void RemoveRegisteredEvent()
        {
            _accountManager.AccountDetailUpdated -= OnAccountDetailUpdated;
        }
        #endregion

        #region Event Handlers
        private void OnAccountDetailUpdated(object sender, AccountDetailUpdatedArgs args)
        {
            // Only SmallAvatar and UserName items change an image. The UserName case rebuilds the
            // QR code from CurrentAccountDetail's Id and Name rather than from the item's own
            // value. FullName and any other type fall through with no effect.
            foreach (var item in args.Items)
            {
                switch (item.AccountItemType)
                {
                    case AccountItemType.SmallAvatar:
                        Avatar = item.GetValue<byte[]>();
                        break;
                    case AccountItemType.UserName:
                        QrCodeImage = GenerateQrCode(_accountManager.CurrentAccountDetail.Id, _accountManager.CurrentAccountDetail.Name);
                        break;
                    case AccountItemType.FullName:
                        break;
                    default:
                        break;
                }
            }

            // Name and DisplayName are reset on every update, whatever items arrived. DisplayName
            // falls back to NickName when FullName is null or empty. For example, FullName "" with
            // NickName "N" shows "N".
            Name = _accountManager.CurrentAccountDetail.Name;
            if (string.IsNullOrEmpty(_accountManager.CurrentAccountDetail.FullName))
            {
                DisplayName = _accountManager.CurrentAccountDetail.NickName;
            }
            else
            {
                DisplayName = _accountManager.CurrentAccountDetail.FullName;
            }
        }
        #endregion
        #region Public Methods
        public byte[] GenerateQrCode(string accountId, string accountName)
        {
            // In the all-in-one configuration no image is drawn and callers get a zero-length
            // array, so QrCodeImage becomes empty rather than null.
            if (_clientConfig.IsAllInOneVersion)
                return new byte[0];

            var parameter = new QrCodeParameter();
            // The account id goes in through the encrypting add while the name is added as is. The
            // serialized string of both items is what gets rendered into the image.
            parameter.AddEncryptItem("AccountId", accountId);
            parameter.AddItem("AccountName", accountName);

            return QrCodeGenerator.GenerateImage(parameter.SerializeToString());
        }
        #endregion
    }
}
