/*
 * Pairs a parameter name with an untyped value for serialized configuration.
 */
using System;

namespace Alsaren.IUS.Common.ConfigModel.Serializable.Interface
{
    public interface ISerializableParameter
    {
        string Name { get; set; }

        object Value { get; set; }
    }
}
