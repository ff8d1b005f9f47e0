/*
 * Data contract holding a list of sign strings, the only member marked for serialization.
 */
using System.Runtime.Serialization;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm
{
    [DataContractAttribute]
    public class Sign
    {
        [DataMemberAttribute]
        public System.Collections.Generic.List<string> Signs { set; get; }
    }

}
