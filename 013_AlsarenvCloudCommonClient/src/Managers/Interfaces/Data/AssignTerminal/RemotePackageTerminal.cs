/*
 * Client-side model of one terminal's entry under a remote package, built field by field from a
 * RemotePackageTerminalDefinition. ModeList is copied into a new array. IsMatchByGlobalId compares
 * two instances by the GlobalId that this class redeclares with new.
 */
using System.Linq;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// 远程包终端
    /// </summary>
    public class RemotePackageTerminal : BindableBase
    {
        /// <summary>
        /// Leaves all values at their defaults, so ModeList stays null.
        /// </summary>
        public RemotePackageTerminal() { }

        /// <summary>
        /// The definition must be non-null, and so must its ModeList, because ToArray is called on
        /// it. Id, Name, Priority, IsVBox, UploadId and similar members are inherited.
        /// </summary>
        public RemotePackageTerminal(RemotePackageTerminalDefinition remotePackageTerminal)
        {
            #region 批量赋值

            Id = remotePackageTerminal.Id;
            OrganizationId = remotePackageTerminal.OrganizationId;
            OrganizationName = remotePackageTerminal.OrganizationName;
            TerminalId = remotePackageTerminal.TerminalId;
            // TerminalId and TerminalName are copied as they are. ParentId has no source here and
            // stays null.
            TerminalName = remotePackageTerminal.TerminalName;
            RemoteAppPackageId = remotePackageTerminal.RemoteAppPackageId;
            Name = remotePackageTerminal.Name;
            IsAuthorization = remotePackageTerminal.IsAuthorization;
            Priority = remotePackageTerminal.Priority;
            LimitedFuncType = remotePackageTerminal.LimitedFuncType;
            IsVBox = remotePackageTerminal.IsVBox;
            IsVisitor = remotePackageTerminal.IsVisitor;
            IsVisitorLoginRequired = remotePackageTerminal.IsVisitorLoginRequired;
            UploadId = remotePackageTerminal.UploadId;
            UploadType = remotePackageTerminal.UploadType;
            Creator = remotePackageTerminal.Creator;
            CreateTime = remotePackageTerminal.CreateTime;
            Updator = remotePackageTerminal.Updator;
            UpdateTime = remotePackageTerminal.UpdateTime;
            // Writes this class's own GlobalId, which hides the base one; the base GlobalId is not
            // set by this constructor.
            GlobalId = remotePackageTerminal.GlobalId;
            #endregion

            // ToArray creates a fresh int array, so later changes to the definition's list do not
            // reach this instance.
            ModeList = remotePackageTerminal.ModeList.ToArray();
            IsLogin = remotePackageTerminal.IsLogin;
            // Assigned to a nullable property, so null remains possible.
            TerminalType = remotePackageTerminal.TerminalType;

            ProjectName = remotePackageTerminal.ProjectName;
            // The definition's IsProduct is stored in IsProudct.
            IsProudct = remotePackageTerminal.IsProduct;
            AppId = remotePackageTerminal.AppId;
            // Assigned to a nullable property, so null remains possible.
            DeviceSupport = remotePackageTerminal.DeviceSupport;
            SmallLogoImageToken = remotePackageTerminal.SmallLogoImageToken;
            OfflineKeyAccountId = remotePackageTerminal.OfflineKeyAccountId;
            AccountName = remotePackageTerminal.AccountName;
            IsDeletable = remotePackageTerminal.IsDeletable;
        }

        /// <summary>
        /// 机构
        /// </summary>
        public string OrganizationId { get; set; }
        /// <summary>
        /// 机构名称
        /// </summary>
        public string OrganizationName { get; set; }
        /// <summary>
        /// 全局ID
        /// </summary>
        public new long GlobalId { get; set; }
        /// <summary>
        /// 默认为工作模式
        /// 当此设备是主机时，工作模式仅能由设定（SystemSetting）进行修改
        /// </summary>
        public int[] ModeList { get; set; }
        /// <summary>
        /// 是否为登录账户设备
        /// </summary>
        public bool IsLogin { get; set; }
        /// <summary>
        /// 主机
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// 终端ID
        /// </summary>
        public string TerminalId { get; set; }
        /// <summary>
        /// 终端名称
        /// </summary>
        public string TerminalName { get; set; }

        /// <summary>
        /// 终端类型
        /// </summary>
        public TerminalType? TerminalType { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// 是否为产品
        /// </summary>
        public bool IsProudct { get; set; }

        /// <summary>
        /// 应用ID
        /// </summary>
        public string AppId { get; set; }

        /// <summary>
        /// 能力支持
        /// </summary>
        public AbilityType? DeviceSupport { get; set; }

        /// <summary>
        /// 小图标
        /// </summary>
        public string SmallLogoImageToken { get; set; }

        /// <summary>
        /// 离线key账户
        /// </summary>
        public string OfflineKeyAccountId { get; set; }

        /// <summary>
        /// 账户名
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 通过全局id查询关联信息
        /// </summary>
        /// <param name="remotePackageTerminal"></param>
        /// <returns></returns>
        public bool IsMatchByGlobalId(RemotePackageTerminal remotePackageTerminal)
        {
            // Takes the lock on this instance only, around the read of both GlobalId values.
            lock (this)
            {
                // The argument must not be null. If neither instance had GlobalId set, both are 0
                // and the method returns true.
                return GlobalId == remotePackageTerminal.GlobalId;
            }
        }
    }
}
