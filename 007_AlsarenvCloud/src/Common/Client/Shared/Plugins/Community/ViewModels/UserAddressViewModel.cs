/*
 * Shows one contact from the address list, with avatar, display name, hospital, region and phone
 * taken from a stored user address. When the stored avatar is null or empty, a default image is
 * used instead, both at construction and through UpdateUserAvatar. Touching the entry opens a
 * contact profile page built from the base class's Id, the display name and the current icon.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    /// <summary>
    /// 联系人
    /// </summary>
    public class UserAddressViewModel : AddressViewModelBase<LocalUserAddress>
    {
        private string _hospital;
        private string _region;
        private string _phone;

        public UserAddressViewModel(LocalUserAddress userAddress, Func<bool> checkFunc = null) : base(userAddress, checkFunc)
        {
            this.SetUserAvatar(userAddress.SmallAvatar);
            this.DisplayName = userAddress.DisplayName;
            this.Hospital = userAddress.Hospital;
            this.Region = userAddress.Region;
            this.Phone = userAddress.Phone;
        }

        // 就诊医院
        public string Hospital
        {
            get => _hospital;

            // Unlike the message view models, these setters raise a change notification on every
            // assignment, even when the value is unchanged.
            protected set
            {
                _hospital = value;
                this.OnPropertyChanged(() => this.Hospital);
            }
        }
        public string Region
        {
            get => _region;
            protected set
            {
                _region = value;
                this.OnPropertyChanged(() => this.Region);
            }
        }

        // 联系方式
        public string Phone
        {
            get => _phone;
            protected set
            {
                _phone = value;
                this.OnPropertyChanged(() => this.Phone);
            }
        }

        public void UpdateUserAvatar(byte[] smallAvatar)
        {
            this.SetUserAvatar(smallAvatar);
        }

        public void UpdateDisplayName(string displayName)
        {
            this.DisplayName = displayName;
        }

        private void SetUserAvatar(byte[] smallAvatar)
        {
            // Example: an empty byte array is treated like null and yields the default avatar, so
            // Icon is never set to an empty array here.
            if (smallAvatar == null || smallAvatar.Length == 0)
                this.Icon = LoadImageHelper.LoadDefaultUserAvatar();
            else
                this.Icon = smallAvatar;
        }

        protected override async void OnTouchCommandExecute(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // The profile page receives Icon, so a contact without a stored avatar is passed the
            // default image.
            await uiManager.ShowPageAsync<IContactProfilePageViewModel>(new ContactProfilePageViewModel(Id, DisplayName, Icon));
        }
    }
}
