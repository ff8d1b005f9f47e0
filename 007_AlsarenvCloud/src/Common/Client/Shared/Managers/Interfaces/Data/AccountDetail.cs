/*
 * Describes the full signed-in account: the base profile fields plus user type, permission and
 * role settings, and lists of features, terminals and organizations. The lists, hospital info and
 * report editor id carry the CustomIgnore attribute, unlike the role and type fields.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class AccountDetail : AccountModelBase
    {
        [CustomIgnore]
        public List<Feature> Features { get; set; }

        [CustomIgnore]
        public List<TerminalInfo> Terminals { get; set; }

        [CustomIgnore]
        public List<OrganizationInfo> Organizations { get; set; }

        public UserTypes UserType { get; set; }

        public UserPermissions UserPermission { get; set; }

        public RoleType RoleType { get; set; }

        /// <summary>
        /// 主诊: Primary
        /// 第一副诊: FirstCoConsultant
        /// 第二副诊: SecondCoConsultant
        /// </summary>
        public ConsultationRoleType ConsultationRoleType { get; set; }

        public TrainingRoleType TrainingRoleType { get; set; }

        //专家定制相关客户端患者信息
        [CustomIgnore]
        public HospitalInfo HospitalInfo { get; set; }

        [CustomIgnore]
        public string ReportEditorId { get; set; }

        /// <summary>
        /// Starts with an empty avatar array and empty lists so callers can read or add to them
        /// right after construction without null checks; the public setters can still replace them
        /// with null later.
        /// </summary>
        public AccountDetail()
        {
            SmallAvatar = new byte[0];
            Features = new List<Feature>();
            Terminals = new List<TerminalInfo>();
            Organizations = new List<OrganizationInfo>();
        }
    }
}
