/*
 * Serialized int range: two bounds plus the default used as Value.
 */
namespace Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels
{
    public class IntRangeValue
    {
        public int MaxValue { get; set; }
        public int MinValue { get; set; }
        public int DefaultValue { get; set; }
    }
}
