/*
 * A name and untyped value pair, the unit held inside a serializable section.
 */
namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Serializable.Interface
{
    public interface ISerializableParameter
    {
        string Name { get; set; }

        object Value { get; set; }
    }
}
