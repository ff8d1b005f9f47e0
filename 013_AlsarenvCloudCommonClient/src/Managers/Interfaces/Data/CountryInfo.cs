/*
 * Data-contract classes for a location list. CountryInfo pairs a ChineseInfo, which holds a
 * country and its provinces with their cities, with a list of other countries, each with a flat
 * city list. Every list is null until a caller or serializer fills it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    [DataContract]
    public class CountryInfo
    {
        /// <summary>
        /// DataMember is given no Name, so the property names, spelled as shown, are the serialized
        /// member names.
        /// </summary>
        [DataMember]
        public IList<OtherCountryInfo> OtherCoutries { get; set; }

        [DataMember]
        public ChineseInfo ChineseInfo { get; set; }
    }
    [DataContract]
    public class ProvinceInfo
    {
        [DataMember]
        public string Province { get; set; }
        [DataMember]
        public IList<string> Cities { get; set; }
    }
    [DataContract]
    public class ChineseInfo
    {
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public IList<ProvinceInfo> Provinces { get; set; }

    }
    [DataContract]
    public class OtherCountryInfo
    {
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public IList<string> Cities { get; set; }
    }
}
