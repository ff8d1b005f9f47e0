/*
 * Lets the signed-in user edit their account details, then saves the nickname, region, hospital
 * and department through the account manager. The constructor reads the account detail once and
 * fills the bindable properties from it. It also subscribes to account updates so that a new small
 * avatar appears live, and DoDispose removes that handler. Region is kept as a
 * "country|province|city" string of keys: InitializeRegion parses it into the three selections and
 * OnSave rebuilds it. Setting a country reloads the provinces or cities, and setting a province
 * reloads the cities, so the selections must be assigned in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    internal class MyInfoPageViewModel : BasePageViewModel, IMyInfoPageViewModel
    {
        private readonly IAccountManager _accountManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Snapshot taken in the constructor and never replaced by later account updates; when it
        /// is null the fields stay empty and saving does nothing.
        /// </summary>
        private readonly AccountDetail _accountDetail;

        private string _userName;
        public string UserName
        {
            get => _userName;
            set
            {
                if (_userName == value) return;
                _userName = value;
                OnPropertyChanged();
            }
        }

        private bool _isFullNameVisible;
        public bool IsFullNameVisible
        {
            get => _isFullNameVisible;
            set
            {
                if (_isFullNameVisible == value) return;
                _isFullNameVisible = value;
                OnPropertyChanged();
            }
        }

        private string _fullName;
        public string FullName
        {
            get => _fullName;
            set
            {
                if (_fullName == value) return;
                _fullName = value;
                OnPropertyChanged();
                // Visibility follows the text, so a null, empty or whitespace-only full name hides
                // the field.
                IsFullNameVisible = !string.IsNullOrWhiteSpace(_fullName);
            }
        }

        private byte[] _avatar;
        public byte[] Avatar
        {
            get => _avatar;
            protected set
            {
                if (_avatar == value) return;
                _avatar = value;
                OnPropertyChanged(nameof(Avatar));
            }
        }

        private string _nickname;
        public string NickName
        {
            get => _nickname;
            set
            {
                if (_nickname == value) return;
                _nickname = value;
                OnPropertyChanged();
            }
        }

        private string _selectedCountry;
        public string SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                // Null and empty values are ignored, so this setter can move between countries but
                // can never clear the selection; a real change reloads the dependent lists.
                if (_selectedCountry != value && !string.IsNullOrEmpty(value))
                {
                    _selectedCountry = value;
                    OnPropertyChanged();
                    OnSelectedcoutryChanged();
                }
            }
        }

        /// <summary>
        /// Read from the configuration manager on each access rather than cached.
        /// </summary>
        public bool IsAllInOneVersion => AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion;

        private string _selectedProvince;
        public string SelectedProvince
        {
            get => _selectedProvince;
            set
            {
                if (_selectedProvince != value && !string.IsNullOrEmpty(value))
                {
                    _selectedProvince = value;
                    OnPropertyChanged();
                    OnSelectedprovinceChanged();
                }
            }
        }

        private string _selectedCity;
        public string SelectedCity
        {
            get => _selectedCity;
            set
            {
                if (_selectedCity != value && !string.IsNullOrEmpty(value))
                {
                    _selectedCity = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _hospital;
        public string Hospital
        {
            get => _hospital;
            set
            {
                if (_hospital == value) return;
                _hospital = value;
                OnPropertyChanged();
            }
        }

        private string _department;
        public string Department
        {
            get => _department;
            set
            {
                if (_department == value) return;
                _department = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when the selected country is not China; OnSave uses it to choose between the two
        /// region formats.
        /// </summary>
        private bool _isForeign;
        public bool IsForeign
        {
            get => _isForeign;
            set
            {
                if (_isForeign == value) return;
                _isForeign = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These lists are replaced with new lists when the selection changes, and each replacement
        /// raises its own property-changed notification.
        /// </summary>
        public IList<string> Provinces { get; private set; }
        public IList<string> Cities { get; private set; }
        public IList<string> Countries { get; private set; }

        public ICommand OkCommand { get; }
        public ICommand ChangeAvatarCommand { get; }

        public MyInfoPageViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountDetail = _accountManager.CurrentAccountDetail;
            OkCommand = new RelayCommand(OnSave);
            ChangeAvatarCommand = new RelayCommand(OnChangeAvatar);
            Initialize();
            // Subscribed after Initialize, so the snapshot's avatar is set first; the account
            // manager holds a reference to this page through the handler until DoDispose removes
            // it.
            _accountManager.AccountDetailUpdated += OnAccountDetailUpdated;
        }

        protected override void DoDispose()
        {
            _accountManager.AccountDetailUpdated -= OnAccountDetailUpdated;
            base.DoDispose();
        }

        private void Initialize()
        {
            // Countries is filled before the early return, so the picker has entries even without
            // an account detail, while Provinces and Cities start empty.
            Countries = RegionHelper.GetCountryNames().ToList();
            Provinces = new List<string>();
            Cities = new List<string>();
            if (_accountDetail == null) return;
            UserName = _accountDetail.Name;
            FullName = _accountDetail.FullName;
            SetUserAvatar(_accountDetail.SmallAvatar);
            NickName = _accountDetail.NickName;
            Hospital = _accountDetail.Hospital;
            Department = _accountDetail.Department;
            // Region is set last because setting the country resets the province and city to their
            // first entries.
            InitializeRegion(_accountDetail.Region);
        }

        private void InitializeRegion(string region)
        {
            // A value without "|", or one that does not split into exactly three parts, falls back
            // to the first country in the list. If the decoded country is not in the list, nothing
            // is selected and both dependent lists stay empty.
            if (!string.IsNullOrEmpty(region) && region.Contains("|"))
            {
                var arr = region.Split(new[] { "|" }, StringSplitOptions.None);
                if (arr.Length == 3)
                {
                    var countryName = RegionHelper.GetCountryName(arr[0]);
                    if (Countries.Contains(countryName))
                    {
                        // Setting the country first fills the dependent list and selects its first
                        // entries, and the assignments below then overwrite those defaults. For
                        // China, the province key arr[1] is needed both to name the province and
                        // to look up the city.
                        SelectedCountry = countryName;
                        if (_selectedCountry == "中国" || _selectedCountry == "China")
                        {
                            var provinceName = RegionHelper.GetChinaProvinceName(arr[1]);
                            SelectedProvince = provinceName;
                            var cityName = RegionHelper.GetChinaCityName(arr[1], arr[2]);
                            SelectedCity = cityName;
                        }
                        else
                        {
                            // For other countries the middle segment is skipped; the city comes
                            // from the first and third segments.
                            var cityName = RegionHelper.GetOtherCountryCityName(arr[0], arr[2]);
                            SelectedCity = cityName;
                        }
                    }
                }
                else
                {
                    SelectedCountry = Countries.FirstOrDefault();
                }
            }
            else
            {
                SelectedCountry = Countries.FirstOrDefault();
            }
        }

        private void OnSelectedcoutryChanged()
        {
            if (!string.IsNullOrEmpty(_selectedCountry))
            {
                // China is recognised by either of two display names; any other country gets its
                // city list directly, with no province level.
                if (_selectedCountry == "中国" || _selectedCountry == "China")
                {
                    Provinces = RegionHelper.GetChinaProvinces().ToList();
                    OnPropertyChanged(() => Provinces);
                    // Selecting the first province cascades through OnSelectedprovinceChanged,
                    // which loads that province's cities and selects the first one.
                    SelectedProvince = Provinces.FirstOrDefault();
                    IsForeign = false;
                }
                else
                {
                    Cities = RegionHelper.GetOtherCountryCities(_selectedCountry).ToList();
                    OnPropertyChanged(() => Cities);
                    // Written to the field because the setter rejects empty strings; this clears
                    // the province without raising a notification or reloading cities.
                    _selectedProvince = string.Empty;
                    SelectedCity = Cities.FirstOrDefault();
                    IsForeign = true;
                }
            }
            else
            {
                Provinces.Clear();
                Cities.Clear();
                SelectedCity = string.Empty;
                SelectedProvince = string.Empty;
            }
        }

        private void OnSelectedprovinceChanged()
        {
            if (!string.IsNullOrEmpty(_selectedProvince))
            {
                // Cities are reloaded on every province change, so an earlier city choice is
                // replaced by the first city of the new province.
                Cities = RegionHelper.GetChinaCities(_selectedProvince).ToList();
                OnPropertyChanged(() => Cities);
                SelectedCity = Cities.FirstOrDefault();
            }
            else
            {
                Cities.Clear();
                SelectedCity = string.Empty;
            }
        }

        private void SetUserAvatar(byte[] smallAvatar)
        {
            // Null or zero-length avatar data falls back to the default user avatar image.
            if (smallAvatar == null || smallAvatar.Length == 0)
                Avatar = LoadImageHelper.LoadDefaultUserAvatar();
            else
                Avatar = smallAvatar;
        }

        private async void OnSave()
        {
            try
            {
                if (_accountDetail != null)
                {
                    string region;
                    // A foreign region is "countryKey||cityName", with an empty province segment,
                    // so it still splits into the three parts InitializeRegion expects; a domestic
                    // region is "countryKey|provinceKey|cityKey".
                    if (_isForeign)
                    {
                        region = RegionHelper.GetCountryKey(_selectedCountry) + "||" + RegionHelper.GetOtherCountryCityName(_selectedCountry, _selectedCity);
                    }
                    else
                    {
                        region = RegionHelper.GetCountryKey(_selectedCountry) + "|" +
                                 RegionHelper.GetChinaProvinceKey(_selectedProvince) + "|" +
                                 RegionHelper.GetChinaCityKey(_selectedProvince, _selectedCity);
                    }

                    // The 30-character limits apply only to the inspection version. A null value
                    // passes, because the lifted comparison null > 30 is false. A 31-character
                    // hospital shows the hint and returns before any request is sent.
                    if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion)
                    {
                        if (Hospital?.Length > 30)
                        {
                            _uiManager.ShowHintMessage("HospitalExceedMaxLength");
                            return;
                        }
                        if (Department?.Length > 30)
                        {
                            _uiManager.ShowHintMessage("DepartmentExceedMaxLength");
                            return;
                        }
                    }

                    // IsBusy is set only after validation; the finally block clears it on every
                    // exit, including the early returns and a thrown exception.
                    IsBusy = true;
                    // Only the nickname, region, hospital and department are sent; the user name,
                    // full name and avatar are not saved here.
                    bool result = await _accountManager.ChangeAccountInfoAsync(NickName, region, Hospital, Department);

                    if (result)
                    {
                        _uiManager.ShowHintMessage("AlterUserInfoSueccess");
                        // The page closes only on success; after a failure it stays open with the
                        // user's edits.
                        OnClosedRequest();
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("AlterUserInfoFail");
                    }
                }
            }
            catch (Exception)
            {
                // Being async void, this handler has no caller to receive exceptions, so any
                // failure in the request is reported with the same failure hint.
                _uiManager.ShowHintMessage("AlterUserInfoFail");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnChangeAvatar()
        {
            // Guards the snapshot dereferences in the page call below.
            if (_accountDetail == null)
            {
                _uiManager.ShowHintMessage("Fail");
                return;
            }

            // The result of showing the avatar page is not used; Avatar changes only when
            // OnAccountDetailUpdated reports a new small avatar.
            await _uiManager.ShowPageAsync<IAlterAvatarPageViewModel>(new AlterAvatarPageViewMode(_accountDetail.AvatarImageToken, _accountDetail.SmallAvatar));
        }

        private void OnAccountDetailUpdated(object sender, AccountDetailUpdatedArgs e)
        {
            // Only the first SmallAvatar item in an update is used; other item types leave this
            // page's fields unchanged.
            AccountDetailItem item = e.Items.FirstOrDefault(t => t.AccountItemType == AccountItemType.SmallAvatar);
            if (item != null)
            {
                // Assigned as delivered, without SetUserAvatar's default-image fallback.
                Avatar = item.GetValue<byte[]>();
            }
        }
    }
}
