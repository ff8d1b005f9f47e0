/*
 * Carries a long range and its current value as DefaultValue for serialization.
 */
using System;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels
{
    public class LongRangeValue
    {
        public long MaxValue { get; set; }
        public long MinValue { get; set; }
        public long DefaultValue { get; set; }
    }
}
