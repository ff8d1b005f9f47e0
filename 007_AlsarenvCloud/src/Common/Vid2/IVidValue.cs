/*
 * A value tagged with its ValueType and returned boxed as object.
 */
namespace Alsaren.vCloud.Common.Vid2
{
    public interface IVidValue
    {
        ValueType Type { get; }

        object GetValue();
    }
}
