/*
 * A long range parameter whose value is loaded from a plain LongParameter.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
{
    [DataContract]
    public class RangeLongParameter : RangeParameterBase<long>
    {
        /// <inheritdoc />
        public override void ChangeParameterValue(object value)
        {
            // The value is copied as is, and MinValue and MaxValue stay unchanged.
            if (value is LongParameter cmp)
            {
                Value = cmp.Value;
                SavedValue = Value;
            }
        }
    }
}
