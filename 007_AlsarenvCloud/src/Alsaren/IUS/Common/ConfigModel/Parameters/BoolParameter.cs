/*
 * A configuration parameter holding a bool, with all behaviour inherited from ParameterBase.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    [DataContract]
    public class BoolParameter : ParameterBase<bool>
    {
    }
}
