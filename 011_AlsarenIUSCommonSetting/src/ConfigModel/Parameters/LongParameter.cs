/*
 * A 64-bit integer parameter; all behaviour comes from ParameterBase.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public class LongParameter : ParameterBase<Int64>
    {
    }
}
