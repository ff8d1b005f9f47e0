/*
 * An int parameter with bounds that takes its new value from a plain IntParameter and ignores
 * anything else.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    [DataContract]
    public class RangeIntParameter : RangeParameterBase<int>
    {
        public override void ChangeParameterValue(object value)
        {
            var re = value as IntParameter;
            if (re != null)
            {
                Value = re.Value;
            }
        }
    }
}
