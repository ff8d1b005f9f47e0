/*
 * A named group of serializable parameters, the item that IParameterParse.Parse yields for each
 * section.
 */
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface
{
    public interface ISerializableParameterSection
    {
        string Name { get; set; }

        IList<ISerializableParameter> Parameters { get; set; }
    }
}
