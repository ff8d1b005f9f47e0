/*
 * A long parameter with bounds that takes its new value from a plain LongParameter and ignores
 * anything else.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    [DataContract]
    public class RangeLongParameter: RangeParameterBase<long>
    {
        public override void ChangeParameterValue(object value)
        {
            var re = value as LongParameter;
            if (re != null)
            {
                Value= re.Value;
            }
        }
    }

}
