/*
 * A list of allowed options plus a default, stored as untyped objects.
 */
using System.Collections.Generic;

namespace Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels
{
    public class SourceValue
    {
        public IList<object> Source { get; set; }
        public object DefaultValue { get; set; }
    }
}
