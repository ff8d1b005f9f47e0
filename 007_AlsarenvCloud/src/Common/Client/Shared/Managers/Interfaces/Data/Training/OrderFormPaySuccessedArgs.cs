/*
 * Event data for a successful order payment. It carries the order id, the commodity both as an
 * object and as a separate id, the consumer id and the payment state. Commodity and CommodityId
 * are stored as given and never compared.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class OrderFormPaySuccessedArgs : EventArgs
    {
        public string Id { get; }
        public Commodity Commodity { get; }
        public string CommodityId { get; }
        public string ConsumerId { get; }
        public PaymentState PaymentState { get; }

        public OrderFormPaySuccessedArgs(string id, Commodity commodity, string commodityId, string consumerId, PaymentState paymentState)
        {
            Id = id;
            Commodity = commodity;
            CommodityId = commodityId;
            ConsumerId = consumerId;
            PaymentState = paymentState;
        }
    }
}
