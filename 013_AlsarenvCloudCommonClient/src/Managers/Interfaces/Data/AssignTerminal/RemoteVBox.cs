/*
 * Bindable description of a vBox terminal: versions, names, organization, type, state and binding
 * state. Almost every property is stored through SetPropertyWithoutRaise; IsConfigureChanged alone
 * uses SetProperty. IsUltrasound and Status are recomputed on each read from Type and BindState.
 * Status maps BindState to a state name, upper-cases it, and looks it up as a language resource
 * id.
 */
using System.Diagnostics.CodeAnalysis;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    public class RemoteVBox : BindableBase
    {
        #region 字段

        /// <summary>
        /// Backing field for IsChecked.
        /// </summary>
        private bool isChecked;
        // Suppression reason: As VBoxId stands for the identifier of an vBox in database
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Id", Justification = "As VBoxId stands for the identifier of an vBox in database")]
        private string vBoxId;
        private string databaseVersion;
        private string friendlyName;
        private string licenseVersion;
        private string modalityVersion;
        private string name;
        private string organizationName;
        private string organizationVRoomId;
        private string serialNumber;
        private string type;
        private string version;
        /// <summary>
        /// Backing field for BindState.
        /// </summary>
        private int bingState;
        private string state;
        private string operationId;
        private string operationName;
        /// <summary>
        /// The only field written through SetProperty rather than SetPropertyWithoutRaise.
        /// </summary>
        private bool isConfigureChanged;
        #endregion

        #region 属性
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            // Written through SetPropertyWithoutRaise, like every property here except
            // IsConfigureChanged.
            set { SetPropertyWithoutRaise(ref isChecked, value); }
        }

        /// <summary>
        /// 是否为超声设备
        /// </summary>
        public bool IsUltrasound => Type == "Modality";

        /// <summary>
        /// 数据库版本
        /// </summary>
        public string DatabaseVersion
        {
            get { return databaseVersion; }
            set { SetPropertyWithoutRaise(ref databaseVersion, value); }
        }

        public string FriendlyName
        {
            get { return friendlyName; }
            set { SetPropertyWithoutRaise(ref friendlyName, value); }
        }

        public string LicenseVersion
        {
            get { return licenseVersion; }
            set { SetPropertyWithoutRaise(ref licenseVersion, value); }
        }
        /// <summary>
        /// 超声软件数据版本
        /// </summary>
        public string ModalityVersion
        {
            get { return modalityVersion; }
            set { SetPropertyWithoutRaise(ref modalityVersion, value); }
        }

        public string Name
        {
            get { return name; }
            set { SetPropertyWithoutRaise(ref name, value); }
        }

        public string OrganizationName
        {
            get { return organizationName; }
            set { SetPropertyWithoutRaise(ref organizationName, value); }
        }

        /// <summary>
        /// 虚拟诊室ID
        /// </summary>
        public string OrganizationVRoomId
        {
            get { return organizationVRoomId; }
            set { SetPropertyWithoutRaise(ref organizationVRoomId, value); }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { SetPropertyWithoutRaise(ref serialNumber, value); }
        }
        /// <summary>
        /// 类型:Main PacsContact SubsystemA SubsystemB SubsystemC DicomServer RemoteApps Modality Vbox(显示设备总线硬件信息，需要权限）
        /// </summary>
        public string Type
        {
            // IsUltrasound compares this value with the exact, case-sensitive string "Modality",
            // so a different casing does not count.
            get { return type; }
            set { SetPropertyWithoutRaise(ref type, value); }
        }

        /// <summary>
        /// 服务端地址
        /// </summary>
        public string VBoxUrl { get; set; }

        public string Version
        {
            get { return version; }
            set { SetPropertyWithoutRaise(ref version, value); }
        }

        /// <summary>
        /// 终端id
        /// </summary>
        public string VBoxId
        {
            get { return vBoxId; }
            set { SetPropertyWithoutRaise(ref vBoxId, value); }
        }

        /// <summary>
        /// 绑定状态(-1-无效备份设备,0-未绑定（未分配）,1-已绑定（已分配）,2-已绑定未分配 (操作人属于管理员,未完成分配),3-已分配未绑定 (请求设备已被分配),4-已绑定已分配 (已分配给其他用户,被操作用户没有许可证)）
        /// </summary>
        public int BindState
        {
            // There is no range check, so a value outside the listed -1 to 4 reaches
            // AssignStatusHelper unchanged.
            get { return bingState; }
            set { SetPropertyWithoutRaise(ref bingState, value); }
        }

        /// <summary>
        /// Recomputed on every read: the name from GetAssignStateName(BindState) is upper-cased and
        /// passed to TryGetIdString, so a returned name "Abc" is looked up as "ABC".
        /// GetAssignStateName must not return null, because ToUpper is called on its result.
        /// </summary>
        public string Status => LanguageResourceHelper.TryGetIdString(AssignStatusHelper.GetAssignStateName(BindState).ToUpper());
        #endregion

        /// <summary>
        /// A free-form string, kept separately from the integer BindState.
        /// </summary>
        public string State
        {
            get { return state; }
            set { SetPropertyWithoutRaise(ref state, value); }
        }

        public string OperationId
        {
            get { return operationId; }
            set { SetPropertyWithoutRaise(ref operationId, value); }
        }

        public string OperationName
        {
            get { return operationName; }
            set { SetPropertyWithoutRaise(ref operationName, value); }
        }

        public bool IsConfigureChanged
        {
            get { return isConfigureChanged; }
            // Uses SetProperty, unlike every other setter in this class.
            set { SetProperty(ref isConfigureChanged, value); }
        }
    }
}
