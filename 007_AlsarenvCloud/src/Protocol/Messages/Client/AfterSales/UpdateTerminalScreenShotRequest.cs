/*
 * Carries a Failed flag, file data as an IBuffer and a TargetId, all under after-sales tags.
 * UpdateSystemSettingRequest uses the same TargetId tag. Unlike most requests it derives from
 * DictionaryMessage, and ConvertToMessage builds it.
 */
using System;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    [MessageClass(AfterSalesTagId.UpdateTerminalScreenShotRequest)]
    public class UpdateTerminalScreenShotRequest:DictionaryMessage
    {
        [MessageMember(AfterSalesTagId.Failed)]
        public bool Failed { get; set; }

        [MessageMember(AfterSalesTagId.FileData)]
        public IBuffer FileData
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.TargetId)]
        public string TargetId
        {
            get;
            set;
        }

        public static UpdateTerminalScreenShotRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateTerminalScreenShotRequest>(message);
        }
    }
}
