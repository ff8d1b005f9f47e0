/*
 * Full organization record: id, description, name, creation time, creating admin account, nested
 * country, province and city messages, diagnosis package ids, a work order limit and three
 * hospital list strings. Convert gets it from a received Message through ConvertToMessage.
 * OrganizationNoExpandMessage has the same class tag but carries only id, description and name.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.Organization)]
    internal class OrganizationMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.OrganizationId)]
        public String Id { get; set; }

        [MessageMember(AdminTagId.ApplyDescription)]
        public String Description { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(AdminTagId.Name)]
        public String Name { get; set; }

        /// <summary>
        /// Location is carried as nested messages, not as plain strings; ProvinceMessage shows the
        /// id, description and name that such a message holds.
        /// </summary>
        [MessageMember(AdminTagId.CountryMessage)]
        public CountryMessage Country { get; set; }

        [MessageMember(AdminTagId.ProvinceMessage)]
        public ProvinceMessage Province { get; set; }

        [MessageMember(AdminTagId.CityMessage)]
        public CityMessage City { get; set; }
        
        /// <summary>
        /// Bound to the AccountName tag, the same tag UserInfoMessage uses for Creator.
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public String CreateAdminAccount { get; set; }
        
        [MessageListMember(AdminTagId.DiagnosisPackageIds, AdminTagId.DiagnosisPackageId)]
        public IReadOnlyList<string> DiagnosisPackageIds { get; set; }

        [MessageMember(AdminTagId.MaxWorkOrderNumber)]
        public int MaxWorkOrderNumber { get; set; }

        /// <summary>
        /// The three hospital lists are single strings, not tagged lists like DiagnosisPackageIds.
        /// </summary>
        [MessageMember(AdminTagId.HospitalList)]
        public string HospitalList { get; set; }
        
        [MessageMember(AdminTagId.ParentHospitalList)]
        public string ParentHospitalList { get; set; }

        [MessageMember(AdminTagId.ChildHospitalList)]
        public string ChildHospitalList { get; set; }
        
        public static OrganizationMessage Convert(Message message)
        {
            return ConvertToMessage<OrganizationMessage>(message);
        }
    }
}
