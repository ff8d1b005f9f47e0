/*
 * A long configuration parameter; all behaviour comes from ParameterBase.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.ConfigModel.Parameters
{
    [DataContract]
    public class LongParameter : ParameterBase<long>
    {
    }
}
