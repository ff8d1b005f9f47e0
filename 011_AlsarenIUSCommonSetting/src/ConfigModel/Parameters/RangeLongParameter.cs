/*
 * A long range parameter that takes new values only from a LongParameter and ignores other
 * arguments.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public class RangeLongParameter:RangeParameterBase<long>
    {
        public override void ChangeParameterValue(object value)
        {
            // An IntParameter is not a LongParameter, so passing one here changes nothing.
            var param = value as LongParameter;
            if (param != null)
            {
                Value = param.Value;
                SavedValue = Value;
            }
        }
    }
}
