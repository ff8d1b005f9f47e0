/*
 * Term node with a serialized Name, set by its only constructor and used as the lookup key by the
 * container classes.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    [DataContract]
    public class TermElement : Term
    {
        [DataMember]
        public string Name { get; set; }

        public TermElement(string name)
        {
            Name = name;
        }
    }
}
