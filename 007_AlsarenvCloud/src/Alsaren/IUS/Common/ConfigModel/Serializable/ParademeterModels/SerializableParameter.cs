/*
 * A named parameter whose untyped Value decides, by runtime type, how it is handled.
 */
using Alsaren.IUS.Common.ConfigModel.Serializable.Interface;

namespace Alsaren.IUS.Common.ConfigModel.Serializable.ParademeterModels
{
    public class SerializableParameter: ISerializableParameter
    {
      public string Name { get; set; }

      public object Value { get; set; }

    }
}
