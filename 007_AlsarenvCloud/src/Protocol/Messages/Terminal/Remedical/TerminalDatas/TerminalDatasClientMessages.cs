using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// its callers use.
namespace Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminalDatas
{
    /// <summary>
    /// add record data request1.
    /// </summary>
    [MessageClass(TerminalTagId.AddRecordDataRequest1)]
    internal class AddRecordDataRequest1 : Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminalDatas.AddRecordDataRequest
    {
        public static new AddRecordDataRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddRecordDataRequest1>(message);
        }
    }
}
