/*
 * Applies ParameterBase's value, change tracking and events to long values.
 */
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.Shared.ConfigModel.Parameters
{
    [DataContract]
    public class LongParameter : ParameterBase<long>
    {
    }
}
