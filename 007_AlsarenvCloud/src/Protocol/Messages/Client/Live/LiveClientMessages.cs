using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// its callers use.
namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// find terminals request5.
    /// </summary>
    [MessageClass(LiveVideoTagId.FindTerminalsRequest5)]
    public class FindTerminalsRequest5 : Alsaren.vCloud.Protocol.Messages.Client.Live.FindTerminalsRequest3
    {
        [MessageMember(LiveVideoTagId.HasVirtual)]
        public bool HasVirtual { get; set; }

        public static new FindTerminalsRequest5 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalsRequest5>(message);
        }
    }

    /// <summary>
    /// find terminals result5.
    /// </summary>
    [MessageClass(LiveVideoTagId.FindTerminalsResult5)]
    public class FindTerminalsResult5 : Alsaren.vCloud.Protocol.Messages.Client.Live.FindTerminalsResult3
    {
        public static new FindTerminalsResult5 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTerminalsResult5>(message);
        }
    }
}
