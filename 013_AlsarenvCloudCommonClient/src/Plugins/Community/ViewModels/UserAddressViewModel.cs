/*
 * A contact list entry built from a local user address, exposing avatar, display name, hospital,
 * region and phone for binding. The avatar and display name can be refreshed later through the
 * Update methods. Touching the entry opens the contact's profile page unless it is marked for
 * appointment consultation.
 */
using System;
using Alsaren.IUS.Common;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class UserAddressViewModel : AddressViewModelBase<LocalUserAddress>
    {
        private string _hospital;
        private string _region;
        private string _phone;
        /// <summary>
        /// A public field with no change notification. It defaults to false, and while it is true a
        /// touch does nothing.
        /// </summary>
        public bool IsAppointmentConsultation;

        public UserAddressViewModel(LocalUserAddress userAddress, Func<bool> checkFunc = null)
            : base(userAddress, checkFunc)
        {
            SetUserAvatar(userAddress.SmallAvatar);
            DisplayName = userAddress.DisplayName;
            Hospital = userAddress.Hospital;
            Region = userAddress.Region;
            Phone = userAddress.Phone;
        }

        /// <summary>
        /// These setters raise a notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public string Hospital
        {
            get => _hospital;
            protected set
            {
                _hospital = value;
                OnPropertyChanged(() => Hospital);
            }
        }

        public string Region
        {
            get => _region;
            protected set
            {
                _region = value;
                OnPropertyChanged(() => Region);
            }
        }
        public string Phone
        {
            get => _phone;
            protected set
            {
                _phone = value;
                OnPropertyChanged(() => Phone);
            }
        }

        public void UpdateUserAvatar(byte[] smallAvatar)
        {
            SetUserAvatar(smallAvatar);
        }

        public void UpdateDisplayName(string displayName)
        {
            DisplayName = displayName;
        }

        /// <summary>
        /// A null or zero-length array falls back to the default user avatar. Otherwise the given
        /// array is used as it is.
        /// </summary>
        private void SetUserAvatar(byte[] smallAvatar)
        {
            if (smallAvatar == null || smallAvatar.Length == 0)
            {
                Icon = LoadImageHelper.LoadDefaultUserAvatar();
            }
            else
            {
                Icon = smallAvatar;
            }
        }

        protected override async void OnTouchCommandExecute(object obj)
        {
            if (!IsAppointmentConsultation)
            {
                // Passes the current Id, DisplayName and Icon, so earlier Update calls are
                // reflected on the profile page.
                await AppManager.Instance.GetManager<IUIManager>()
                    .ShowPageAsync<IContactProfilePageViewModel>(new ContactProfilePageViewModel(Id, DisplayName, Icon), false, true);
            }
        }
    }
}
