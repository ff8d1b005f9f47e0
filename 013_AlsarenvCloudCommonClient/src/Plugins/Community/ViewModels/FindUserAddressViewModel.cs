/*
 * Wraps a found user's LocalUserAddress as a bindable address entry with avatar bytes, display
 * name, a preferred actual name, and hospital, region and phone details. The constructor copies
 * these once; later changes come only through UpdateUserAvatar and UpdateDisplayName. Touching the
 * entry opens a contact profile page built from its id, display name and icon.
 */
using System.Linq.Expressions;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class FindUserAddressViewModel : AddressViewModelBase<LocalUserAddress>
    {

        #region ActualName

        private string _actualName;

        /// <summary>
        /// The protected setters mean only this class or a subclass can change these details after
        /// construction.
        /// </summary>
        public string ActualName
        {
            get { return this._actualName; }
            protected set
            {
                this._actualName = value;
                this.OnPropertyChanged(() => this.DisplayName);
            }
        }
        #endregion

        #region Hospital

        private string _hospital;

        public string Hospital
        {
            get { return this._hospital; }
            protected set
            {
                this._hospital = value;
                this.OnPropertyChanged(() => this.Hospital);
            }
        }
        #endregion

        #region Region

        private string _region;

        public string Region
        {
            get { return this._region; }
            protected set
            {
                this._region = value;
                this.OnPropertyChanged(() => this.Region);
            }
        }
        #endregion

        #region Phone

        private string _phone;

        public string Phone
        {
            get { return this._phone; }
            protected set
            {
                this._phone = value;
                this.OnPropertyChanged(() => this.Phone);
            }
        }
        #endregion

        public FindUserAddressViewModel(LocalUserAddress address)
            : base(address)
        {
            // Passing through SetUserAvatar turns a missing or empty image into the default user
            // avatar.
            this.SetUserAvatar(address.SmallAvatar);
            this.DisplayName = address.Name;
            this.ActualName = this.GetActualName(address);
            this.Hospital = address.Hospital;
            this.Region = address.Region;
            this.Phone = address.Phone;
        }


        /// <summary>
        /// Takes the first non-blank of FullName, then NickName, then Name; a whitespace FullName
        /// with a set NickName returns the NickName. Name is returned even when it is blank.
        /// </summary>
        private string GetActualName(LocalUserAddress address)
        {
            if (!string.IsNullOrWhiteSpace(address.FullName))
            {
                return address.FullName;
            }
            if (!string.IsNullOrWhiteSpace(address.NickName))
            {
                return address.NickName;
            }
            return address.Name;
        }

        public void UpdateUserAvatar(byte[] smallAvatar)
        {
            this.SetUserAvatar(smallAvatar);
        }

        public void UpdateDisplayName(string displayName)
        {
            this.DisplayName = displayName;
        }

        /// <summary>
        /// A null or zero-length array counts as no avatar and loads the default user avatar; any
        /// other array is used as is.
        /// </summary>
        private void SetUserAvatar(byte[] smallAvatar)
        {
            if (smallAvatar == null || smallAvatar.Length <= 0)
            {
                this.Icon = LoadImageHelper.LoadDefaultUserAvatar();
            }
            else
            {
                this.Icon = smallAvatar;
            }
        }


        /// <summary>
        /// The profile page is built from the current values, so changes made through
        /// UpdateDisplayName or UpdateUserAvatar carry into it.
        /// </summary>
        protected override async void OnTouchCommandExecute(object obj)
        {

            var viewModel = new ContactProfilePageViewModel(this.Id, this.DisplayName, this.Icon);

            await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<IContactProfilePageViewModel>(viewModel);
        }
    }
}
