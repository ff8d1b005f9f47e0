/*
 * Declares a request that creates an organization. It carries the requesting admin id, name,
 * description, location ids, a work-order limit and a hospital list string. Convert types an
 * incoming Message as this request.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.NewOrganization)]
    internal class NewOrganizationRequest : ClientRequestMessage
    {
        /// <summary>
        /// AdminId travels under the generic Id tag, whereas the modify request puts the
        /// organization id under OrganizationId.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string AdminId { get; set; }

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
        /// An unset MaxWorkOrderNumber reads 0, the int default.
        /// </summary>
        [MessageMember(AdminTagId.MaxWorkOrderNumber)]
        public int MaxWorkOrderNumber { get; set; }

        [MessageMember(AdminTagId.HospitalList)]
        public string HospitalList { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static NewOrganizationRequest Convert(Message message)
        {
            return ConvertToMessage<NewOrganizationRequest>(message);
        }
    }
}
