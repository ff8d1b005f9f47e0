/*
 * A leaf entry whose Description and Summary are its only serialized fields. TermApplication uses
 * Description as the key for duplicate checks, updates and removal, so two items may share a
 * Summary.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.DiagnosisTerm.Data
{
    [DataContract]
    public class TermItem : Term
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Summary { get; set; }
        public string RootName { get; set; }
        public TermItem(string description, string summary, string rootName, string parentName, TermElementLevel level = TermElementLevel.User)
        {
            Description = description;
            Summary = summary;
            Level = level;
            TermType = TermType.Item;
            RootName = rootName;
            ParentName = parentName;
        }
    }
}
