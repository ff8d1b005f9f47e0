/*
 * A string choice parameter that loads its value from a StringParameter and can have its allowed
 * values replaced.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
{
    [DataContract]
    public class EnumStringParameter : EnumParameterBase<string>
    {
        /// <inheritdoc />
        public override void ChangeParameterValue(object value)
        {
            if (value is StringParameter cmp)
            {
                Value = cmp.Value;
                SavedValue = Value;
            }
        }

        /// <summary>
        /// Copies newSource into a new list and then sets Value; this raises ValueChanged only if
        /// defaultValue differs, and SavedValue is left unchanged.
        /// </summary>
        public void ChangeSource(IEnumerable<string> newSource,string defaultValue)
        {
            Source = new List<string>(newSource);
            Value = defaultValue;
        }
    }
}
