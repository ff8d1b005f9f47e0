/*
 * View model for a modal page that attaches a terminal to the current account, either by its
 * unique id or, after switching to the older flow, by name and password or by creating a new
 * terminal. Managers come from AppManager in the constructor; two account manager events are
 * subscribed there and dropped in DoDispose. The submit command routes to one of three async
 * handlers, each of which validates input, calls the account manager, maps the AssignResult to a
 * hint message and closes the page on success. Country, province and city setters cascade into one
 * another to refill region lists and, depending on the login source, load organizations at once or
 * on demand. A name search keeps TerminalIsExsit current, and that flag decides between assigning
 * and creating in the older flow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class AddNewTerminalViewModel : ModalPageViewModel, IAddNewTerminalViewModel
    {
        private readonly IAccountManager _accountManager;

        private readonly IUIManager _uiManager;

        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Cleared whenever the unique id is edited and set when a unique-id lookup reports the
        /// terminal does not exist.
        /// </summary>
        private string _terminalUniqueId;

        private string _terminalName;

        /// <summary>
        /// False means submit uses the unique-id flow; it becomes true only through the switch
        /// command.
        /// </summary>
        private bool _useOldAssignTerminalSulotion;

        private string _terminalModel;

        private string _password;

        private string _repeatPassword;

        private string _organizationDispalyName;

        private string _selectedProvince;

        private string _selectedCity;

        private string _terminalDescription;

        /// <summary>
        /// Landscape cover bytes captured from the account manager's cover-changed event, sent with
        /// the new image when a custom cover is uploaded.
        /// </summary>
        private byte[] _originalCoverImage;

        private bool _isPasswordVisible;

        private TeminalImageViewModel _terminalImage;

        /// <summary>
        /// Set by the constructor and by name searches; in the older flow it chooses assign-by-name
        /// (true) over create (false).
        /// </summary>
        private bool _terminalIsExsit;

        private bool _isAlsaren;

        /// <summary>
        /// Last organization picker opened, kept so its event handler can be detached before a new
        /// picker replaces it.
        /// </summary>
        private SelectOrganizationPageViewModel _selectOrganizationViewModel;

        private OrganizationInfo _organizationInfo;

        private bool _supportLive;

        /// <summary>
        /// Mobile only: marks that the city changed since organizations were last fetched, so the
        /// picker command refetches them.
        /// </summary>
        private bool _isRegionChanged;

        /// <summary>
        /// Organizations handed to the picker on mobile; separate from OrganizationList, which the
        /// desktop flow fills.
        /// </summary>
        private List<OrganizationInfo> _organizations;

        private string _selectedCountry;

        private bool _isForeign;

        private bool _terminalUniqueIdNotExist;

        private IClientConfigurationManager _clientConfigurationManager;

        public string TerminalUniqueId
        {
            get => _terminalUniqueId;
            set
            {
                if (_terminalUniqueId != value)
                {
                    _terminalUniqueId = value;
                    OnPropertyChanged(() => TerminalUniqueId);
                    // Editing the id hides any earlier not-found state.
                    TerminalUniquedIdNotExist = false;
                }
            }
        }

        public bool TerminalUniquedIdNotExist
        {
            get => _terminalUniqueIdNotExist;
            set
            {
                if (_terminalUniqueIdNotExist != value)
                {
                    _terminalUniqueIdNotExist = value;
                    OnPropertyChanged(() => TerminalUniquedIdNotExist);
                }
            }
        }

        public bool UseOldAssignTerminalSulotion
        {
            get => _useOldAssignTerminalSulotion;
            set
            {
                if (_useOldAssignTerminalSulotion != value)
                {
                    _useOldAssignTerminalSulotion = value;
                    OnPropertyChanged(() => UseOldAssignTerminalSulotion);
                }
            }
        }

        public bool IsAllInOneVersion { get; set; }

        public string TerminalName
        {
            get => _terminalName;
            set
            {
                if (_terminalName != value)
                {
                    _terminalName = value;
                    OnPropertyChanged(() => TerminalName);
                    // Each change to a non-empty name runs a name search, which can show a hint
                    // and update TerminalIsExsit.
                    if (!string.IsNullOrEmpty(_terminalName))
                    {
                        this.OnSearch(null);
                    }
                }
            }
        }

        public string TerminalModel
        {
            get => _terminalModel;
            set
            {
                if (_terminalModel != value)
                {
                    _terminalModel = value;
                    OnPropertyChanged("TerminalModel");
                }
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        public string RepeatPassword
        {
            get => _repeatPassword;
            set
            {
                if (_repeatPassword != value)
                {
                    _repeatPassword = value;
                    OnPropertyChanged("RepeatPassword");
                }
            }
        }

        public string OrganizationDispalyName
        {
            get => _organizationDispalyName;
            set
            {
                if (_organizationDispalyName != value)
                {
                    _organizationDispalyName = value;
                    OnPropertyChanged("OrganizationDispalyName");
                }
            }
        }

        public string SelectedProvince
        {
            get => _selectedProvince;
            set
            {
                // Null or empty values are ignored, so the stored province only ever changes to a
                // real name, and only then are cities reloaded.
                if (_selectedProvince != value && !string.IsNullOrEmpty(value))
                {
                    _selectedProvince = value;
                    OnPropertyChanged("SelectedProvince");
                    this.OnSelectedprovinceChanged();
                }
            }
        }

        public string SelectedCity
        {
            get => _selectedCity;
            set
            {
                // Same empty-value rule as the province; the follow-up depends on the login
                // source.
                if (_selectedCity != value && !string.IsNullOrEmpty(value))
                {
                    _selectedCity = value;
                    OnPropertyChanged("SelectedCity");
                    var sorce = _platformManager.LoginSource;
                    // On a PC the organization list for the new region loads at once; the two
                    // checks are independent, so another source does neither.
                    if (sorce == LoginSource.PersonalComputer)
                    {
                        LoadOrganizationList(_selectedCountry, _selectedProvince, _selectedCity);
                    }

                    if (sorce == LoginSource.MobileDevice)
                    {
                        // On mobile the fetch is deferred to the picker command; the display name
                        // goes back to the placeholder text.
                        _isRegionChanged = true;
                        this.OnSelectedCityChanged();
                    }
                }
            }
        }

        public string TerminalDescription
        {
            get => _terminalDescription;
            set
            {
                if (_terminalDescription != value)
                {
                    _terminalDescription = value;
                    OnPropertyChanged("TerminalDescription");
                }
            }
        }

        public bool IsPasswordVisible
        {
            get => _isPasswordVisible;
            set
            {
                if (_isPasswordVisible != value)
                {
                    _isPasswordVisible = value;
                    OnPropertyChanged("IsPasswordVisible");
                }
            }
        }

        public TeminalImageViewModel TerminalImage
        {
            get => _terminalImage;
            set
            {
                _terminalImage = value;
                OnPropertyChanged("TerminalImage");
            }
        }

        public bool TerminalIsExsit
        {
            get => _terminalIsExsit;
            set
            {
                if (_terminalIsExsit != value)
                {
                    _terminalIsExsit = value;
                    OnPropertyChanged("TerminalIsExsit");
                }
            }
        }

        public bool IsAlsaren
        {
            get => _isAlsaren;
            set
            {
                _isAlsaren = value;
                OnPropertyChanged("IsAlsaren");
            }
        }

        public bool SupportLive
        {
            get => _supportLive;
            set
            {
                if (_supportLive != value)
                {
                    _supportLive = value;
                    OnPropertyChanged("SupportLive");
                }
            }
        }

        public bool IsForeign
        {
            get => _isForeign;
            set
            {
                if (_isForeign != value)
                {
                    _isForeign = value;
                    OnPropertyChanged("IsForeign");
                }
            }
        }

        public ButtonCommand PasswordVisibleCommand { get; }

        public IList<string> Countries { get; private set; }

        public IList<string> Provinces { get; private set; }

        public IList<string> Cities { get; private set; }


        public ButtonCommand SelectOrganizationCommand { get; }

        public ButtonCommand SearchCommand { get; }

        public global::System.Windows.Input.ICommand CheckedCommand { get; }

        public ObservableCollection<OrganizationInfo> OrganizationList { get; private set; }

        public OrganizationInfo SelectedOrganization
        {
            get => _organizationInfo;
            set
            {
                if (_organizationInfo != value)
                {
                    _organizationInfo = value;
                    // Keeps the text that CheckOrganization validates in step with the chosen
                    // organization; null clears it to an empty string.
                    this.OrganizationDispalyName = _organizationInfo == null ? string.Empty : _organizationInfo.DisplayName;
                    this.OnPropertyChanged(() => SelectedOrganization);
                }
            }
        }

        public string SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                // Empty values are ignored; a real change cascades into province and city lists
                // via OnSelectedcoutryChanged.
                if (_selectedCountry != value && !string.IsNullOrEmpty(value))
                {
                    _selectedCountry = value;
                    this.OnPropertyChanged("SelectedCountry");
                    this.OnSelectedcoutryChanged();
                }
            }
        }

        public ButtonCommand SwitchToOldAssignTerminalCommand { get; }

        public AddNewTerminalViewModel(string terminalName, bool isAlsaren, bool terminalExist)
        {
            // Managers and commands are set up before TerminalName is assigned, because the name
            // setter can start a search that uses _accountManager and _uiManager.
            this.IsAllInOneVersion = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion;

            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            this._accountManager.RequestFinished += this.OnRequestFinished;
            this._accountManager.TermianlCoverChanged += TermianlCoverChanged;
            this._platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            this.PasswordVisibleCommand = new ButtonCommand(this.OnPasswordVisible);
            this.SelectOrganizationCommand = new ButtonCommand(this.OnSelectOrganizationCommand);
            this.SearchCommand = new ButtonCommand(this.OnSearch);
            this.CheckedCommand = new ButtonCommand(this.OnChecked);

            // Hidden until a unique-id assignment reports the terminal as not existing.
            this.SwitchToOldAssignTerminalCommand = new ButtonCommand(OnSwitchToOldAssignTerminal, "OldVersion")
            {
                IsVisible = false
            };

            TerminalName = terminalName;
            // The search started by the name assignment above can finish later and replace this
            // value.
            TerminalIsExsit = terminalExist;
            IsAlsaren = isAlsaren;
            // Init runs last; setting the first country inside it starts the region cascade.
            Init();
        }

        /// <summary>
        /// Moves the user into the older flow, reusing the entered unique id as the terminal name;
        /// that assignment triggers a name search, which in turn sets TerminalIsExsit.
        /// </summary>
        private void OnSwitchToOldAssignTerminal(object obj)
        {
            TerminalUniquedIdNotExist = false;
            UseOldAssignTerminalSulotion = true;
            TerminalName = TerminalUniqueId;
        }

        /// <summary>
        /// The unique-id flow is the default; the older flow assigns an existing terminal by name
        /// and password or creates a new one.
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            if (UseOldAssignTerminalSulotion)
            {
                if (TerminalIsExsit)
                {
                    this.OnAssignTerminalByTerminalName();
                }
                else
                {
                    this.OnCreateTermianl();
                }
            }
            else
            {
                OnAssignTerminal();
            }
        }

        /// <summary>
        /// The event's flag is inverted: true (finished) clears busy, false sets it.
        /// </summary>
        private void OnRequestFinished(object sender, bool e)
        {
            IsBusy = !e;
        }

        /// <summary>
        /// async void, so exceptions are caught and logged here and busy is always cleared in
        /// finally.
        /// </summary>
        private async void OnAssignTerminal()
        {
            try
            {
                if (string.IsNullOrEmpty(TerminalUniqueId))
                {
                    this._uiManager.ShowHintMessage("EnterTerminalUniqueId");
                    return;
                }

                if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion)
                {
                    // In the inspection version an id of 31 or more characters is rejected before
                    // any request; 30 is allowed.
                    if (TerminalUniqueId?.Length > 30)
                    {
                        this._uiManager.ShowHintMessage("TerminalUniqueIdExceedMaxLength");
                        return;
                    }
                }

                IsBusy = true;
                var assignResult = await _accountManager.AssignTerminalByUniqueIdAsync(TerminalUniqueId);

                switch (assignResult.Result)
                {
                    case AssignResult.Success:
                        _uiManager.ShowHintMessage("AssignTerminalSuccess");
                        // The page closes first; when the result allows editing, the terminal
                        // settings page then opens for the same id.
                        OnClosedRequest();

                        if (assignResult.CanEditInfo)
                        {
                            await _uiManager.ShowPageAsync<ITerminalSettingPageViewModel>(
                                new TerminalSettingPageViewModel(TerminalUniqueId), false);
                        }

                        break;
                    case AssignResult.TerminalNotExist:
                        // On the OEM or all-in-one builds an unknown id is just an error;
                        // elsewhere the page flags it and offers the switch to the older flow.
                        if (_platformManager.IsCarotidOem || IsAllInOneVersion)
                        {
                            _uiManager.ShowHintMessage("TerminalCodeError");
                        }
                        else
                        {
                            TerminalUniquedIdNotExist = true;
                            this.SwitchToOldAssignTerminalCommand.IsVisible = true;
                        }
                        break;
                    case AssignResult.Fail:
                        _uiManager.ShowHintMessage("AssignTerminalFail");
                        break;
                    case AssignResult.TerminalExist:
                        _uiManager.ShowHintMessage("ExistInTerminalList");
                        break;
                    // Any other result is reported as a timeout.
                    default:
                        _uiManager.ShowHintMessage("RequestTimeOut");
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Assign terminal Failed, ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns true when a terminal with the same name, ignoring case, is already in the
        /// account's list; for example "Room1" matches "ROOM1".
        /// </summary>
        private bool CheckAssignTerminal()
        {
            // Works on a copy of the account's terminals rather than the manager's collection
            // directly.
            List<TerminalInfo> terminals = new List<TerminalInfo>(_accountManager.Terminals);
            TerminalInfo info = terminals.Find(x => x.Name.ToLower() == TerminalName.ToLower());

            if (info != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// OrganizationList must exist before SelectedCountry is set, since on a PC the cascade can
        /// load organizations into it.
        /// </summary>
        private void Init()
        {
            this.OrganizationList = new ObservableCollection<OrganizationInfo>();
            this.Countries = RegionHelper.GetCountryNames().ToList();
            this.SelectedCountry = Countries.FirstOrDefault();
            this.OnPropertyChanged(() => Countries);

            IsPasswordVisible = true;
            this.TerminalImage = new TeminalImageViewModel();
            // The placeholder is treated by CheckOrganization as "no organization chosen".
            this.OrganizationDispalyName = TranslateHelper.Translate("SelectOrganization");
        }

        private void TermianlCoverChanged(object sender, TerminalCoverIamgeChangedArgs e)
        {
            // Only a custom cover (no recommended poster) is captured; among the items, the last
            // one of landscape type wins.
            if (string.IsNullOrEmpty(e.RecommendedPosterName))
            {
                foreach (var item in e.Items)
                {
                    switch (item.IamgeType)
                    {
                        case CoverIamgeType.Landspape:
                            this._originalCoverImage = item.ImageData;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void OnChecked(object obj)
        {
            SupportLive = !SupportLive;
        }

        /// <summary>
        /// Sets the backing field directly, so SelectedOrganization raises no change here; only the
        /// display name is updated.
        /// </summary>
        private void OnOrganizationSelected(object sender, OrganizationInfo organizationInfo)
        {
            _organizationInfo = organizationInfo;
            // An organization without an Id has not been saved yet; any earlier unsaved entry is
            // removed so the list holds at most one, then the new one is added.
            if (string.IsNullOrEmpty(organizationInfo.Id))
            {
                _organizations.RemoveAll(x => string.IsNullOrEmpty(x.Id));
                _organizations.Add(organizationInfo);
            }
            OrganizationDispalyName = _organizationInfo.DisplayName;
        }

        /// <summary>
        /// Nothing happens until both country and city are set; the province may be empty for
        /// countries other than China.
        /// </summary>
        private async void OnSelectOrganizationCommand(object obj)
        {
            if (!string.IsNullOrEmpty(_selectedCountry) && !string.IsNullOrEmpty(_selectedCity))
            {
                if (_isRegionChanged)
                {
                    try
                    {
                        IsBusy = true;
                        var result = await _accountManager.GetOrganizationInfosAsync(_selectedCountry, _selectedProvince, _selectedCity);
                        // Fetched organizations are cached in _organizations, and the region flag
                        // is cleared so reopening the picker does not refetch.
                        this._organizations = result.ToList();
                        _isRegionChanged = false;
                    }
                    catch (Exception e)
                    {
                        this._uiManager.ShowHintMessage("CanNotGetOrganiztionList");
                        Logger.WriteLineError($"CanNotGetOrganiztionList ex:{e}");
                        // On failure the picker is not shown; the finally block still clears busy.
                        return;
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }

                if (_selectOrganizationViewModel != null)
                {
                    // Detaching the old picker's handler keeps a stale picker from changing the
                    // selection.
                    _selectOrganizationViewModel.OrganizationSelected -= OnOrganizationSelected;
                }

                _selectOrganizationViewModel = new SelectOrganizationPageViewModel(_organizations);
                _selectOrganizationViewModel.OrganizationSelected += OnOrganizationSelected;
                await this._uiManager.ShowPageAsync<ISelectOrganizationPageViewModel>(_selectOrganizationViewModel);
            }
        }

        private void OnPasswordVisible(object obj)
        {
            IsPasswordVisible = !IsPasswordVisible;
        }

        private void OnSelectedCityChanged()
        {
            this.OrganizationDispalyName = TranslateHelper.Translate("SelectOrganization");
        }

        /// <summary>
        /// Desktop path: replaces OrganizationList with the fetched one, announces it, and
        /// preselects the first entry, which also updates the display name.
        /// </summary>
        private async void LoadOrganizationList(string country, string province, string city)
        {
            try
            {
                IsBusy = true;
                var result = await _accountManager.GetOrganizationInfosAsync(country, province, city);
                if (result != null)
                {
                    var organizationInfos = result.ToList();
                    this.OrganizationList = new ObservableCollection<OrganizationInfo>(organizationInfos);
                    OnPropertyChanged(() => OrganizationList);
                    this.SelectedOrganization = OrganizationList.FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                this._uiManager.ShowHintMessage("CanNotGetOrganiztionList");
                Logger.WriteLineError($"CanNotGetOrganiztionList ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Busy is set before validation; the finally block clears it on every return path.
        /// </summary>
        private async void OnCreateTermianl()
        {
            try
            {
                IsBusy = true;
                // CheckParameter returns the first failing rule as translated text, or empty when
                // all pass.
                string invalidMessage = this.CheckParameter();
                if (!string.IsNullOrEmpty(invalidMessage))
                {
                    _uiManager.ShowHintMessage(invalidMessage);
                    return;
                }

                // The length check comes after the blank check in CheckParameter, so a missing
                // password is reported as missing, not as too short.
                if (!CheckPassworLength())
                {
                    _uiManager.ShowHintMessage("PasswordLengthError");
                    return;
                }

                bool isRecommendPoster = !String.IsNullOrEmpty(this.TerminalImage.RecommendedPosterName);
                string organizazionId = string.Empty;
                // The all-in-one build uses fixed region strings, the organization id from the
                // organization manager, a new GUID in the organization-name slot and a fixed
                // description, instead of the chosen region and organization.
                if (_clientConfigurationManager.IsAllInOneVersion)
                {
                    organizazionId = AppManager.Instance.GetManager<IOrganizationInfoManager>().GetPersonalFenritorOrganization();
                }
                NewTerminalInfo newInfo = _clientConfigurationManager.IsAllInOneVersion ? new NewTerminalInfo(TerminalName, Password, TerminalModel, "China", "Jiangsu", "Suzhou", TerminalDescription, organizazionId, Guid.NewGuid().ToString(), "PersonalFenritorOrganization", true, isRecommendPoster) :
                        new NewTerminalInfo(TerminalName, Password, TerminalModel, SelectedCountry, SelectedProvince, SelectedCity, TerminalDescription, _organizationInfo.Id, _organizationInfo.OrganizationName, _organizationInfo.Description, true, isRecommendPoster);
                Logger.WriteLineInfo($"create terminal,name:{TerminalName},description:{TerminalDescription},organizationId:{_organizationInfo?.Id},organizationName:{_organizationInfo?.OrganizationName},organizationDes{_organizationInfo?.Description}");
                AssignResult result;
                // Three upload cases: custom image sends the captured original cover plus the new
                // bytes; recommended poster sends only its name; unchanged cover sends nulls.
                if (this.TerminalImage.CoverChanged)
                {
                    if (string.IsNullOrEmpty(this.TerminalImage.RecommendedPosterName))
                    {
                        result = await _accountManager.AddNewTermianlAsync(newInfo, this._originalCoverImage,
                            this.TerminalImage.ImageData);
                    }
                    else
                    {
                        result = await _accountManager.AddNewTermianlAsync(newInfo, this.TerminalImage.RecommendedPosterName);
                    }
                }
                else
                {
                    result = await _accountManager.AddNewTermianlAsync(newInfo, null, null);
                }

                switch (result)
                {
                    case AssignResult.Success:
                        this._uiManager.ShowHintMessage("CreateTerminalSuccess");
                        OnClosedRequest();
                        break;
                    case AssignResult.RequestTimeOut:
                        this._uiManager.ShowHintMessage("RequestTimeOut");
                        break;
                    case AssignResult.ExccedMaxRegisterTerminalCount:
                        _uiManager.ShowHintMessage("ExccedMaxRegisterTerminalCount");
                        break;
                    case AssignResult.TerminalExist:
                        _uiManager.ShowHintMessage("TerminalIsExist");
                        break;
                    case AssignResult.DuplicatedOrganizationName:
                        _uiManager.ShowHintMessage("DuplicatedOrganizationName");
                        break;
                    case AssignResult.UploadCoverFail:
                        _uiManager.ShowHintMessage("UploadCoverFail");
                        break;
                    default:
                        _uiManager.ShowHintMessage("CreateTerminalFail");
                        break;
                }

                // Logged for every result that reaches this point, not only failures.
                Logger.WriteLineError($"Create terminal result:{result}");
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Create terminal Failed, ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Treats the translated placeholder like a blank value, so an untouched organization field
        /// fails with messageKey's text.
        /// </summary>
        private string CheckOrganization(string parameter, string messageKey)
        {
            string message = string.Empty;
            if (parameter == TranslateHelper.Translate("SelectOrganization") || string.IsNullOrWhiteSpace(parameter))
            {
                message = TranslateHelper.Translate(messageKey);
            }

            return message;
        }

        /// <summary>
        /// Rules are added in a fixed order and the first non-empty message wins. For example, a
        /// 21-character name with mismatched passwords reports the mismatch, because that rule is
        /// added before the length rule.
        /// </summary>
        private string CheckParameter()
        {
            List<string> parameterists = new List<string>
            {
                CheckParameter(_terminalName, "TerminalNameNote"),
                CheckParameter(_terminalModel, "TerminalModelNote"),
                CheckParameter(_password, "TerminalPasswordNote"),
                CheckParameter(_terminalDescription, "TerminalDescriptionNote"),
            };

            // Region and organization are only checked outside the all-in-one build; the province
            // is required only for China, under either of the two names compared.
            if (!_clientConfigurationManager.IsAllInOneVersion)
            {
                if (_selectedCountry == "中国" || _selectedCountry == "China")
                {
                    parameterists.Add(CheckParameter(_selectedProvince, "TerminnalProvinceNote"));
                }

                parameterists.Add(CheckOrganization(_organizationDispalyName, "OrganizationNote"));
                parameterists.Add(CheckParameter(_selectedCountry, "CountryNote"));
                parameterists.Add(CheckParameter(_selectedCity, "TerminalCityNote"));
            }

            if (_password != _repeatPassword)
            {
                parameterists.Add(TranslateHelper.Translate("TerminalPasswordNotMatch"));
            }

            // With a null name or description the lifted comparison is false, so these length
            // rules only fire on real text; blanks are already caught above.
            if (_terminalName?.Length > 20)
            {
                parameterists.Add(TranslateHelper.Translate("TerminalNameLengthError"));
            }

            if ((_terminalDescription?.Length) > 50)
            {
                parameterists.Add(TranslateHelper.Translate("TerminalDescriptionLengthError"));
            }

            var message = parameterists.FirstOrDefault(x => x != string.Empty);

            return message == null ? string.Empty : message;
        }

        /// <summary>
        /// Null, empty and whitespace-only values all fail; the result is the translated message,
        /// or an empty string on success.
        /// </summary>
        private string CheckParameter(string parameter, string messageKey)
        {
            string message = string.Empty;
            if (string.IsNullOrWhiteSpace(parameter))
            {
                message = TranslateHelper.Translate(messageKey);
            }

            return message;
        }

        /// <summary>
        /// Reduced rule set for assigning by name: name, password and the repeat match, checked in
        /// that order.
        /// </summary>
        private string CheckTermianlAndPassword()
        {
            List<string> parameterists = new List<string>
            {
                CheckParameter(_terminalName, "TerminalNameNote"),
                CheckParameter(_password, "TerminalPasswordNote")
            };

            if (_password != _repeatPassword)
            {
                parameterists.Add(TranslateHelper.Translate("TerminalPasswordNotMatch"));
            }

            var message = parameterists.FirstOrDefault(x => x != string.Empty);

            return message == null ? string.Empty : message;
        }

        /// <summary>
        /// Accepts 6 to 20 characters inclusive; "12345" fails and "123456" passes.
        /// </summary>
        private bool CheckPassworLength()
        {
            if (_password.Length < 6 || _password.Length > 20)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Local checks run before busy is set: blanks, password length, then whether the name is
        /// already assigned to this account.
        /// </summary>
        private async void OnAssignTerminalByTerminalName()
        {
            try
            {
                string invalidMessage = CheckTermianlAndPassword();
                if (!string.IsNullOrWhiteSpace(invalidMessage))
                {
                    _uiManager.ShowHintMessage(invalidMessage);
                    return;
                }

                if (!CheckPassworLength())
                {
                    _uiManager.ShowHintMessage("PasswordLengthError");
                    return;
                }

                if (CheckAssignTerminal())
                {
                    _uiManager.ShowHintMessage("ExistInTerminalList");
                    return;
                }

                IsBusy = true;
                // Any result other than success, wrong password or fail is shown as a timeout.
                var result = await _accountManager.AssignTerminalAsync(_terminalName, _password);
                switch (result)
                {
                    case AssignResult.Success:
                        _uiManager.ShowHintMessage("AssignTerminalSuccess");
                        OnClosedRequest();
                        break;
                    case AssignResult.WrongPassword:
                        _uiManager.ShowHintMessage("TerminalWrongPassword");
                        break;
                    case AssignResult.Fail:
                        _uiManager.ShowHintMessage("AssignTerminalFail");
                        break;
                    default:
                        _uiManager.ShowHintMessage("RequestTimeOut");
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Assign terminal Failed, ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnSearch(object obj)
        {
            try
            {
                // A blank name does nothing. Busy is cleared right after the await, or in the
                // catch block when the request throws.
                if (!string.IsNullOrWhiteSpace(_terminalName))
                {
                    // A name already in the account's list is reported without a server request,
                    // and TerminalIsExsit is left unchanged.
                    if (CheckAssignTerminal())
                    {
                        _uiManager.ShowHintMessage("ExistInTerminalList");
                        return;
                    }

                    IsBusy = true;
                    var result = await _accountManager.IsTerminalExistingAsync(_terminalName);
                    IsBusy = false;
                    // Only Exist and NotExist update TerminalIsExsit; any other result keeps the
                    // previous value.
                    switch (result)
                    {
                        case CheckResult.Exist:
                            _uiManager.ShowHintMessage("TeminalExist");
                            TerminalIsExsit = true;
                            break;
                        case CheckResult.NotExist:
                            _uiManager.ShowHintMessage("TerminalNotExist");
                            TerminalIsExsit = false;
                            break;
                        default:
                            _uiManager.ShowHintMessage("RequestTimeOut");
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Search terminal exist Failed, ex:{e}");
                IsBusy = false;
            }
        }

        private void OnSelectedcoutryChanged()
        {
            if (!string.IsNullOrEmpty(_selectedCountry))
            {
                // China fills provinces and picks the first, whose setter then loads cities and
                // the first city; other countries skip provinces.
                if (_selectedCountry == "中国" || _selectedCountry == "China")
                {
                    this.Provinces = RegionHelper.GetChinaProvinces().ToList();
                    this.OnPropertyChanged(() => Provinces);
                    this.SelectedProvince = this.Provinces.FirstOrDefault();
                    IsForeign = false;
                }
                else
                {
                    // Written to the field directly, since the province setter ignores empty
                    // values.
                    _selectedProvince = string.Empty;
                    this.Cities = RegionHelper.GetOtherCountryCities(_selectedCountry).ToList();
                    this.OnPropertyChanged(() => Cities);
                    // Choosing the first city runs the city setter, which loads organizations on a
                    // PC or marks the region changed on mobile.
                    this.SelectedCity = this.Cities.FirstOrDefault();
                    IsForeign = true;
                }
            }
            else
            {
                this.Provinces.Clear();
                this.Cities.Clear();
                this.SelectedCity = string.Empty;
                this.SelectedProvince = string.Empty;
            }
        }

        private void OnSelectedprovinceChanged()
        {
            if (!string.IsNullOrEmpty(_selectedProvince))
            {
                // Picking the first city cascades through the city setter just as it does for
                // countries.
                this.Cities = RegionHelper.GetChinaCities(_selectedProvince).ToList();
                this.OnPropertyChanged(() => Cities);
                this.SelectedCity = this.Cities.FirstOrDefault();
            }
            else
            {
                this.Cities.Clear();
                this.SelectedCity = string.Empty;
            }
        }

        /// <summary>
        /// Returns true when no entry in OrganizationList has exactly this name; the comparison is
        /// case-sensitive.
        /// </summary>
        public bool CheckOrganizationName(string name)
        {
            if (OrganizationList.FirstOrDefault(x => x.OrganizationName == name) != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same exact-match check as CheckOrganizationName, applied to descriptions.
        /// </summary>
        public bool CheckOrganizationDescription(string description)
        {
            if (OrganizationList.FirstOrDefault(x => x.Description == description) != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Appends the organization and selects it, which also sets the display name used by
        /// validation.
        /// </summary>
        public void AddNewOrganization(OrganizationInfo organizationInfo)
        {
            this.OrganizationList.Add(organizationInfo);
            SelectedOrganization = organizationInfo;
        }

        /// <summary>
        /// Removes the two handlers added in the constructor, so the account manager's events no
        /// longer reach this instance.
        /// </summary>
        protected override void DoDispose()
        {
            this._accountManager.TermianlCoverChanged -= this.TermianlCoverChanged;
            this._accountManager.RequestFinished -= this.OnRequestFinished;
        }
    }
}
