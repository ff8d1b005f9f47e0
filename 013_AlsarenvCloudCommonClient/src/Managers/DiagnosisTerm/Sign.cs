/*
 * Data-contract type that serializes the selected sign entries as its single Signs list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.DiagnosisTerm
{
    [DataContractAttribute]
    public class Sign
    {
        /// <summary>
        /// 选择的征象集合
        /// </summary>
        [DataMember]
        public List<string> Signs { get; set; }
    }
}
