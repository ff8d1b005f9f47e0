/*
 * An int range parameter whose value is loaded from a plain IntParameter.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
{
    [DataContract]
    public class RangeIntParameter : RangeParameterBase<int>
    {

        /// <inheritdoc />
        public override void ChangeParameterValue(object value)
        {
            // The value is copied as is, and MinValue and MaxValue stay unchanged.
            if (value is IntParameter cmp)
            {
                Value = cmp.Value;
                SavedValue = Value;
            }
        }
    }
}
