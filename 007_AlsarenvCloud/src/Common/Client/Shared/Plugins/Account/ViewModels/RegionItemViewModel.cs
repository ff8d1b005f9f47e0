/*
 * Region row with two linked selections drawn from RegionHelper's China data. Choosing a province
 * replaces the city list with that province's cities, but the chosen city stays as it is. The
 * constructor turns the stored keys into display names and applies them as the starting selection.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    public class RegionItemViewModel : DetailItemViewModel
    {
        public IEnumerable<string> Provinces{ get; }
        
        private string _selectedProvince;
        public string SelectedProvince
        {
            get => _selectedProvince;
            set
            {
                if (_selectedProvince != value)
                {
                    _selectedProvince = value;
                    OnPropertyChanged(() => SelectedProvince);

                    // Runs only when the province really changes, after the notification for
                    // SelectedProvince.
                    Cities = RegionHelper.GetChinaCities(_selectedProvince);
                }
            }
        }
        
        private IEnumerable<string> _cities;
        public IEnumerable<string> Cities
        {
            get => _cities;
            private set
            {
                if (_cities != value)
                {
                    // Compared by reference, so a new sequence with the same cities still raises a
                    // notification.
                    _cities = value;
                    OnPropertyChanged(() => Cities);
                }
            }
        }
        
        private string _selectedCity;
        public string SelectedCity
        {
            get => _selectedCity;
            set
            {
                if (_selectedCity != value)
                {
                    _selectedCity = value;
                    OnPropertyChanged(() => SelectedCity);
                }
            }
        }
        
        public RegionItemViewModel(AccountDetailItem accountDetailItem) : base(accountDetailItem)
        {
            // Selection starts from the detail's stored "country|province|city" keys, and stays
            // empty unless they name a province and city of China.
            var tmp = string.Empty;
            var tmp2 = string.Empty;
            // For example "a|b|c" splits into three parts, and only parts 1 and 2 (province and
            // city keys) are used; a null value or any other part count keeps both names empty.
            var region = accountDetailItem.GetValue<string>()?.Split('|');
            if (region?.Length == 3)
            {
                tmp = RegionHelper.GetChinaProvinceName(region[1]);
                tmp2 = RegionHelper.GetChinaCityName(region[1], region[2]);
            }
            Provinces = RegionHelper.GetChinaProvinces();
            // The province must be set before the city, because setting the province replaces
            // Cities.
            SelectedProvince = tmp;
            SelectedCity = tmp2;
        }
    }
}
