/*
 * Full account record that extends the shared AccountModelBase profile fields with features,
 * terminals, organizations, role and permission enums, hospital data and report-template data.
 * Members tagged CustomIgnore carry that marker for whatever code reads it, while the untagged
 * enums and base fields do not.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Attribute;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class AccountDetail : AccountModelBase
    {
        [CustomIgnore]
        public List<Feature> Features { get; set; }

        [CustomIgnore]
        public List<TerminalInfo> Terminals { get; set; }

        [CustomIgnore]
        public List<OrganizationInfo> Organizations { get; set; }

        public Protocol.Infrastructures.UserTypes UserType { get; set; }

        public Protocol.Infrastructures.UserPermissions UserPermission { get; set; }

        public Protocol.Infrastructures.RoleType RoleType { get; set; }

        public Protocol.Infrastructures.ConsultationRoleType ConsultationRoleType { get; set; }
        public Protocol.Infrastructures.TrainingRoleType TrainingRoleType { get; set; }

        [CustomIgnore]
        public HospitalInfo HospitalInfo { get; set; }

        [CustomIgnore]
        public string ReportEditorId { get; set; }

        [CustomIgnore]
        public List<TemplateInfo> TemplateInfos { get; set; }

        [CustomIgnore]
        public string DefaultTemplateId { get; set; }

        /// <summary>
        /// Starts both byte arrays and all three lists empty, so callers can enumerate them without
        /// null checks; HospitalInfo, TemplateInfos and both string ids still begin null.
        /// </summary>
        public AccountDetail()
        {
            SmallSignature = new byte[0];
            SmallAvatar = new byte[0];
            Features = new List<Feature>();
            Terminals = new List<TerminalInfo>();
            Organizations = new List<OrganizationInfo>();
        }
    }
}
