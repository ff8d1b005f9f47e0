/*
 * Carries one ServerUrl string under its own tag. Convert rebuilds the typed message from a
 * generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
    [MessageClass(TerminalTeachingTagId.GetTeachingStorageServerResult)]
    class GetTeachingStorageServerResult : DictionaryMessage
    {
        [MessageMember(TerminalTeachingTagId.ServerUrl)]
        public string ServerUrl { get; set; }

        public static GetTeachingStorageServerResult Convert(Message message) => ConvertToMessage<GetTeachingStorageServerResult>(message);
    }
}
