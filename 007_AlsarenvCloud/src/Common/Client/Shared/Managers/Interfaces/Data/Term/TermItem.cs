/*
 * Leaf term with a serialized Description and Summary. RootName, like the inherited properties,
 * has no DataMember and is not serialized. The constructor marks the term as an Item and defaults
 * its level to User.
 */
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term
{
    [DataContract]
    public class TermItem : Term
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Summary { get; set; }

        public string RootName { get; set; }

        public TermItem(string description, string summary, string rootName, string parentName,
            TermElementLevel level = TermElementLevel.User)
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
