/*
 * A list of choices plus the selected one, as plain objects.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels
{
    public class SourceValue
    {
        public IList<object> Source { get; set; }
        public object DefaultValue { get; set; }
    }

}
