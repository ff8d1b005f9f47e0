/*
 * Carries an int range and its current value as DefaultValue for serialization.
 */
using System;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels
{
    public class IntRangeValue
    {
        public int MaxValue { get; set; }
        public int MinValue { get; set; }
        public int DefaultValue { get; set; }
    }
}
