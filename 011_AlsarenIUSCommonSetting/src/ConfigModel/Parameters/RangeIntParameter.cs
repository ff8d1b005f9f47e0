/*
 * An int range parameter that takes new values only from an IntParameter and ignores other
 * arguments.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public class RangeIntParameter : RangeParameterBase<Int32>
    {
        /// <summary>
        /// The copied value is not compared with MinValue or MaxValue here.
        /// </summary>
        public override void ChangeParameterValue(object value)
        {
            var param = value as IntParameter;
            if (param != null)
            {
                Value = param.Value;
                SavedValue = Value;
            }
        }
    }
}
