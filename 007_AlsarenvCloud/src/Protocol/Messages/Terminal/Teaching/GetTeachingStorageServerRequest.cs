/*
 * Client request with no members of its own, so the class tag alone identifies it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
    [MessageClass(TerminalTeachingTagId.GetTeachingStorageServerRequest)]
    class GetTeachingStorageServerRequest : ClientRequestMessage
    {
        public static GetTeachingStorageServerRequest Convert(Message message) => ConvertToMessage<GetTeachingStorageServerRequest>(message);
    }
}
