/*
 * A client request that reports a terminal's details: terminal id, software version, model and a
 * capability string, plus the IsSonopost flag, all under after-sales tags. Convert rebuilds it
 * from a received message through the generic ConvertToMessage helper.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.AfterSales
{
    [MessageClass(AfterSalesTagId.UpdateTerminalInfo)]
    class UpdateTerminalInfoRequest:ClientRequestMessage
    {
        [MessageMember(AfterSalesTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        /// <summary>
        /// Version, model and capability are plain strings and are not parsed here.
        /// </summary>
        [MessageMember(AfterSalesTagId.SoftwareVersion)]
        public string SoftwareVersion
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.TerminalModel)]
        public string TerminalModel
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.Capability)]
        public string Capability
        {
            get;
            set;
        }

        [MessageMember(AfterSalesTagId.IsSonopost)]
        public bool IsSonopost
        {
            get;
            set;
        }



        public static UpdateTerminalInfoRequest Convert(Message message)
        {
            return ConvertToMessage<UpdateTerminalInfoRequest>(message);
        }
    }
}
