/*
 * Serializable region tree for China: a country name with its provinces, each listing its cities.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class ChineseInfo
    {
        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public IList<ProvinceInfo> Provinces { get; set; }
    }
}
