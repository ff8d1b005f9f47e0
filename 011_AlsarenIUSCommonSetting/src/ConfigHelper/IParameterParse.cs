/*
 * Contract for turning configuration text into a sequence of parameter sections.
 */
namespace Alsaren.IUS.Common.Setting.ConfigHelper
{
    using System.Collections.Generic;
    using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
    internal interface IParameterParse
    {
        IEnumerable<ISerializableParameterSection> Parse(string json);
    }
}
