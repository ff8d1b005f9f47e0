/*
 * A modal page view model that collects a patch's name, description, target software and OS
 * versions, target kind (the translated "Sonopost" or "Terminal" label) and file path, then
 * uploads it through the patch manager. The version lists are loaded from the patch manager at
 * construction, and each item's check state feeds a joined version string. Items added or deleted
 * here are also stored or deleted through the patch manager. Start or Retry runs UploadPatch on a
 * new background Task and reports progress on the main dispatcher. Success raises
 * CreatePatchSucessEvent, shows a hint and closes the page, and closing while the task runs
 * cancels the shared token source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class UploadPatchPageViewModel : ModalPageViewModel, IUploadPatchPageViewModel
    {
        /// <summary>
        /// Separator for the checked version names, so checking "1.0" and "2.0" yields "1.0; 2.0".
        /// </summary>
        private const string JoinString = "; ";
        private IPlatformManager _platformManager;
        private IUIManager _uiManager;
        private IPatchManager _patchManager;

        /// <summary>
        /// Shared by the upload call and OnClosedRequest. It is replaced after a cancellation so
        /// that the next upload does not begin with a token that is already cancelled.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource;
        private string _patchName;//补丁名
        private string _patchDescription;//说明
        private string _osVersion;//操作系统
        private string _appVersion;//软件版本
        private string _filePath;//文件路径
        private int _percent;//百分比
        private string _percentStr;
        /// <summary>
        /// Holds the most recent upload task. OnClosedRequest reads its Status to decide whether to
        /// cancel, so it must never be null.
        /// </summary>
        private Task<bool> _task;
        private string _errorMsg;
        private bool _uploadStart;
        /// <summary>
        /// Defaults to false, which means Terminal until the user picks otherwise.
        /// </summary>
        private bool _isSonopost;

        public ObservableCollection<VersionItemViewModel> AppVersionCollection { get; private set; }
        public ObservableCollection<VersionItemViewModel> OsVersionCollection { get; private set; }

        public ObservableCollection<string> ModelCollection { get; private set; }

        public event EventHandler CreatePatchSucessEvent;

        private void OnCreatePatchSucessEvent()
        {
            CreatePatchSucessEvent?.Invoke(this, EventArgs.Empty);
        }

        public string PatchName
        {
            get => _patchName;
            set
            {
                if (_patchName != value)
                {
                    _patchName = value;
                    OnPropertyChanged(() => PatchName);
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

        public string FilePath
        {
            get => _filePath;
            set
            {
                if (_filePath != value)
                {
                    _filePath = value;
                    OnPropertyChanged(() => FilePath);
                }
            }
        }

        public string ErrorMsg
        {
            get => _errorMsg;
            set
            {
                if (_errorMsg != value)
                {
                    _errorMsg = value;
                    OnPropertyChanged(() => ErrorMsg);
                }
            }

        }

        public int Percent
        {
            get => _percent;
            set
            {
                if (_percent != value)
                {
                    _percent = value;
                    OnPropertyChanged(() => Percent);
                }
            }

        }

        public string PercentStr
        {
            get => _percentStr;
            set
            {
                if (_percentStr != value)
                {
                    _percentStr = value;
                    OnPropertyChanged(() => PercentStr);
                }
            }

        }

        public bool UploadStart
        {
            get => _uploadStart;
            set
            {
                if (_uploadStart != value)
                {
                    _uploadStart = value;
                    OnPropertyChanged(() => UploadStart);
                }
            }
        }

        /// <summary>
        /// Exposes the target kind as its translated label for binding to ModelCollection. The
        /// setter sets the flag only when the value equals the translated "Sonopost" text, and any
        /// other string means Terminal. Changing the kind clears FilePath and raises change
        /// notifications for the two visibility properties derived from the flag.
        /// </summary>
        public string IsSonopost
        {
            get => _isSonopost ? TranslateHelper.Translate("Sonopost") : TranslateHelper.Translate("Terminal");
            set
            {
                if (IsSonopost != value)
                {
                    _isSonopost = (value == TranslateHelper.Translate("Sonopost"));
                    FilePath = string.Empty;
                    OnPropertyChanged(() => IsSonopost, () => ShowVersionInfo, () => ShowSpase);
                }
            }
        }

        /// <summary>
        /// Version pickers are shown only for Terminal patches, and ShowSpase is its exact inverse.
        /// </summary>
        public bool ShowVersionInfo
        {
            get => !_isSonopost;
        }

        public bool ShowSpase
        {
            get => _isSonopost;
        }

        public ButtonCommand StartCommand { get; private set; }

        public ButtonCommand CancelCommand { get; private set; }

        public ButtonCommand RetryCommand { get; private set; }

        public ButtonCommand DeleteCommand { get; private set; }

        public ButtonCommand AddSoftwareVersionCommand { get; private set; }

        public ButtonCommand AddOsVersionCommand { get; private set; }

        /// <summary>
        /// Initialize must run first because InitVersionCollection reads _patchManager.
        /// </summary>
        public UploadPatchPageViewModel()
        {
            Initialize();
            InitVersionCollection();
        }

        private void Initialize()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _patchManager = AppManager.Instance.GetManager<IPatchManager>();
            //初始按钮
            StartCommand = new ButtonCommand(OnStart, "Start");
            //初始状态按钮不可见
            CancelCommand = new ButtonCommand(OnCancel, "Cancel") { IsVisible = false };
            DeleteCommand = new ButtonCommand(OnDelete, "Delete");
            RetryCommand = new ButtonCommand(OnRetry, "Retry") { IsVisible = false };
            AddSoftwareVersionCommand = new ButtonCommand(OnAddSoftwareVersion, "Add");
            AddOsVersionCommand = new ButtonCommand(OnAddOsVersion, "Add");
            // Created but not started, so its Status is Created. OnClosedRequest can then check it
            // before any upload has begun.
            _task = new Task<bool>(UploadPatch);
            _cancelTokenSource = new CancellationTokenSource();
            // With nothing checked, the version fields start as empty strings, just as string.Join
            // over an empty list would give.
            _osVersion = string.Empty;
            _appVersion = string.Empty;
        }

        /// <summary>
        /// Fills each list with system versions first (second argument false), then custom ones
        /// (true). Every item is subscribed to PropertyChanged, so checking or unchecking it
        /// rebuilds the joined version string.
        /// </summary>
        private void InitVersionCollection()
        {
            AppVersionCollection = new ObservableCollection<VersionItemViewModel>();
            OsVersionCollection = new ObservableCollection<VersionItemViewModel>();
            ModelCollection = new ObservableCollection<string>
            {
                TranslateHelper.Translate("Sonopost"),
                TranslateHelper.Translate("Terminal")
            };

            #region 初始化软件版本列表

            //获取软件版本列表(系统版本)
            List<string> systemSoftwareVersions = _patchManager.GetSystemSoftwareVersions();
            foreach (var item in systemSoftwareVersions)
            {
                var appVersion = new VersionItemViewModel(item, false, VersionType.Software);
                appVersion.PropertyChanged += AppVersionChecked;
                AppVersionCollection.Add(appVersion);
            }

            //获取软件版本列表(自添加)
            var customSoftwareVersions = _patchManager.GetCustomSoftwareVersions();
            foreach (var item in customSoftwareVersions)
            {
                var appVersion = new VersionItemViewModel(item, true, VersionType.Software);
                appVersion.PropertyChanged += AppVersionChecked;
                AppVersionCollection.Add(appVersion);
            }

            #endregion

            #region 初始化操作系统列表

            //获取操作系统列表(系统版本)
            List<string> systemOsVersions = _patchManager.GetSystemOsVersions();
            foreach (var item in systemOsVersions)
            {
                var osVersion = new VersionItemViewModel(item, false, VersionType.Os);
                osVersion.PropertyChanged += OsVersionChecked;
                OsVersionCollection.Add(osVersion);
            }

            //获取操作系统列表(自添加)
            var customOsVersions = _patchManager.GetCustomOsVersions();
            foreach (var item in customOsVersions)
            {
                var osVersion = new VersionItemViewModel(item, true, VersionType.Os);
                osVersion.PropertyChanged += OsVersionChecked;
                OsVersionCollection.Add(osVersion);
            }

            #endregion
        }

        //软件版本选中
        private void AppVersionChecked(object sender, PropertyChangedEventArgs e)
        {
            // Only IsChecked matters; other property changes on the item are ignored.
            if (e.PropertyName == "IsChecked")
            {
                SetAppVersion();
            }
        }

        //设置软件版本
        private void SetAppVersion()
        {
            // Names are joined in collection order, not in the order they were checked.
            List<string> checkedAppVersions = AppVersionCollection.Where(x => x.IsChecked).Select(x => x.VersionName).ToList();
            AppVersion = string.Join(JoinString, checkedAppVersions);
        }

        //操作系统选中
        private void OsVersionChecked(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                SetOsVersion();
            }
        }

        //设置操作系统
        private void SetOsVersion()
        {
            List<string> checkedOsVersions = OsVersionCollection.Where(x => x.IsChecked).Select(x => x.VersionName).ToList();
            OsVersion = string.Join(JoinString, checkedOsVersions);
        }

        //添加操作系统版本
        private async void OnAddOsVersion(object obj)
        {
            // The added version arrives through NameChanged rather than through the awaited page
            // result.
            var versionViewModel = new AddVersionPageViewModel(VersionType.Os);
            versionViewModel.NameChanged += OsVersionNameChanged;
            await _uiManager.ShowPageAsync<IAddVersionPageViewModel>(versionViewModel);
        }

        //操作系统名称改变
        private void OsVersionNameChanged(object sender, string name)
        {
            // The new item starts checked, is stored through the patch manager, and SetOsVersion
            // then includes it in OsVersion at once. Nothing here checks for a name already in the
            // list.
            var osVersion = new VersionItemViewModel(name, true, VersionType.Os) { IsChecked = true };
            osVersion.PropertyChanged += OsVersionChecked;
            _patchManager.StoreOsVersionInfo(name);
            OsVersionCollection.Add(osVersion);
            SetOsVersion();
        }

        //添加软件版本
        private async void OnAddSoftwareVersion(object obj)
        {
            var versionViewModel = new AddVersionPageViewModel(VersionType.Software);
            versionViewModel.NameChanged += SoftwareVersionNameChanged;
            await _uiManager.ShowPageAsync<IAddVersionPageViewModel>(versionViewModel);
        }

        //软件版本改变
        private void SoftwareVersionNameChanged(object sender, string name)
        {
            // Mirrors OsVersionNameChanged for software versions, updating AppVersion.
            var appVersion = new VersionItemViewModel(name, true, VersionType.Software) { IsChecked = true };
            appVersion.PropertyChanged += AppVersionChecked;
            _patchManager.StoreSoftVersionInfo(name);
            AppVersionCollection.Add(appVersion);
            SetAppVersion();
        }

        //重试上传
        private async void OnRetry(object obj)
        {
            try
            {
                // Unlike OnStart, this leaves the Start/Cancel visibility and UploadStart as they
                // are and only clears the old error and hides Retry.
                ErrorMsg = string.Empty;
                RetryCommand.IsVisible = false;
                // A Task can be started only once, so each retry needs a new one.
                _task = new Task<bool>(UploadPatch);
                _task.Start();
                var result = await _task;
                if (result)
                {
                    OnCreatePatchSucessEvent();
                    _uiManager.ShowHintMessage("UploadPatchSuccess");
                    // Closing while the task has already finished does not cancel the token,
                    // because only a Running task triggers Cancel.
                    OnClosedRequest();
                }
                else
                {
                    StartCommand.IsVisible = true;
                    CancelCommand.IsVisible = false;
                    UploadStart = false;
                }
            }
            catch (Exception)
            {
                // An exception seen after a cancel request is reported as a cancellation and gets
                // a fresh token source. Any other exception shows a failure and offers Retry.
                if (_cancelTokenSource.IsCancellationRequested)
                {
                    _cancelTokenSource = new CancellationTokenSource();
                    ErrorMsg = TranslateHelper.Translate("UploadPatchCancel");
                }
                else
                {
                    ErrorMsg = TranslateHelper.Translate("UploadPatchFailed");
                    RetryCommand.IsVisible = true;
                }
            }
            finally
            {
                // Progress is reset whatever the outcome.
                PercentStr = string.Empty;
                Percent = 0;
            }
        }

        //删除软件/操作系统版本
        private void OnDelete(object obj)
        {
            // The command parameter is the item whose delete button was pressed; any other object
            // is ignored.
            var versionViewModel = obj as VersionItemViewModel;
            if (versionViewModel != null)
            {
                // Each kind removes the item from its own store and list, then rebuilds the joined
                // string so a deleted checked version drops out.
                if (versionViewModel.ItemType == VersionType.Os)
                {
                    _patchManager.DeleteOsVersionInfo(versionViewModel.VersionName);
                    OsVersionCollection.Remove(versionViewModel);
                    SetOsVersion();
                }
                if (versionViewModel.ItemType == VersionType.Software)
                {
                    _patchManager.DeleteSoftVersionInfo(versionViewModel.VersionName);
                    AppVersionCollection.Remove(versionViewModel);
                    SetAppVersion();
                }
            }
        }

        //上传
        private bool UploadPatch()
        {
            if (string.IsNullOrEmpty(PatchName))
            {
                ErrorMsg = TranslateHelper.Translate("EmptyDesignation");
                return false;
            }

            if (!global::System.IO.File.Exists(FilePath))
            {
                ErrorMsg = TranslateHelper.Translate("NoFile");
                return false;
            }

            // The file size is read here and passed with the path and the target-kind flag.
            var patch = new PatchInfo(PatchName, AppVersion, OsVersion, PatchDescription,
                (int)new global::System.IO.FileInfo(FilePath).Length, FilePath, _isSonopost);

            var result = RmUtility.CheckVersion(patch);
            if (!result)
            {
                ErrorMsg = TranslateHelper.Translate("WrongVersion");
                return false;
            }

            // Blocks this background thread until the upload ends. Progress arrives through
            // OnProgress, and cancellation goes through the shared token source.
            var upload = _patchManager.UploadPatch(patch, OnProgress, _cancelTokenSource);
            // Each failure result sets its own translated message. A value not listed here returns
            // false and leaves ErrorMsg as it was.
            switch (upload)
            {
                case UploadPatchResult.Successful:
                    return true;
                case UploadPatchResult.DuplicatedName:
                    ErrorMsg = TranslateHelper.Translate("DuplicatedName");
                    break;
                case UploadPatchResult.GetStorageServerUrlFailed:
                    ErrorMsg = TranslateHelper.Translate("GetStorageServerUrlFailed");
                    break;
                case UploadPatchResult.UploadFileFailed:
                    ErrorMsg = TranslateHelper.Translate("UploadFileFailed");
                    break;
                case UploadPatchResult.UploadPatchFailed:
                    ErrorMsg = TranslateHelper.Translate("UploadPatchFailed");
                    break;
            }

            return false;
        }

        //进度
        private void OnProgress(double s)
        {
            // Called from the upload thread, so the bound properties are updated on the main
            // dispatcher. For s = 0.25, Percent becomes 25 and PercentStr "25%". The string is
            // rounded to three decimals of the fraction, so it can show one decimal place of
            // percent where Percent truncates to an int.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                Percent = (int)(s * 100);
                PercentStr = $"{Math.Round(s, 3) * 100}%";
            });
        }

        //开始
        private async void OnStart(object obj)
        {
            try
            {
                // Start is swapped for Cancel before the task runs, so the user can abort while it
                // uploads.
                StartCommand.IsVisible = false;
                CancelCommand.IsVisible = true;
                // A new task each time, because one that has finished cannot be started again.
                _task = new Task<bool>(UploadPatch);
                _task.Start();
                UploadStart = true;
                // Awaiting resumes on the calling context, so the button and event updates below
                // run there.
                var result = await _task;
                if (result)
                {
                    OnCreatePatchSucessEvent();
                    _uiManager.ShowHintMessage("UploadPatchSuccess");
                    OnClosedRequest();
                }
                else
                {
                    // A false result from validation or the upload puts the page back into its
                    // ready state, with ErrorMsg already set by UploadPatch.
                    StartCommand.IsVisible = true;
                    CancelCommand.IsVisible = false;
                    UploadStart = false;
                }
            }
            catch (Exception)
            {
                // Same handling as OnRetry: cancellation gets a new token source and a cancel
                // message, and other errors show a failure and the Retry button.
                if (_cancelTokenSource.IsCancellationRequested)
                {
                    _cancelTokenSource = new CancellationTokenSource();
                    ErrorMsg = TranslateHelper.Translate("UploadPatchCancel");
                }
                else
                {
                    ErrorMsg = TranslateHelper.Translate("UploadPatchFailed");
                    RetryCommand.IsVisible = true;
                }
            }
            finally
            {
                PercentStr = string.Empty;
                Percent = 0;
            }
        }

        //取消
        private void OnCancel(object obj)
        {
            // Cancel just closes the page. The override below stops a running upload first.
            OnClosedRequest();
        }

        protected override void OnClosedRequest()
        {
            // Only a Running task is cancelled. A task that was only created or has already
            // completed leaves the token source untouched.
            if (_task.Status == TaskStatus.Running)
            {
                _cancelTokenSource.Cancel();
            }
            base.OnClosedRequest();
        }

    }
}
