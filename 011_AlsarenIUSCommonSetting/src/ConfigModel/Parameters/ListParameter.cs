/*
 * A parameter whose value is a list of other parameters; all behaviour comes from ParameterBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.IUS.Common.Setting.ConfigModel.Parameters
{
    [DataContract]
    public class ListParameter : ParameterBase<IList<IParameter>>
    {   
    }
}
