/*
 * Tag kinds for report elements, marked for data-contract serialization with an empty namespace;
 * General through Report each carry EnumMember.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Report.Shared.Interfaces
{
    [DataContract(Namespace = "")]
    public enum ElementTagType
    {
        [EnumMember()]
        General,
        [EnumMember()]
        DiagnosticEntry,
        [EnumMember()]
        TermAttribute,
        [EnumMember()]
        Report,
        // Members the client logic (013) uses.
        Item,
    }
}
