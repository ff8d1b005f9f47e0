/*
 * Vertical alignment choices for report elements, data-contract serialized with an empty
 * namespace.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [DataContract(Namespace = "")]
    public enum VerticalLayout
    {
        [EnumMember()]
        Top,
        [EnumMember()]
        Center,
        [EnumMember()]
        Bottom,
        [EnumMember()]
        Stretch
    }
}
