/*
 * Pairs a parameter name with a boxed value, which can be a primitive, a range or a source object.
 */
namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.ParameterModels
{
    public class SerializableParameter : Interface.ISerializableParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
