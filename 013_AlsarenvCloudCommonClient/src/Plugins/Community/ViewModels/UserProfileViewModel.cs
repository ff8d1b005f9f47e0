/*
 * Holds the profile fields shown for one user: an avatar view model plus phone, region and
 * hospital key-value items. They start blank, LoadContactFromServer fills them from the contacts
 * manager, and ClearDatas returns them to the blank state. Region text is converted from its
 * stored three-part form into display names before it is shown.
 */
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class UserProfileViewModel : ViewModel
    {
        private readonly IContactsManager _contactsManager;

        public ContactAvatarViewModel ContactAvatarViewModel { get; }

        public KeyValueItemViewModel Phone { get; }

        public KeyValueItemViewModel Region { get; }

        public KeyValueItemViewModel Hospital { get; }

        public UserProfileViewModel()
        {
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            ContactAvatarViewModel = new ContactAvatarViewModel();
            Phone = new KeyValueItemViewModel("Phone", string.Empty);
            Region = new KeyValueItemViewModel("Region", string.Empty);
            Hospital = new KeyValueItemViewModel("Hospital", string.Empty);
            ContactAvatarViewModel.DisplayName = string.Empty;
            ContactAvatarViewModel.SmallAvatar = new byte[0];
        }
        /// <summary>
        /// Async void, so callers cannot await it. If no detail comes back, the previous values
        /// stay in place.
        /// </summary>
        public async void LoadContactFromServer(string id)
        {
            var userDetail = await _contactsManager.GetUserDetailAsync(id);
            if (userDetail == null)
                return;
            var user = userDetail.LocalUserAddress;
            Phone.Value = user.Phone;
            Region.Value = GetResionDisplayName(user.Region);
            Hospital.Value = user.Hospital;
            // A null or empty array falls back to the default avatar.
            if (user.SmallAvatar != null && user.SmallAvatar.Any())
            {
                ContactAvatarViewModel.SmallAvatar = user.SmallAvatar;
            }
            else
            {
                ContactAvatarViewModel.SmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
            }
            ContactAvatarViewModel.DisplayName = user.DisplayName;
        }

        /// <summary>
        /// Resets to the constructor state, which uses an empty avatar array rather than the
        /// default avatar.
        /// </summary>
        public void ClearDatas()
        {
            Phone.Value = string.Empty;
            Region.Value = string.Empty;
            Hospital.Value = string.Empty;
            ContactAvatarViewModel.DisplayName = string.Empty;
            ContactAvatarViewModel.SmallAvatar = new byte[0];
        }
        /// <summary>
        /// Only a value with exactly three '|'-separated parts is converted. Null, empty, or other
        /// shapes such as 'A|B' come back unchanged.
        /// </summary>
        private string GetResionDisplayName(string region)
        {
            if (!string.IsNullOrEmpty(region) && region.Contains("|"))
            {
                var regionNames = region.Split(new[] { "|" }, global::System.StringSplitOptions.None);
                if (regionNames.Length == 3)
                {
                    var countryDisplayName = RegionHelper.GetCountryName(regionNames[0]);
                    // Matches either the Chinese or the English display name for China, and only
                    // then are the province and city resolved.
                    if (countryDisplayName == "中国" || countryDisplayName == "China")
                    {
                        var provinceDynamicName = RegionHelper.GetChinaProvinceName(regionNames[1]);
                        var cityDynamicName = RegionHelper.GetChinaCityName(regionNames[1], regionNames[2]);
                        // For 'A|B|C' with A resolving to China, the result is the resolved
                        // country, province and city names joined by '|'.
                        region = countryDisplayName + "|" + provinceDynamicName + "|" + cityDynamicName;
                    }
                    else
                    {
                        // Cities in other countries are looked up from the country and city parts.
                        // The province part is dropped, so the result has two parts.
                        var cityDynamicName = RegionHelper.GetOtherCountryCityName(regionNames[0], regionNames[2]);
                        region = countryDisplayName + "|" + cityDynamicName;
                    }
                }
            }
            return region;
        }
    }
}
