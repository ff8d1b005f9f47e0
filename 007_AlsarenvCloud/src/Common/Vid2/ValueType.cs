/*
 * Type tags for IVidValue; inside this namespace the name hides System.ValueType.
 */
namespace Alsaren.vCloud.Common.Vid2
{
    public enum ValueType
    {
        String,
        Integer,
        Double,
        Float,
        Uint,
        Short,
        Ushort,
        Long,
        Ulong,
        Byte
    }
}
