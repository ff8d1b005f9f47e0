/*
 * Client-side copy of a remote host, filled field by field from a RemoteHostDefinition.
 * IsManagerHost and IsBind are recomputed on each read from HostState and Id.
 */
using System.Diagnostics.CodeAnalysis;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal
{
    /// <summary>
    /// 客户端用的主机
    /// </summary>
    public class RemoteHost : BindableBase
    {
        /// <summary>
        /// Set only by the copying constructor, from the definition's ProductId, and exposed
        /// read-only as ProjectId.
        /// </summary>
        private string projectId;

        public RemoteHost() { }
        /// <summary>
        /// Reads from host without a null check, so host must not be null. Id, Name, HostState,
        /// UploadId and the audit fields are inherited rather than declared in this class.
        /// </summary>
        public RemoteHost(RemoteHostDefinition host)
        {
            #region 批量赋值

            Id = host.Id;
            Name = host.Name;
            HostState = host.HostState;
            QrCode = host.QrCode;
            HospitalId = host.HospitalId;
            UploadId = host.UploadId;
            UploadType = host.UploadType;
            Creator = host.Creator;
            CreateTime = host.CreateTime;
            Updator = host.Updator;
            UpdateTime = host.UpdateTime;
            // ProjectId has no setter, so this constructor is the only place that can give it a
            // value.
            projectId = host.ProductId;
            OrganizationVRoomId = host.OrganizationVRoomId;

            #endregion

            VBoxEdition = host.VBoxEdition;
            VBoxName = host.VBoxName;
            VBoxSerial = host.VBoxSerial;
            OperationId = host.OperationId;
            OperationName = host.OperationName;
            HostUniqueId = host.HostUniqueId;
            GlobalId = host.GlobalId;
        }

        public OperationType? OperationType { get; set; }

        /// <summary>
        /// True when HostState equals the integer value of RemoteHostState.Manager.
        /// </summary>
        public bool IsManagerHost => HostState == (int)RemoteHostState.Manager;

        /// <summary>
        /// A null or empty Id counts as not bound.
        /// </summary>
        public bool IsBind => !string.IsNullOrEmpty(Id);

        public string VBoxEdition { get; set; }

        public string QrCode { get; set; }

        public string VBoxName { get; set; }

        public string VBoxSerial { get; set; }

        public string ProjectId => projectId;

        public string OperationId { get; set; }

        public string OperationName { get; set; }

        public string HostUniqueId { get; set; }

        public string OrganizationVRoomId { get; set; }

        /// <summary>
        /// Declared with new, so it hides the base GlobalId. Code that reads GlobalId through a
        /// BindableBase reference sees the base value, not the one the constructor sets here.
        /// </summary>
        public new long GlobalId { get; set; }
    }
}
