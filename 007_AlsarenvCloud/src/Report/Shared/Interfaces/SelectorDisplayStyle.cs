/*
 * Whether a selector shows only its chosen item or all items, serialized by member name.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [DataContract(Namespace = "")]
    public enum SelectorDisplayStyle
    {
        [EnumMember()]
        OnlyShowSelectedItem,
        [EnumMember()]
        ShowAllItems
    }
}
