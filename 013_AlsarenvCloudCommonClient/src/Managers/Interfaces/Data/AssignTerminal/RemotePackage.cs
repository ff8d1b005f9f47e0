/*
 * Client-side model of a remote application package, copied from a RemotePackageDefinition and
 * usable wherever an ISearchOption is expected. The copying constructor fills display fields, the
 * licence manager list and the terminal counts. AppName becomes a display string, while
 * AppNameType keeps the raw value. AppId, Type, TypeName and TerminalType are not set by either
 * constructor, so they stay at their defaults unless assigned.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    public class RemotePackage : BindableBase, ISearchOption
    {
        /// <summary>
        /// Leaves every property at its default, with Version at "-".
        /// </summary>
        public RemotePackage() { }
        /// <summary>
        /// Reads every field from remoteAppPackage without a null check, so the argument must not
        /// be null. Id, Name, State, Creator and the other audit fields are inherited.
        /// </summary>
        public RemotePackage(RemotePackageDefinition remoteAppPackage)
        {
            #region 批量赋值

            Id = remoteAppPackage.Id;
            Name = remoteAppPackage.Name;
            State = remoteAppPackage.State;
            PackageId = remoteAppPackage.PackageId;
            Creator = remoteAppPackage.Creator;
            CreateTime = remoteAppPackage.CreateTime;
            Updator = remoteAppPackage.Updator;
            UpdateTime = remoteAppPackage.UpdateTime;
            GlobalId = remoteAppPackage.GlobalId;
            WorkProcesses = remoteAppPackage.WorkProcesses;
            Tips = remoteAppPackage.Tips;
            Priority = remoteAppPackage.Priority;
            // Stores the current description of the AppName value for display; the raw value goes
            // to AppNameType just below.
            AppName = remoteAppPackage.AppName.GetCurrentDescription();
            ThumbnailImageToken = remoteAppPackage.ThumbnailImageToken;
            WindowsAdaptedVersion = remoteAppPackage.WindowsAdaptedVersion;
            #endregion
            SmallLogoImageToken = remoteAppPackage.SmallLogoImageToken;
            // Replaces the "-" default, so a null Version on the definition leaves this property
            // null rather than "-".
            Version = remoteAppPackage.Version;
            AppNameType = remoteAppPackage.AppName;
            TerminalTypeName = remoteAppPackage.TerminalTypeName;
            LicenseManagers = remoteAppPackage.LicenseManagers;
            AddTerminals = remoteAppPackage.AddTerminals;
            AssignedTerminals = remoteAppPackage.AssignedTerminals;
            OfflineKeyAccountId = remoteAppPackage.OfflineKeyAccountId;
            IsVisitorLoginRequired = remoteAppPackage.IsVisitorLoginRequired;
            IsDeletable = remoteAppPackage.IsDeletable;
        }

        /// <summary>
        /// 服务端应用ID
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// 应用类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 更改后的AppName
        /// </summary>
        public string AppName { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        public string Version { get; set; } = "-";
        /// <summary>
        /// appName类型
        /// </summary>
        public AppNameType? AppNameType { get; set; }
        /// <summary>
        /// windows兼容系统
        /// </summary>
        public string WindowsAdaptedVersion { get; set; }

        /// <summary>
        /// Image token for the package thumbnail, copied from the definition.
        /// </summary>
        public string ThumbnailImageToken { get; set; }

        /// <summary>
        /// Not set by either constructor.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// 小图标
        /// </summary>
        public string SmallLogoImageToken { get; set; }

        /// <summary>
        /// 工作模式 x86，x64
        /// </summary>
        public string WorkProcesses { get; set; }

        /// <summary>
        /// 应用提示
        /// </summary>
        public string Tips { get; set; }

        /// <summary>
        /// 应用默认优先级
        /// </summary>
        public long Priority { get; set; }

        /// <summary>
        /// 是否需要匿名登录窗口
        /// </summary>
        public bool IsVisitorLoginRequired { get; set; }
        /// <summary>
        /// 应用终端类型
        /// </summary>
        public TerminalType TerminalType { get; set; }
        /// <summary>
        /// 应用终端类型名称
        /// </summary>
        public string TerminalTypeName { get; set; }

        /// <summary>
        /// Copied from the definition's IsDeletable.
        /// </summary>
        public bool IsDeletable { get; set; }

        /// <summary>
        /// Copied from the definition's OfflineKeyAccountId.
        /// </summary>
        public string OfflineKeyAccountId { get; set; }

        /// <summary>
        /// The licence manager accounts taken from the definition.
        /// </summary>
        public List<Account> LicenseManagers { get; set; }

        /// <summary>
        /// 可分配设备数量
        /// </summary>
        public int AddTerminals { get; set; }

        /// <summary>
        /// 已分配设备数量
        /// </summary>
        public int AssignedTerminals { get; set; }

        public string KeyWord { get; }
        public List<string> ChineseChars { get; }
        public List<string> ChineseCharPinyins { get; }
    }
}
