/*
 * Abstract base for template nodes; its three properties carry no DataMember, so the data contract
 * serializer writes none of them.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    [DataContract]
    public abstract class Term
    {
        public TermType TermType { get; set; }

        public string ParentName { get; set; }

        public TermElementLevel Level { get; set; }
    }
}
