/*
 * Serialized long range: two bounds plus the default used as Value.
 */
namespace Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels
{
    public class LongRangeValue
    {
        public long MaxValue { get; set; }
        public long MinValue { get; set; }
        public long DefaultValue { get; set; }
    }

}
