/*
 * Adds a serialized Name to Term; TermCategory and TermApplication match existing entries by this
 * Name.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.DiagnosisTerm.Data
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
