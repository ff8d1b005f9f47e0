/*
 * Filter option for an organization, described by its DisplayName and selected by default like
 * every FilterOption.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Models
{
    public class OrgainzationOption : FilterOption<OrganizationInfo>
    {
        public override string Description => Data.DisplayName;

        public OrgainzationOption(OrganizationInfo data) : base(data)
        {

        }

    }
}
