namespace Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface
{
    using System;

    /// <summary>
    /// One parameter's name and untyped value; the formatter picks its layout from the value's
    /// runtime type.
    /// </summary>
    public interface ISerializableParameter
    {
        string Name { get; set; }
        object Value { get; set; }
    }
}
