/*
 * Named group of serializable parameters; the whole list can be replaced through its setter, not
 * only its items.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.IUS.Common.ConfigModel.Serializable.Interface
{
    public interface ISerializableParameterSection
    {
        string Name { get; set; }

        IList<ISerializableParameter> Parameters { get; set; }
    }
}
