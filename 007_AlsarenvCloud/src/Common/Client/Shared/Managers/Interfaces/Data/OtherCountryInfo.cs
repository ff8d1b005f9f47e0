/*
 * Serializable entry for a country outside the China tree: its name and a flat city list, without
 * provinces.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class OtherCountryInfo
    {
        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public IList<string> Cities { get; set; }
    }
}
