/*
 * Abstract base holding type, parent name and level; these properties lack DataMember, so
 * data-contract serialization skips them.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.DiagnosisTerm.Data
{
    [DataContract]
    public abstract class Term
    {
        public TermType TermType { get; set; }
        public string ParentName { get; set; }
        public TermElementLevel Level { get; set; }

    }
}
