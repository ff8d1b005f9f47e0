using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.AssignTerminal
{
    /// <summary>
    /// Notification: screenshot record changed.
    /// </summary>
    [MessageClass(AssignTerminalTagId.ScreenshotRecordChangedNotification)]
    public class ScreenshotRecordChangedNotification : DictionaryMessage
    {
        public static ScreenshotRecordChangedNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ScreenshotRecordChangedNotification>(message);
        }
    }
}
