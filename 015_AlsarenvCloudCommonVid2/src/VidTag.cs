/*
 * Names a value by group and element; because equality is not overridden, tags used as dictionary
 * keys compare by reference.
 */
namespace Alsaren.vCloud.Common.Vid2
{
    public class VidTag
    {
        public VidTag(string group, string element)
        {
            Group = group;
            Element = element;
        }

        public string Group { get; set; }

        public string Element { get; set; }
    }
}
