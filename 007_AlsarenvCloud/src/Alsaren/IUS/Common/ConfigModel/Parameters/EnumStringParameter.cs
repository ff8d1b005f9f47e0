/*
 * A string parameter chosen from a list of options, which can also replace that list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    [DataContract]
    public class EnumStringParameter : EnumParameterBase<string>
    {
        public override void ChangeParameterValue(object value)
        {
            // An argument that is not a StringParameter, including null, is ignored and leaves
            // Value unchanged.
            var re = value as StringParameter;
            if (re != null)
            {
                Value = re.Value;
            }
        }

        public void ChangeSource(IEnumerable<string> newSource, string defaultValue)
        {
            // Copying into a new list keeps later changes to the caller's sequence out of Source.
            Source = new List<string>(newSource);
            Value = defaultValue;
        }
    }
}
