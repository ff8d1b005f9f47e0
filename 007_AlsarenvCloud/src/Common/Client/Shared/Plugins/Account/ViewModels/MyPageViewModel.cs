/*
 * Drives the account "my page". On each account-detail update pushed by the account manager, it
 * chooses one of two paths by the platform's login source. On mobile it copies avatar and name
 * fields into AvatarInfo. On PC it builds or refreshes the DetailItems rows and filters them by
 * version. After either path it shows or hides commands for visitor accounts. The sub-pages for QR
 * code, system settings and terminals are created once and reused each time they are opened. The
 * expert flag, the weekday roster and the case-upload switch are loaded through separate Init
 * methods. The account-update subscription made in the constructor is removed in DoDispose.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    /// <summary>
    /// Page view model whose state comes mostly from AccountDetailUpdated events rather than from a
    /// single load call.
    /// </summary>
    public class MyPageViewModel : BasePageViewModel
    {
        #region Private Fields

        /// <summary>
        /// Resolved once from AppManager in the constructor, along with the platform and UI
        /// managers; the event subscription below depends on it.
        /// </summary>
        private readonly IAccountManager _accountManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Backing field for IsLoading, which raises a change notification only when the value
        /// actually differs.
        /// </summary>
        private bool _isLoading;

        #endregion

        #region Public Properties

        /// <summary>
        /// Filled only on the PC login path: one row per AccountItemType, with the avatar row kept
        /// at index 0.
        /// </summary>
        public ObservableCollection<DetailItemViewModel> DetailItems { get; }

        /// <summary>
        /// Filled only on the mobile login path; on a visitor account its DetailCommand is hidden.
        /// </summary>
        public MyPageItemAvatarViewModel AvatarInfo { get; private set; }

        /// <summary>
        /// Built once in the constructor, and OnShowMyTerminal opens this same instance every time,
        /// so its state persists between visits.
        /// </summary>
        public MyTerminalPageViewModel MyTerminalPage { get; }

        public SystemSettingPageViewModel MobileSystemSetting { get; }
        /// <summary>
        /// Reused by OnShowQrCode; DoDispose unregisters its events, as it does for MyTerminalPage.
        /// </summary>
        public MyQrCodePageViewModel MyQrCode { get; }

        public RelayCommand ShowQrCode { get; }

        public RelayCommand ShowSystemSetting { get; }

        public RelayCommand ShowMyTerminal { get; }

        /// <summary>
        /// Hidden for visitor accounts and shown again for others when an account update arrives.
        /// </summary>
        public ButtonCommand ChangePasswordCommand { get; }

        #endregion

        #region Constructors

        /// <summary>Whether the user is a consultation expert (013's main page fills it after login; the roster and
        /// the case-upload switch concern experts).</summary>
        public bool IsExpert { get; private set; }

        /// <summary>The expert's roster: the seven weekdays, selected where the expert works.</summary>
        public ObservableCollection<WeekdayInfo> WeekdayInfos { get; } = new ObservableCollection<WeekdayInfo>();

        /// <summary>Whether the user is told when a case is uploaded (setting "CaseUploadNotification").</summary>
        public bool CaseUploadNotification { get; private set; }

        /// <summary>
        /// IsExpert is true only when a current account detail exists and its role is Expert, so a
        /// null detail yields false; the task is already complete when returned.
        /// </summary>
        public global::System.Threading.Tasks.Task InitExpertInfos()
        {
            IsExpert = _accountManager.CurrentAccountDetail?.ConsultationRoleType == ConsultationRoleType.Expert;
            OnPropertyChanged(() => IsExpert);
            return global::System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds exactly seven entries, for day numbers 0 to 6, cast to DayOfWeek (0 is Sunday)
        /// and translated for display. A day is selected only if some shift has that Day and
        /// NeedToWork; for example, a shift {Day = 1, NeedToWork = true} selects the Monday entry.
        /// If the roster call returns null, all seven entries stay unselected.
        /// </summary>
        public async global::System.Threading.Tasks.Task InitWeekdaysArray()
        {
            var shifts = (await AppManager.Instance.GetManager<IvCloudClientManager>().Account.GetRosterInfosAsync())?.ToList();
            WeekdayInfos.Clear();
            for (var day = 0; day < 7; day++)
            {
                WeekdayInfos.Add(new WeekdayInfo
                {
                    WeekNumber = day,
                    WeekDay = ((global::System.DayOfWeek)day).ToString().Translate(),
                    IsSelect = shifts?.Any(s => s.Day == day && s.NeedToWork) == true
                });
            }
        }

        /// <summary>
        /// Reads the stored setting, passing true as the fallback value, then raises a change
        /// notification so the bound switch refreshes.
        /// </summary>
        public global::System.Threading.Tasks.Task InitCaseUploadNotificationSwitch()
        {
            CaseUploadNotification = AppManager.Instance.GetManager<ISystemManager>().GetValue("CaseUploadNotification", true);
            OnPropertyChanged(() => CaseUploadNotification);
            return global::System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Subscribes to AccountDetailUpdated, so the instance must be disposed for DoDispose to
        /// remove that handler.
        /// </summary>
        public MyPageViewModel()
        {
            ChangePasswordCommand = new ButtonCommand(OnExecuteChangePassword, "ChangePassword", null);
            DetailItems = new ObservableCollection<DetailItemViewModel>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            _accountManager.AccountDetailUpdated += OnAccountDetailUpdated;

            AvatarInfo = new MyPageItemAvatarViewModel();
            ShowQrCode = new RelayCommand(OnShowQrCode, null);
            ShowSystemSetting = new RelayCommand(OnShowSystemSetting, null);
            ShowMyTerminal = new RelayCommand(OnShowMyTerminal, null);
            MyTerminalPage = new MyTerminalPageViewModel();
            MobileSystemSetting = new SystemSettingPageViewModel();
            MyQrCode = new MyQrCodePageViewModel();
        }

        #endregion

        #region Public Methods

        private void OnExecuteChangePassword(object o)
        {
            // Unlike the other pages, a fresh password view model is created on every execution,
            // so nothing carries over between opens.
            _uiManager.ShowPageAsync<IAlterPasswordPageViewModel>(new AlterPasswordViewModel(), false, false, null);
        }

        /// <summary>
        /// Read from the configuration manager on every access rather than cached; UpdatePcAccount
        /// reads it once per added row.
        /// </summary>
        public bool IsAllInOneVersion
        {
            get
            {
                return AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each of these three handlers shows the same instance built in the constructor.
        /// </summary>
        private void OnShowQrCode()
        {
            _uiManager.ShowPageAsync<IMyQrCodePageViewModel>(MyQrCode, false, true, null);
        }
        private void OnShowSystemSetting()
        {
            _uiManager.ShowPageAsync<ISystemSettingPageViewModel>(MobileSystemSetting, false, true, null);
        }
        private void OnShowMyTerminal()
        {
            _uiManager.ShowPageAsync<IMyTerminalPageViewModel>(MyTerminalPage, false, true, null);
        }

        /// <summary>
        /// Empty or null item lists are ignored. Otherwise all work runs inside the main
        /// dispatcher, and any exception is logged and swallowed rather than rethrown. A login
        /// source other than MobileDevice or PersonalComputer leaves the data untouched, but the
        /// visitor toggles below still run.
        /// </summary>
        private void OnAccountDetailUpdated(object sender, AccountDetailUpdatedArgs args)
        {
            try
            {
                if (args.Items == null || !args.Items.Any())
                {
                    return;
                }

                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                platformManager.MainDispatcher.Invoke(() =>
                {
                    switch (platformManager.LoginSource)
                    {
                        case LoginSource.MobileDevice:
                            UpdateMobileAccount(args);
                            break;
                        case LoginSource.PersonalComputer:
                            UpdatePcAccount(args);
                            break;
                    }

                    // Both branches set all four flags, so when a visitor account switches to a
                    // normal one, every command becomes visible again.
                    if (_accountManager.IsVisitor)
                    {
                        this.AvatarInfo.DetailCommand.IsVisible = false;
                        this.MyTerminalPage.AddCommand.IsVisible = false;
                        this.MyTerminalPage.IsVisitorMode = true;
                        this.ChangePasswordCommand.IsVisible = false;

                    }
                    else
                    {
                        this.AvatarInfo.DetailCommand.IsVisible = true;
                        this.MyTerminalPage.AddCommand.IsVisible = true;
                        this.MyTerminalPage.IsVisitorMode = false;
                        this.ChangePasswordCommand.IsVisible = true;
                    }
                });
            }
            catch (global::System.Exception ex)
            {
                Logger.WriteLineInfo(string.Format("OnAccountDetailUpdated error:{0}", ex));
            }
        }
        #endregion

        #region Helper
        /// <summary>
        /// Handles only four item types and ignores the rest; if a batch holds the same type twice,
        /// the later value wins.
        /// </summary>
        private void UpdateMobileAccount(AccountDetailUpdatedArgs args)
        {
            foreach (var item in args.Items)
            {
                switch (item.AccountItemType)
                {
                    //头像信息
                    case AccountItemType.SmallAvatar:
                        AvatarInfo.SmallAvator = item.GetValue<byte[]>();

                        break;
                    case AccountItemType.UserName:
                        AvatarInfo.Name = item.GetValue<string>();
                        break;
                    case AccountItemType.NickName:
                        AvatarInfo.NickName = item.GetValue<string>();
                        break;
                    case AccountItemType.FullName:
                        AvatarInfo.FullName = item.GetValue<string>();
                        break;

                }
            }
        }
        #endregion
        #region Helper

        /// <summary>
        /// Keeps at most one row per AccountItemType, matched on the row's Name. Unmatched items
        /// get a new row of a type-specific kind, and matched items are updated in place. After the
        /// loop, non-all-in-one builds keep only one of the FullName and NickName rows.
        /// </summary>
        private void UpdatePcAccount(AccountDetailUpdatedArgs args)
        {
            foreach (var item in args.Items)
            {

                var itemVm = DetailItems.FirstOrDefault(x => x.Name == item.AccountItemType);
                //添加
                if (itemVm == null)
                {
                    DetailItemViewModel accountDetailItem = null;
                    // Captured before the switch for the all-in-one filter below, which drops
                    // nickname rows in one case.
                    bool isNickName = item.AccountItemType == AccountItemType.NickName;
                    switch (item.AccountItemType)
                    {
                        case AccountItemType.SmallAvatar:
                            accountDetailItem = new AvatarViewModel(item);
                            break;
                        case AccountItemType.NickName:
                            // ChangeNickName is passed as the edit callback, so editing this row
                            // triggers the server update.
                            accountDetailItem = new EditItemViewModel(item, ChangeNickName)
                            {
                                Placeholder =
                                    TranslateHelper.Translate("EmptyNickNamePlaceholder"),
                                MaxLength = 20
                            };
                            break;
                        case AccountItemType.UserName:
                        case AccountItemType.FullName:
                            accountDetailItem = new TextItemViewModel(item);
                            break;
                        // Hospital and Department create no row, so they never appear and the
                        // update branch has nothing to refresh.
                        case AccountItemType.Hospital:
                            break;
                        case AccountItemType.Department:
                            break;
                    }
                    if (accountDetailItem != null)
                    {
                        // Called from OnAccountDetailUpdated, this code already runs on the main
                        // dispatcher; the Invoke keeps collection changes on that thread whoever
                        // calls it.
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            ///追加头像
                            if (accountDetailItem is AvatarViewModel)
                            {
                                DetailItems.Insert(0, accountDetailItem);
                            }
                            else
                            {
                                // In the all-in-one build, an inspection version without
                                // server-management permission keeps NickName but drops FullName.
                                // Every other all-in-one case drops NickName and keeps FullName.
                                if (IsAllInOneVersion)
                                {
                                    var ret = AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion && !AppManager.Instance.GetManager<IClientConfigurationManager>().HasServerManagementPermission;

                                    if (ret)
                                    {
                                        if (accountDetailItem.Name != AccountItemType.FullName)
                                        {
                                            DetailItems.Add(accountDetailItem);
                                        }
                                    }
                                    else
                                    {
                                        if (!isNickName)
                                        {
                                            DetailItems.Add(accountDetailItem);
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-all-in-one builds add every row here and prune FullName
                                    // or NickName after the loop.
                                    DetailItems.Add(accountDetailItem);
                                }
                            }
                        });
                    }
                }
                else
                {
                    // Each cast assumes the row was created by the matching case above. A UserName
                    // row is never refreshed once it has been added.
                    switch (item.AccountItemType)
                    {
                        case AccountItemType.SmallAvatar:
                            _platformManager.MainDispatcher.Invoke(
                                () => { ((AvatarViewModel) itemVm).ImageBytes = item.GetValue<byte[]>(); });
                            break;
                        case AccountItemType.NickName:
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                ((EditItemViewModel) itemVm).Value = item.GetValue<string>();
                            });
                            break;
                        case AccountItemType.FullName:
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                ((TextItemViewModel) itemVm).Value = item.GetValue<string>();
                            });
                            break;
                        case AccountItemType.Hospital:
                            break;
                        case AccountItemType.Department:
                            break;
                    }
                }
            }

            // In the non-all-in-one build, an empty FullName removes the FullName row, while a
            // non-empty one removes the NickName row instead. For example, FullName "Lee" hides
            // the nickname row. A removed row is not found on the next update, so it is recreated
            // and pruned again after each batch.
            if (!IsAllInOneVersion)
            {
                var item = DetailItems.FirstOrDefault(x => x.Name == AccountItemType.FullName);
                if (item != null)
                {
                    if (string.IsNullOrEmpty(((TextItemViewModel)item).Value))
                    {
                        DetailItems.Remove(item);
                    }
                    else
                    {
                        DetailItems.Remove(DetailItems.FirstOrDefault(x => x.Name == AccountItemType.NickName));
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Undoes the constructor's subscription and the event registrations of the two reused
        /// sub-pages, so the account manager no longer calls back into this instance.
        /// </summary>
        protected override void DoDispose()
        {
            MyTerminalPage.RemoveRegisteredEvent();
            MyQrCode.RemoveRegisteredEvent();
            _accountManager.AccountDetailUpdated -= OnAccountDetailUpdated;
        }

        /// <summary>
        /// An async void edit callback. It returns at once when the name is unchanged and sets
        /// IsBusy around the server call. A false result and an exception both show the same
        /// failure hint, and the exception is also logged.
        /// </summary>
        private async void ChangeNickName(string nickName)
        {
            if (_accountManager.CurrentAccountDetail.NickName == nickName)
            {
                return;
            }
            try
            {
                this.IsBusy = true;
                var ret = await _accountManager.ChangeNickNameAsync(nickName);
                if (ret)
                {
                    this._uiManager.ShowHintMessage("AlterUserInfoSueccess");
                }
                else
                {
                    this._uiManager.ShowHintMessage("AlterUserInfoFail");
                }
            }
            catch (global::System.Exception ex)
            {
                this._uiManager.ShowHintMessage("AlterUserInfoFail");
                Logger.WriteLineInfo(string.Format("Change Nick Name error:{0}", ex));
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        #region Properties

        /// <summary>
        /// Set from outside; raises a notification only on an actual change, as the guard prevents
        /// redundant refreshes.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                }
            }
        }

        #endregion
    }
}
