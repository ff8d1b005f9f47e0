/*
 * Offers the machine's fixed drives as the storage disk for the current account. The constructor
 * finds the account's StorageDiskInfo inside the shared parameter, or creates one from the
 * platform root folder. The SelectedDisk setter asks the user to confirm before it writes a new
 * drive and saves the user common settings through the system manager.
 */
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Parameter;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class StorageDiskOptionViewModel : SettingOptionViewModel<EnumStorageDiskParametrer>
    {

        /// <summary>
        /// Found by the current AccountId in the constructor, or created when the account has no
        /// entry; all reads and writes of the disk go through it.
        /// </summary>
        private readonly StorageDiskInfo _storageDiskInfo;

        /// <summary>
        /// 获取可用驱动器列表。
        /// </summary>
        public List<string> Disks { get; }

        /// <summary>
        /// 当前选中磁盘。
        /// </summary>
        public string SelectedDisk
        {
            get => _storageDiskInfo?.Disk;
            set
            {
                // Choosing the current drive does nothing. A different drive is applied only after
                // the user answers Ok; Cancel leaves Disk unchanged and raises no notification.
                if (_storageDiskInfo.Disk != value)
                {
                    var uiManager = Alsaren.vCloud.Common.Client.Shared.Managers.AppManager.Instance.GetManager<IUIManager>();
                    if (uiManager.ShowMessageBox("Warning", "ConfirmChangeDisk", MessageBoxButtonEnum.OkCancel) == MessageBoxResult.Ok)
                    {
                        _storageDiskInfo.Disk = value;
                        SaveCommonChange();
                        OnPropertyChanged(() => this.SelectedDisk);
                    }
                }
            }
        }

        public StorageDiskOptionViewModel(EnumStorageDiskParametrer parameter) : base(parameter)
        {
            // Only drives of type Fixed are listed, each by its root name from DriveInfo.
            this.Disks = new List<string>(DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed).Select(d => d.Name));
            var dataManager = Alsaren.vCloud.Common.Client.Shared.Managers.AppManager.Instance.GetManager<ILocalDataManager>();
            var currentAccountId = dataManager.AccountId;
            // If several entries share the account id, the first one is used.
            this._storageDiskInfo = parameter.StorageDiskInfos.FirstOrDefault(i => i.AccountId == currentAccountId);
            //Account可能沒有創建該資料
            if (_storageDiskInfo == null)
            {
                var platform= Alsaren.vCloud.Common.Client.Shared.Managers.AppManager.Instance.GetManager<IPlatformManager>();
                _storageDiskInfo = new StorageDiskInfo()
                {
                    AccountId = currentAccountId,
                    Disk = platform.RootFolderPath
                };
                // The new entry is registered with the parameter so it stays with it for later
                // saves.
                parameter.AddStorageDiskParameter(_storageDiskInfo);
            }
            // The value equals the current disk, so the setter's comparison is false and no prompt
            // or save happens here.
            this.SelectedDisk = _storageDiskInfo.Disk;
        }

        private void SaveCommonChange()
        {

            // Passes the parameter's current state back through ChangeParameterValue before the
            // system manager writes the user common settings.
            this.Parameter.ChangeParameterValue(this.Parameter);
            var systemManager = Alsaren.vCloud.Common.Client.Shared.Managers.AppManager.Instance.GetManager<ISystemManager>();
            systemManager.SaveUserCommonSetting();
        }
    }
}
