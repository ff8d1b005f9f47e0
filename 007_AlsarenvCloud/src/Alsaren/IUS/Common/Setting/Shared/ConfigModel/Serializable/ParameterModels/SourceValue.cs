/*
 * Carries a choice parameter's allowed values as objects and its current value as the default.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.ParameterModels
{
    public class SourceValue
    {
        public IList<object> Source { get; set; }
        public object DefaultValue { get; set; }
    }
}
