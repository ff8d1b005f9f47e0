/*
 * Shows the signed-in user's name, display name, avatar and a QR code that encodes the account,
 * all driven by account-update events. The constructor only subscribes, so every property stays
 * unset until the first AccountDetailUpdated event arrives. RemoveRegisteredEvent is the only
 * place the handler is removed. Each event updates the avatar and QR code from its items, then
 * recomputes the name fields from the manager's current account detail.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;
using Alsaren.vCloud.Mobile.ViewModel;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    public class MyQrCodePageViewModel : BasePageViewModel, IMyQrCodePageViewModel
    {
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

        private byte[] _avatar;
        public byte[] Avatar
        {
            get => _avatar;
            set
            {
                if (_avatar == value) return;
                _avatar = value;
                OnPropertyChanged();
            }
        }

        private string _fullName;

        private byte[] _qrCodeImage;
        public byte[] QrCodeImage
        {
            get => _qrCodeImage;
            set
            {
                if (_qrCodeImage == value) return;
                _qrCodeImage = value;
                OnPropertyChanged();
            }
        }

        private readonly IClientConfigurationManager _clientConfig;
        private readonly IAccountManager _accountManager;

        public MyQrCodePageViewModel()
        {
            _clientConfig = AppManager.Instance.GetManager<IClientConfigurationManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.AccountDetailUpdated += OnAccountDetailUpdated;
        }
        /// <summary>
        /// Until this is called, the account manager keeps a reference to this view model through
        /// the handler.
        /// </summary>
        public void RemoveRegisteredEvent()
        {
            _accountManager.AccountDetailUpdated -= OnAccountDetailUpdated;
        }

        private void OnAccountDetailUpdated(object sender, AccountDetailUpdatedArgs args)
        {
            // A SmallAvatar item replaces the avatar, and a UserName item regenerates the QR code
            // from the current account's id and name. NickName and FullName items need nothing
            // here because the names are recomputed after the loop.
            foreach (var item in args.Items)
            {
                switch (item.AccountItemType)
                {
                    case AccountItemType.SmallAvatar:
                        Avatar = item.GetValue<byte[]>();
                        break;
                    case AccountItemType.NickName:
                        break;
                    case AccountItemType.UserName:
                        QrCodeImage = GenerateQrCode(_accountManager.CurrentAccountDetail.Id,
                            _accountManager.CurrentAccountDetail.Name);
                        break;
                    case AccountItemType.FullName:
                        break;
                }
            }

            // Runs for every event, whatever items it carries. Only a null or empty full name
            // falls back to the nickname here, so a whitespace-only full name is shown as is.
            Name = _accountManager.CurrentAccountDetail.Name;
            if (!string.IsNullOrEmpty(_accountManager.CurrentAccountDetail.FullName))
            {
                DisplayName = _accountManager.CurrentAccountDetail.FullName;
            }
            else
            {
                DisplayName = _accountManager.CurrentAccountDetail.NickName;
            }
        }

        public byte[] GenerateQrCode(string accountId, string accountName)
        {
            // The all-in-one version gets an empty byte array instead of a code image.
            if (_clientConfig.IsAllInOneVersion)
            {
                return new byte[0];
            }
            QrCodeParameter parameter = new QrCodeParameter();
            // The account id is added through AddEncryptItem and the name through AddItem; the
            // image encodes the serialized parameter string.
            parameter.AddEncryptItem("AccountId", accountId);
            parameter.AddItem("AccountName", accountName);
            var image = QrCodeGenerator.GenerateImage(parameter.SerializeToString());
            return image;
        }
    }
}
