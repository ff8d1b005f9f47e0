/*
 * A string parameter; all behaviour comes from ParameterBase.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public class StringParameter:ParameterBase<string>
    {
    }
}
