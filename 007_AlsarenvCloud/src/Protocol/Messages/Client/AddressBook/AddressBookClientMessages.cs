using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// its callers use.
namespace Alsaren.vCloud.Protocol.Messages.Client.AddressBook
{
    /// <summary>
    /// get storage server request2.
    /// </summary>
    [MessageClass(AdminTagId.GetStorageServerRequest2)]
    internal class GetStorageServerRequest2 : Alsaren.vCloud.Protocol.Messages.Admin.GetStorageServerRequest
    {
        public static new GetStorageServerRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetStorageServerRequest2>(message);
        }
    }

    /// <summary>
    /// get storage server result2.
    /// </summary>
    [MessageClass(AdminTagId.GetStorageServerResult2)]
    internal class GetStorageServerResult2 : Alsaren.vCloud.Protocol.Messages.Admin.GetStorageServerResult
    {
        [MessageMember(AdminTagId.StorageType)]
        public Alsaren.vCloud.Protocol.Infrastructures.StorageType StorageType { get; set; }

        [MessageMember(AdminTagId.Config)]
        public string Config { get; set; }

        public static new GetStorageServerResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetStorageServerResult2>(message);
        }
    }
}
