/*
 * Serializable root of the region data: a list of other countries with their cities, plus the
 * China province tree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class CountryInfo
    {
        [DataMember]
        public IList<OtherCountryInfo> OtherCoutries { get; set; }

        [DataMember]
        public ChineseInfo ChineseInfo { get; set; }
    }
}
