/*
 * Reply with a page of work orders, a TotalCount and a LastUpdateDateTime, each sent as its own
 * member; Convert builds it from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.LoadWorkOrdersSuccess)]
    class LoadWorkOrdersSuccess:DictionaryMessage
    {
        /// <summary>
        /// Each WorkOrderMessage is tagged WorkOrder inside the WorkOrders container, matching the
        /// single member of LoadWorkOrderSuccess.
        /// </summary>
        [MessageListMember(WorkOrderTagId.WorkOrders,WorkOrderTagId.WorkOrder)]
        public IReadOnlyList<WorkOrderMessage> WorkOrders { get; set; }

        [MessageMember(WorkOrderTagId.LastUpdateDateTime)]
        public DateTime LastUpdateDateTime { get; set; }

        [MessageMember(WorkOrderTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static LoadWorkOrdersSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadWorkOrdersSuccess>(message);
        }
    }
}
