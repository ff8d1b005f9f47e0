/*
 * Backs a modal page that edits one patch: its name, its description, its Sonopost or Terminal
 * target, and the app and OS versions it applies to. The version lists are filled from the patch
 * manager's system and custom versions. Each item's IsChecked change rebuilds a "; "-joined string
 * in AppVersion or OsVersion. The constructor must run Initialize first, because
 * InitVersionCollection reads _patchManager, and the collections must exist before the patch's
 * saved versions are checked in them. OnCommit sends the edited values to the patch manager and,
 * only on success, copies them back into the PatchInfoViewModel and closes the page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    internal class EditPatchPageViewModel : ModalPageViewModel, IEditPatchPageViewModel
    {
        /// <summary>
        /// The same separator splits the patch's saved version strings and joins the checked
        /// versions, so the two directions round-trip.
        /// </summary>
        private const string JoinString = "; ";
        private IPatchManager _patchManager;

        private string _appVersion;
        private string _patchDescription;
        private string _name;
        private string _osVersion;
        private bool _isSonopost;
        /// <summary>
        /// The patch being edited is updated in place only after a successful commit, so a failed
        /// or skipped commit leaves it untouched.
        /// </summary>
        private PatchInfoViewModel _patch;

        public ObservableCollection<VersionItemViewModel> AppVersionCollection { get; private set; }
        public ObservableCollection<VersionItemViewModel> OsVersionCollection { get; private set; }
        public ObservableCollection<string>               ModelCollection     { get; private set; }

        public string AppVersion
        {
            get => _appVersion;
            set
            {
                if (_appVersion != value)
                {
                    _appVersion = value;
                    OnPropertyChanged(() => AppVersion);
                }
            }
        }

        public string PatchDescription
        {
            get => _patchDescription;
            set
            {
                if (_patchDescription != value)
                {
                    _patchDescription = value;
                    OnPropertyChanged(() => PatchDescription);
                }
            }
        }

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

        public string OsVersion
        {
            get => _osVersion;
            set
            {
                if (_osVersion != value)
                {
                    _osVersion = value;
                    OnPropertyChanged(() => OsVersion);
                }
            }
        }

        /// <summary>
        /// Exposes the target as a translated label for the model picker. The setter compares the
        /// value against the current label, then stores true only when it equals the translated
        /// "Sonopost"; any other string selects Terminal. It also notifies ShowVersionInfo, which
        /// is false for Sonopost.
        /// </summary>
        public string IsSonopost
        {
            get { return _isSonopost ? TranslateHelper.Translate("Sonopost") : TranslateHelper.Translate("Terminal"); }
            set
            {
                if (IsSonopost != value)
                {
                    _isSonopost = value == TranslateHelper.Translate("Sonopost");
                    OnPropertyChanged(() => IsSonopost, () => ShowVersionInfo);
                }
            }
        }

        public bool ShowVersionInfo
        {
            get { return !_isSonopost; }
        }

        public ButtonCommand DeleteCommand { get; private set; }
        public ButtonCommand CommitCommand { get; private set; }

        public EditPatchPageViewModel(PatchInfoViewModel patch)
        {
            Initialize(patch);
            InitVersionCollection();
            // The version handlers are attached in InitVersionCollection before this runs, so any
            // IsChecked notification raised while the saved versions are marked reaches the same
            // handlers as a user's click.
            SetSelectAppVersion(patch.AppVersion);
            SetSelectOsVersion(patch.OsVersion);
            ModelCollection = new ObservableCollection<string>()
            {
                TranslateHelper.Translate("Sonopost"),
                TranslateHelper.Translate("Terminal")
            };
            // _isSonopost starts false, so the getter already reads Terminal. For a Terminal patch
            // the setter's equality check skips the update, and the state is still correct.
            IsSonopost = patch.IsSonopost ? TranslateHelper.Translate("Sonopost") : TranslateHelper.Translate("Terminal");
        }

        private void Initialize(PatchInfoViewModel patch)
        {
            _patchManager      = AppManager.Instance.GetManager<IPatchManager>();
            _patch             = patch;
            CommitCommand      = new ButtonCommand(OnCommit, "Commit");
            DeleteCommand      = new ButtonCommand(OnDeleteCommand, "Delete");
            PatchDescription   = _patch.PatchDescription;
            Name               = _patch.Name;
        }

        /// <summary>
        /// The command parameter is the row's VersionItemViewModel; anything else is ignored. The
        /// version is deleted through the patch manager and removed from its list, and the joined
        /// string is rebuilt because the removed item may have been checked.
        /// </summary>
        private void OnDeleteCommand(object obj)
        {
            VersionItemViewModel versionItemViewModel = obj as VersionItemViewModel;

            if (versionItemViewModel != null)
            {
                if (versionItemViewModel.ItemType == VersionType.Os)
                {
                    _patchManager.DeleteOsVersionInfo(versionItemViewModel.VersionName);
                    OsVersionCollection.Remove(versionItemViewModel);
                    SetOsVersion();
                }

                if (versionItemViewModel.ItemType == VersionType.Software)
                {
                    _patchManager.DeleteSoftVersionInfo(versionItemViewModel.VersionName);
                    AppVersionCollection.Remove(versionItemViewModel);
                    SetAppVersion();
                }
            }
        }

        /// <summary>
        /// The translated "NotLimited" label means no restriction and clears the selection.
        /// Otherwise the string is split on "; " with empty pieces dropped, e.g. "1.0; 2.0" gives
        /// "1.0" and "2.0", and the first item with each name is checked. Names absent from the
        /// list, such as "-", check nothing.
        /// </summary>
        private void SetSelectAppVersion(string appVersion)
        {
            if (appVersion == TranslateHelper.Translate("NotLimited"))
            {
                AppVersion = string.Empty;
                return;
            }

            string[] targetAppVersion = appVersion.Split(new string[] { JoinString }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < targetAppVersion.Length; i++)
            {
                string              version           = targetAppVersion[i];
                VersionItemViewModel systemVersionInfo = AppVersionCollection.FirstOrDefault(x => x.VersionName == version);

                if (systemVersionInfo != null)
                {
                    systemVersionInfo.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// This parses the string the same way as SetSelectAppVersion and applies the result to the
        /// OS list.
        /// </summary>
        private void SetSelectOsVersion(string osVersion)
        {
            if (osVersion == TranslateHelper.Translate("NotLimited"))
            {
                OsVersion = string.Empty;
                return;
            }

            string[] targetOsVersion = osVersion.Split(new string[] { JoinString }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < targetOsVersion.Length; i++)
            {
                string              version           = targetOsVersion[i];
                VersionItemViewModel systemVersionInfo = OsVersionCollection.FirstOrDefault(x => x.VersionName == version);

                if (systemVersionInfo != null)
                {
                    systemVersionInfo.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// System versions are added before custom ones, so they appear first, and for duplicate
        /// names they win the FirstOrDefault lookup in the SetSelect methods.
        /// </summary>
        private void InitVersionCollection()
        {
            AppVersionCollection = new ObservableCollection<VersionItemViewModel>();
            OsVersionCollection  = new ObservableCollection<VersionItemViewModel>();

            foreach (string info in _patchManager.GetSystemSoftwareVersions())
            {
                VersionItemViewModel model = new VersionItemViewModel(info, false, VersionType.Software);
                model.PropertyChanged += AppVersionChecked;
                AppVersionCollection.Add(model);
            }

            foreach (string info in _patchManager.GetCustomSoftwareVersions())
            {
                VersionItemViewModel model = new VersionItemViewModel(info, false, VersionType.Software);
                model.PropertyChanged += AppVersionChecked;
                AppVersionCollection.Add(model);
            }

            foreach (string info in _patchManager.GetSystemOsVersions())
            {
                VersionItemViewModel model = new VersionItemViewModel(info, false, VersionType.Os);
                model.PropertyChanged += OsVersionChecked;
                OsVersionCollection.Add(model);
            }

            foreach (string info in _patchManager.GetCustomOsVersions())
            {
                VersionItemViewModel model = new VersionItemViewModel(info, false, VersionType.Os);
                model.PropertyChanged += OsVersionChecked;
                OsVersionCollection.Add(model);
            }
        }

        /// <summary>
        /// Only IsChecked changes matter; other property notifications from an item are ignored.
        /// </summary>
        private void OsVersionChecked(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                SetOsVersion();
            }
        }

        /// <summary>
        /// Joins the checked names in list order, e.g. checked "Win7" and "Win10" give "Win7;
        /// Win10". With none checked the result is an empty string, which commit shows as
        /// NotLimited.
        /// </summary>
        private void SetOsVersion()
        {
            var ids = OsVersionCollection.Where(x => x.IsChecked)
                .Select(x => x.VersionName)
                .ToList();

            OsVersion = string.Join(JoinString, ids);
        }

        private void AppVersionChecked(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                SetAppVersion();
            }
        }

        /// <summary>
        /// This is the app-list counterpart of SetOsVersion, with the same ordering and the same
        /// empty result.
        /// </summary>
        private void SetAppVersion()
        {
            var ids = AppVersionCollection.Where(x => x.IsChecked)
                .Select(x => x.VersionName)
                .ToList();

            AppVersion = string.Join(JoinString, ids);
        }

        /// <summary>
        /// This is an async void command handler. IsBusy is cleared in finally, which also covers
        /// the early return for an empty name. Only a null or empty Name is rejected; other values
        /// go to the patch manager as typed.
        /// </summary>
        private async void OnCommit(object obj)
        {
            try
            {
                IsBusy = true;

                if (string.IsNullOrEmpty(Name))
                {
                    AppManager.Instance.GetManager<IUIManager>()
                              .ShowHintMessage("EmptyDesignation");
                    return;
                }

                // The raw joined strings are passed, so an unrestricted version reaches the
                // manager as an empty string, and the Sonopost flag is sent as a bool.
                var result = await AppManager.Instance.GetManager<IPatchManager>()
                                      .UpdatePatchInfoAsync(_patch.Patch.Id, Name, AppVersion, OsVersion, PatchDescription, _isSonopost);

                if (result)
                {
                    _patch.Name = _name;
                    _patch.PatchDescription = _patchDescription;
                    // Empty selections are shown as the translated NotLimited label, the same
                    // label the SetSelect methods read as no restriction when the page is opened
                    // again.
                    _patch.OsVersion = string.IsNullOrEmpty(_osVersion) ? TranslateHelper.Translate("NotLimited") : _osVersion;
                    _patch.AppVersion = string.IsNullOrEmpty(_appVersion) ? TranslateHelper.Translate("NotLimited") : _appVersion;
                    _patch.IsSonopost = _isSonopost;

                    // A Sonopost patch shows "-" for both versions, whatever was checked, because
                    // ShowVersionInfo is false for that target.
                    if (_isSonopost)
                    {
                        _patch.OsVersion = _patch.AppVersion = "-";
                    }

                    AppManager.Instance.GetManager<IUIManager>()
                              .ShowHintMessage("EditPatchSuccess");

                    // The page closes only on success; on failure it stays open with the edits
                    // kept.
                    OnClosedRequest();
                }
                else
                {
                    AppManager.Instance.GetManager<IUIManager>()
                              .ShowHintMessage("EditPatchFail");
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
