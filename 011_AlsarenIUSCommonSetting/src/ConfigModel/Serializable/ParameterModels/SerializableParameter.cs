/*
 * A name/value pair whose Value's runtime type selects the reader's builder.
 */
using System;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels
{
    public class SerializableParameter : ISerializableParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
