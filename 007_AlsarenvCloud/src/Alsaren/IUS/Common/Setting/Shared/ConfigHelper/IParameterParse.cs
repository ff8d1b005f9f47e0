/*
 * Declares the parser contract that turns a JSON string into a sequence of serializable parameter
 * sections.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigHelper
{
    internal interface IParameterParse
    {
        IEnumerable<ISerializableParameterSection> Parse(string json);
    }
}
