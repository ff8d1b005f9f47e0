/*
 * A named group of serialized parameters.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels
{
    public class SerializableParameterSection : ISerializableParameterSection
    {
        public SerializableParameterSection()
        {
            // Starting with an empty list lets callers add parameters without a null check.
            Parameters=new List<ISerializableParameter>();
        }
        public string Name { get; set; }
        public IList<ISerializableParameter> Parameters { get; set; }
    }
}
