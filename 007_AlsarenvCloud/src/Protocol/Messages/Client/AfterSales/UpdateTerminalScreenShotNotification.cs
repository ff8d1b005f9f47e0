/*
 * Carries a terminal id, the file data as an IBuffer and a Failed flag under after-sales tags. It
 * shares the FileData and Failed tags with UpdateTerminalScreenShotRequest, which has a TargetId
 * instead of a TerminalId. Convert goes through ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    [MessageClass(AfterSalesTagId.UpdateTerminalScreenShotNotification)]
     public class UpdateTerminalScreenShotNotification:DictionaryMessage
    {
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.FileData)]
        public IBuffer FileData
        {
            get;
            set;
        }
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        public static UpdateTerminalScreenShotNotification Convert(Message message)
        {
            return ConvertToMessage<UpdateTerminalScreenShotNotification>(message);
        }
    }
}
