namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    /// <summary>
    /// Common base of the typed parameters (ParameterBase&lt;T&gt;).
    /// </summary>
    public interface IParameterBase : IParameter
    {
    }
}
