/*
 * Event data for a paid order form, carrying the order id, the Commodity and its id, the consumer
 * id and the PaymentState, all set once in the constructor. The PaymentState is passed through as
 * given; the type itself does not check that it shows success.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class OrderFormPaySuccessedArgs : EventArgs
    {
        public string Id { get; }

        public Commodity Commodity { get; }

        public string CommodityId { get; }

        public string ConsumerId { get; }

        public PaymentState PaymentState { get; }

        public OrderFormPaySuccessedArgs(
            string id,
            Commodity commodity,
            string commodityId,
            string consumerId,
            PaymentState paymentState)
        {
            this.Id = id;
            this.Commodity = commodity;
            this.CommodityId = commodityId;
            this.ConsumerId = consumerId;
            this.PaymentState = paymentState;
        }
    }
}
