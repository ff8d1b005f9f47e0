/*
 * Describes a hospital by id and name, plus two lists of OrganBaseInfoMessage entries: one for
 * superior hospitals and one for lower hospitals. Convert builds the typed form from a raw Message
 * through DictionaryMessage.ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.HospitalMessage)]
    internal class HospitalMessage : DictionaryMessage
    {
        /// <summary>
        /// Id and Name take their tags from RemoteDiagnosisTagsId, while the class tag and both
        /// list tags come from AccountTagId and CommonTagId.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.Id)]
        public String Id
        {
            get;
            set;
        }

        [MessageMember(RemoteDiagnosisTagsId.Name)]
        public String Name
        {
            get;
            set;
        }
        [MessageListMember(AccountTagId.SuperiorHospitals, CommonTagId.OrganizationInfo)]
        public IEnumerable<OrganBaseInfoMessage> SuperiorHospitals 
        { 
            get; 
            set; 
        }
        [MessageListMember(AccountTagId.LowerHospitals, CommonTagId.OrganizationInfo)]
        public IEnumerable<OrganBaseInfoMessage> LowerHospitals 
        { 
            get; 
            set; 
        }
        public static HospitalMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<HospitalMessage>(message);
        }
    }
}
