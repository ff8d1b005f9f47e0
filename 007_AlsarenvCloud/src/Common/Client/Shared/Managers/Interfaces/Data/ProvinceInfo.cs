/*
 * Serializable province entry in the China region tree: its name and its list of cities.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    [DataContract]
    public class ProvinceInfo
    {
        [DataMember]
        public string Province { get; set; }

        [DataMember]
        public IList<string> Cities { get; set; }
    }
}
