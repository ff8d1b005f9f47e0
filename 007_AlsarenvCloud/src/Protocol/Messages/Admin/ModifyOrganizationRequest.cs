/*
 * Declares a request that updates an organization. It carries the organization's identity, its
 * name, description and location ids, a work-order limit, and two hospital list strings. Convert
 * turns a received Message into this typed request through the inherited ConvertToMessage helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ModifyOrganization)]
    internal class ModifyOrganizationRequest : ClientRequestMessage
    {
        /// <summary>
        /// The property is named Id but travels under the OrganizationId tag.
        /// </summary>
        [MessageMember(AdminTagId.OrganizationId)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        [MessageMember(AdminTagId.CountryId)]
        public string CountryId { get; set; }

        [MessageMember(AdminTagId.ProvinceId)]
        public string ProvinceId { get; set; }

        [MessageMember(AdminTagId.CityId)]
        public string CityId { get; set; }

        /// <summary>
        /// An int member reads 0 when the sender leaves it unset.
        /// </summary>
        [MessageMember(AdminTagId.MaxWorkOrderNumber)]
        public int MaxWorkOrderNumber { get; set; }

        /// <summary>
        /// The hospital list is carried as a single string rather than as a tagged list member.
        /// </summary>
        [MessageMember(AdminTagId.HospitalList)]
        public string HospitalList { get; set; }

        /// <summary>
        /// Removed hospitals travel separately from HospitalList, in their own string under their
        /// own tag.
        /// </summary>
        [MessageMember(AdminTagId.DeletedHospitalList)]
        public string DeletedHospitalList { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ModifyOrganizationRequest Convert(Message message)
        {
            return ConvertToMessage<ModifyOrganizationRequest>(message);
        }
    }
}
