/*
 * A boolean parameter; all value and change tracking comes from ParameterBase.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public class BoolParameter : ParameterBase<bool>
    {
    }
}
