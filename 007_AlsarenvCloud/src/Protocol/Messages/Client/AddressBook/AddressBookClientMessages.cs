using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    /// <summary>
    /// get storage server request2.
    /// </summary>
    [MessageClass(AddressBookTagId.GetStorageServerRequest2)]
    public class GetStorageServerRequest2 : ClientRequestMessage
    {
        public static GetStorageServerRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetStorageServerRequest2>(message);
        }
    }

    /// <summary>
    /// get storage server result2.
    /// </summary>
    [MessageClass(AddressBookTagId.GetStorageServerResult2)]
    public class GetStorageServerResult2 : DictionaryMessage
    {
        [MessageMember(AddressBookTagId.ServerUrl)]
        public string ServerUrl { get; set; }

        [MessageMember(AddressBookTagId.StorageType)]
        public StorageType StorageType { get; set; }

        [MessageMember(AddressBookTagId.Config)]
        public string Config { get; set; }

        public static GetStorageServerResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetStorageServerResult2>(message);
        }
    }
}
