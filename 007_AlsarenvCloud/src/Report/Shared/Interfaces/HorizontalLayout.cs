/*
 * Horizontal alignment choices for report elements, each an EnumMember in a data contract with an
 * empty namespace.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [DataContract(Namespace = "")]
    public enum HorizontalLayout
    {
        [EnumMember()]
        Left,
        [EnumMember()]
        Center,
        [EnumMember()]
        Right,
        [EnumMember()]
        Stretch
    }
}
