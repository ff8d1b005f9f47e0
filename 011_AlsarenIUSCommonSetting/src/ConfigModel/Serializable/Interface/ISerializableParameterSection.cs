namespace Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface
{
    using System.Collections.Generic;

    /// <summary>
    /// A named group of parameters: the unit the parser returns and the formatter writes at the top
    /// level.
    /// </summary>
    public interface ISerializableParameterSection
    {
        string Name { get; set; }
        IList<ISerializableParameter> Parameters { get; set; }
    }
}
