/*
 * Modal page model for editing one patch's name, description, target type, and allowed app and OS
 * versions. The constructor fills the version lists from the patch manager and ticks the entries
 * named in the patch's "; "-joined version strings. Each item's IsChecked change rebuilds
 * AppVersion or OsVersion by joining the ticked names. Commit sends the edited values to the patch
 * manager. On success it copies them into the PatchInfoViewModel passed in, so whatever displays
 * that object sees the edit, and then asks to close. Delete removes a version from the manager and
 * the list, then rebuilds the joined string.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

using Alsaren.IUS.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Controls;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Messages;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Properties;
using Alsaren.IUS.Common.Utilities;

using Prism.Events;
using Alsaren.vCloud.Common.Client.Shared.Messages.PatchFileManageMsg;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Settings;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Settings.Enum;
using Xamarin.Forms;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    internal class EditPatchPageViewModel : ModalPageViewModel, IEditPatchPageViewModel
    {
        /// <summary>
        /// Used both to split the patch's stored version strings and to join ticked names back, so
        /// the two forms must match; for example, ticked "1.0" and "2.0" give "1.0; 2.0".
        /// </summary>
        private const string JoinString = "; ";
        private IPatchManager _patchManager;
        private string _appVersion;
        private string _patchDescription;
        private string _name;
        private string _osVersion;
        private bool _isSonopost;

        private PatchInfoViewModel _patch;

        public ObservableCollection<VersionItemViewModel> AppVersionCollection { get; private set; }

        public ObservableCollection<VersionItemViewModel> OsVersionCollection { get; private set; }

        public ObservableCollection<string> ModelCollection {get; private set;}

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
        /// Exposed as a translated label instead of a bool so it can bind to the ModelCollection
        /// choices; the setter maps the "Sonopost" label to true and any other text to false.
        /// </summary>
        public string IsSonopost
        {
            get => _isSonopost ? TranslateHelper.Translate("Sonopost") : TranslateHelper.Translate("Terminal");
            set
            {
                // Compares with the current label so choosing the same entry again raises nothing;
                // ShowVersionInfo is notified too because it is derived from _isSonopost.
                if (IsSonopost != value)
                {
                    _isSonopost = value == TranslateHelper.Translate("Sonopost");
                    OnPropertyChanged(() => IsSonopost, () => ShowVersionInfo);
                }
            }
        }

        /// <summary>
        /// Version choices are hidden for Sonopost patches, whose versions are shown as "-" after a
        /// successful commit.
        /// </summary>
        public bool ShowVersionInfo => !_isSonopost;

        public ButtonCommand DeleteCommand { get; private set; }

        public ButtonCommand CommitCommand { get; private set; }

        /// <summary>
        /// Order matters: Initialize fetches _patchManager, which InitVersionCollection needs, and
        /// the collections must exist before SetSelectAppVersion and SetSelectOsVersion can tick
        /// items in them.
        /// </summary>
        public EditPatchPageViewModel(PatchInfoViewModel patch) 
        {
            Initialize(patch);

            InitVersionCollection();
            // Ticking sets IsChecked, and the handlers attached in InitVersionCollection react to
            // that change by rebuilding AppVersion and OsVersion from the ticked items, so names
            // missing from the lists drop out.
            SetSelectAppVersion(patch.AppVersion);
            SetSelectOsVersion(patch.OsVersion);

            ModelCollection = new ObservableCollection<string>
            {
                TranslateHelper.Translate("Sonopost"),
                TranslateHelper.Translate("Terminal")
            };

            // Goes through the property so both the label and ShowVersionInfo notifications fire.
            IsSonopost = patch.IsSonopost ? TranslateHelper.Translate("Sonopost") : TranslateHelper.Translate("Terminal");
        }

        private void Initialize(PatchInfoViewModel patch)
        {
            // Kept for loading the version lists and for deletions; OnCommit looks the manager up
            // again rather than using this field.
            _patchManager = AppManager.Instance.GetManager<IPatchManager>();
            _patch = patch;
            CommitCommand = new ButtonCommand(OnCommit, "Commit");
            DeleteCommand = new ButtonCommand(OnDeleteCommand, "Delete");

            PatchDescription = _patch.PatchDescription;
            Name = _patch.Name;
        }

        /// <summary>
        /// The command parameter is the version item to delete, and any other parameter type is
        /// ignored. The manager is told first, then the item leaves the list, then the joined
        /// string is rebuilt so a deleted ticked version no longer appears in it.
        /// </summary>
        private void OnDeleteCommand(object obj)
        {
            if (obj is VersionItemViewModel item)
            {
                if (item.ItemType == VersionType.Os)
                {
                    _patchManager.DeleteOsVersionInfo(item.VersionName);

                    OsVersionCollection.Remove(item);

                    SetOsVersion();
                }

                if (item.ItemType == VersionType.Software)
                {
                    _patchManager.DeleteSoftVersionInfo(item.VersionName);

                    AppVersionCollection.Remove(item);

                    SetAppVersion();
                }
            }
        }

        /// <summary>
        /// The "NotLimited" label stands for an empty version constraint, so it maps back to an
        /// empty string and ticks nothing. Otherwise "1.0; 2.0" splits into two names, each
        /// matching item in AppVersionCollection is ticked, and unknown names are skipped.
        /// </summary>
        private void SetSelectAppVersion(string appVersion)
        {
            if (appVersion == TranslateHelper.Translate("NotLimited"))
            {
                AppVersion = string.Empty;
                return;
            }

            // RemoveEmptyEntries drops blanks caused by a trailing or doubled separator.
            var matchVersions = appVersion.Split(new string[] { JoinString }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var version in matchVersions)
            {
                var matchedApp = AppVersionCollection.FirstOrDefault(x => x.VersionName == version);
                if (matchedApp != null)
                    matchedApp.IsChecked = true;
            }
        }

        /// <summary>
        /// Same rules as SetSelectAppVersion, applied to OsVersionCollection.
        /// </summary>
        private void SetSelectOsVersion(string osVersion)
        {
            if (osVersion == TranslateHelper.Translate("NotLimited"))
            {
                OsVersion = string.Empty;
                return;
            }

            var osVersions = osVersion.Split(new string[] { JoinString }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var version in osVersions)
            {
                var matchedOs = OsVersionCollection.FirstOrDefault(x => x.VersionName == version);
                if (matchedOs != null)
                    matchedOs.IsChecked = true;
            }
        }

        /// <summary>
        /// Adds system versions first, then custom ones, and subscribes each item to the handler
        /// for its type. A name present in both sources appears twice, and the FirstOrDefault
        /// lookups tick only the first copy.
        /// </summary>
        private void InitVersionCollection()
        {
            AppVersionCollection = new ObservableCollection<VersionItemViewModel>();
            OsVersionCollection = new ObservableCollection<VersionItemViewModel>();

            // App Versions
            var systemSoftVersions = _patchManager.GetSystemSoftwareVersions();

            foreach (var version in systemSoftVersions)
            {
                var versionItem = new VersionItemViewModel(version, false, VersionType.Software);
                versionItem.PropertyChanged += AppVersionChecked;
                AppVersionCollection.Add(versionItem);
            }

            var customSoftVersions = _patchManager.GetCustomSoftwareVersions();
            
            foreach (var version in customSoftVersions)
            {
                var versionItem = new VersionItemViewModel(version, false, VersionType.Software);
                versionItem.PropertyChanged += AppVersionChecked;
                AppVersionCollection.Add(versionItem);
            }


            // Os Versions
            var systemOsVersions = _patchManager.GetSystemOsVersions();
            
            foreach (var version in systemOsVersions)
            {
                var versionItem = new VersionItemViewModel(version, false, VersionType.Os);
                versionItem.PropertyChanged += OsVersionChecked;
                OsVersionCollection.Add(versionItem);
            }

            var customOsVersions = _patchManager.GetCustomOsVersions();
            
            foreach (var version in customOsVersions)
            {
                var versionItem = new VersionItemViewModel(version, false, VersionType.Os);
                versionItem.PropertyChanged += OsVersionChecked;
                OsVersionCollection.Add(versionItem);
            }
        }


        #region OS Version Checked
        /// <summary>
        /// Filters on the property name so other changes on an item do not rebuild the string.
        /// </summary>
        private void OsVersionChecked(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                SetOsVersion();
            }
        }

        /// <summary>
        /// Joins in list order, not tick order. With nothing ticked the result is an empty string,
        /// which commit stores as unrestricted and shows as "NotLimited".
        /// </summary>
        private void SetOsVersion()
        {
            var list = OsVersionCollection.Where(x => x.IsChecked).Select(x => x.VersionName).ToList();
            OsVersion = string.Join(JoinString, list);
        }
  
        #endregion

        #region APP version Checked

        /// <summary>
        /// Same filtering as OsVersionChecked, for the app version list.
        /// </summary>
        private void AppVersionChecked(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                SetAppVersion();
            } 
        }

        private void SetAppVersion()
        {
            var list = AppVersionCollection.Where(x => x.IsChecked).Select(x => x.VersionName).ToList();
            AppVersion = string.Join(JoinString, list);
        }

        #endregion

        /// <summary>
        /// async void because it runs as a command handler; the finally block clears IsBusy on the
        /// early return for an empty name and also when the update throws.
        /// </summary>
        private async void OnCommit(object obj)
        {
            try
            {
                IsBusy = true;

                // Checks the backing field; a null or empty name shows the "EmptyDesignation" hint
                // and never reaches the server.
                if (string.IsNullOrEmpty(_name))
                {
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    uiManager.ShowHintMessage("EmptyDesignation");
                    return;
                }

                var patchManager = AppManager.Instance.GetManager<IPatchManager>();

                var result = await patchManager.UpdatePatchInfoAsync(_patch.Patch.Id,
                                                                _name,
                                                                _appVersion,
                                                                _osVersion,
                                                                _patchDescription,
                                                                _isSonopost);

                // Values are copied into _patch only on success. On failure _patch is unchanged
                // and the page stays open.
                if (result)
                {
                    _patch.Name = _name;
                    _patch.PatchDescription = _patchDescription;
                    // An empty version string is shown as "NotLimited", which SetSelectOsVersion
                    // and SetSelectAppVersion read back as no restriction on the next edit.
                    _patch.OsVersion = string.IsNullOrEmpty(_osVersion) ? TranslateHelper.Translate("NotLimited") : _osVersion;
                    _patch.AppVersion = string.IsNullOrEmpty(_appVersion) ? TranslateHelper.Translate("NotLimited") : _appVersion;
                    _patch.IsSonopost = _isSonopost;
                    // Sonopost patches show "-" for both versions, overriding the display values
                    // just set, while the strings sent to the manager are still the edited ones.
                    if(_isSonopost)
                    {
                        _patch.OsVersion = _patch.AppVersion = "-";
                    }

                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    uiManager.ShowHintMessage("EditPatchSuccess");

                    OnClosedRequest();
                }
                else
                {
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();
                    uiManager.ShowHintMessage("EditPatchFail");
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
