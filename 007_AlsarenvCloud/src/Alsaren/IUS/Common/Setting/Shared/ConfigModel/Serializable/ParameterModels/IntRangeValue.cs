/*
 * Plain carriers for an int or long range and its default, filled by the converter from a range
 * parameter's bounds and current value.
 */
using System;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.ParameterModels
{
    public class IntRangeValue
    {
        public int MaxValue { get; set; }
        public int MinValue { get; set; }
        public int DefaultValue { get; set; }
    }

    public class LongRangeValue
    {
        public Int64 MaxValue { get; set; }
        public Int64 MinValue { get; set; }
        public long DefaultValue { get; set; }
    }
}
