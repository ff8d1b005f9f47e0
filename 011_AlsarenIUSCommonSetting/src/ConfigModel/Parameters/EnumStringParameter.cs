/*
 * A parameter holding a string chosen from a list of strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public class EnumStringParameter : EnumParameterBase<String>
    {
        /// <summary>
        /// Only a StringParameter is accepted; its value is copied and marked as saved, and any
        /// other argument is ignored.
        /// </summary>
        public override void ChangeParameterValue(object value)
        {
            var param = value as StringParameter;
            if (param != null)
            {
                Value = param.Value;
                SavedValue = Value;
            }
        }
        public void ChangeSource(IEnumerable<string> newSource, string defaultValue)
        {
            Source = new List<string>(newSource);
            // Source is replaced before Value is set, so ValueChanged handlers already see the new
            // choices. No event fires if the default equals the current value.
            Value = defaultValue;
        }
    }
}
