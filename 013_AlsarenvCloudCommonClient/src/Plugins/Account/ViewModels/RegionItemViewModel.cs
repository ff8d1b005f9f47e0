/*
 * Lets the user choose a province and then a city of China, starting from a "|"-separated region
 * value stored in an account detail item. The province list is fixed at construction. Choosing a
 * province replaces the city list through RegionHelper, so Cities always follows SelectedProvince.
 * At construction the stored keys are turned into display names, and these names become the
 * initial selections.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class RegionItemViewModel : DetailItemViewModel
    {
        private string _selectedProvince;

        private IEnumerable<string> _cities;

        private string _selectedCity;

        public IEnumerable<string> Provinces { get; }

        public string SelectedProvince
        {
            get
            {
                return this._selectedProvince;
            }
            set
            {
                if (this._selectedProvince != value)
                {
                    this._selectedProvince = value;
                    this.OnPropertyChanged(() => this.SelectedProvince);
                    // The city list is recomputed only when the province actually changes.
                    // SelectedCity is not cleared, so it can still hold a city from the previous
                    // list.
                    this.Cities = RegionHelper.GetChinaCities(this._selectedProvince);
                }
            }
        }

        public IEnumerable<string> Cities
        {
            get
            {
                return this._cities;
            }
            // The setter is private, so only SelectedProvince replaces the list.
            private set
            {
                if (this._cities != value)
                {
                    this._cities = value;
                    this.OnPropertyChanged(() => this.Cities);
                }
            }
        }

        public string SelectedCity
        {
            get
            {
                return this._selectedCity;
            }
            set
            {
                if (this._selectedCity != value)
                {
                    this._selectedCity = value;
                    this.OnPropertyChanged(() => this.SelectedCity);
                }
            }
        }

        public RegionItemViewModel(AccountDetailItem accountDetailItem) : base(accountDetailItem)
        {
            string province = string.Empty;
            string city = string.Empty;
            // The item holds the region as "country|province|city" keys.
            var region = accountDetailItem.GetValue<string>()?.Split('|');
            // Any other part count, or a null value, leaves both names empty; for example, "a|b"
            // has only two parts. The first part is never used.
            if (region?.Length == 3)
            {
                province = RegionHelper.GetChinaProvinceName(region[1]);
                // The city lookup needs the province key as well as the city key.
                city = RegionHelper.GetChinaCityName(region[1], region[2]);
            }

            this.Provinces = RegionHelper.GetChinaProvinces();

            // Both stay empty strings unless the item names a province and city of China; the
            // province must be set before the city, because setting it replaces the city list.
            this.SelectedProvince = province;
            this.SelectedCity = city;
        }
    }
}
