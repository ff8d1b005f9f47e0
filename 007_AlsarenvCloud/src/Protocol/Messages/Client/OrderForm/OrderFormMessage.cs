/*
 * Defines the order, payment and agreement-URL messages as tagged dictionary messages. A create
 * request names a commodity by value and id, and gives the consumer, quantity, unit and client OS
 * type. The create-success message returns the order id, currency, total, a Referer and a list of
 * PaymentUrlMessage entries. The list is linked to PaymentUrlMessage because its element tag
 * equals that class's tag. The find request reuses the commodity and consumer fields. The find
 * result and the pay-success notification share one member set and differ only by class tag. The
 * "2" create pair keeps the same fields and adds CallbackRegexStr to the success message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Protocol.Messages.Client.OrderForm
{
    #region 支付信息
    /// <summary>
    /// The PaymentUrls lists in CreateOrderFormSuccess and CreateOrderFormSuccess2 use
    /// OrderFormTagId.PaymentUrlMessage as their element tag, which is this class's tag.
    /// Renumbering one without the other would break list decoding.
    /// </summary>
    [MessageClass(OrderFormTagId.PaymentUrlMessage)]
    public class PaymentUrlMessage : DictionaryMessage
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        [MessageMember(OrderFormTagId.PaymentMethod)]
        public PaymentMethod PaymentMethod { get; set; }
        /// <summary>
        /// 签名的支付url
        /// </summary>
        [MessageMember(OrderFormTagId.Url)]
        public string Url { get; set; }
        /// <summary>
        /// 是否是二维码图片url
        /// </summary>
        [MessageMember(OrderFormTagId.IsCompactUrl)]
        public bool IsCompactUrl { get; set; }

        /// <summary>
        /// Turns one payment entry into its typed form: the method, the URL string and the
        /// IsCompactUrl flag.
        /// </summary>
        public static PaymentUrlMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PaymentUrlMessage>(message);
        }
    }
    #endregion
    #region 创建订单请求
    /// <summary>
    /// Carries both Commodity and CommodityId, and keeps Quantity as a float and CommodityUnit as a
    /// separate field. The amount is therefore only meaningful together with the unit.
    /// </summary>
    [MessageClass(OrderFormTagId.CreateOrderFormRequest)]
    class CreateOrderFormRequest : ClientRequestMessage
    {
        /// <summary>
        /// 订单的共享变量的名称
        /// </summary>
        [MessageMember(OrderFormTagId.Name)]
        public string Name { get; set; }
        /// <summary>
        /// 订单中的物资
        /// </summary>
        [MessageMember(OrderFormTagId.Commodity)]
        public Commodity Commodity { get; set; }
        /// <summary>
        /// 订单中的物资的Id
        /// </summary>
        [MessageMember(OrderFormTagId.CommodityId)]
        public string CommodityId { get; set; }
        /// <summary>
        /// 订单的消费者Id
        /// </summary>
        [MessageMember(OrderFormTagId.ConsumerId)]
        public string ConsumerId { get; set; }
        /// <summary>
        /// 物资的数量
        /// </summary>
        [MessageMember(OrderFormTagId.Quantity)]
        public float Quantity { get; set; }
        /// <summary>
        /// 物资单位
        /// </summary>
        [MessageMember(OrderFormTagId.CommodityUnit)]
        public CommodityUnit CommodityUnit { get; set; }
        /// <summary>
        /// 客户系统类型
        /// </summary>
        [MessageMember(OrderFormTagId.ClientOSType)]
        public ClientOSType ClientOSType { get; set; }
        /// <summary>
        /// Decodes all seven fields by their OrderFormTagId member tags; a field absent from the
        /// message stays at its property default.
        /// </summary>
        public static CreateOrderFormRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateOrderFormRequest>(message);
        }
    }
    #endregion
    #region 创建订单成功
    /// <summary>
    /// Derives from DictionaryMessage rather than ClientRequestMessage, unlike the request classes
    /// in this file.
    /// </summary>
    [MessageClass(OrderFormTagId.CreateOrderFormSuccess)]
    class CreateOrderFormSuccess : DictionaryMessage
    {
        /// <summary>
        /// 订单的Id
        /// </summary>
        [MessageMember(OrderFormTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// 货币类型
        /// </summary>
        [MessageMember(OrderFormTagId.CurrencyType)]
        public CurrencyType CurrencyType { get; set; }
        /// <summary>
        /// 总额
        /// </summary>
        [MessageMember(OrderFormTagId.TotalAmount)]
        public float TotalAmount { get; set; }
        /// <summary>
        /// 支付url
        /// </summary>
        [MessageListMember(OrderFormTagId.PaymentUrls, OrderFormTagId.PaymentUrlMessage)]
        public IReadOnlyList<PaymentUrlMessage> PaymentUrls { get; set; }
        /// <summary>
        /// Referer
        /// </summary>
        [MessageMember(OrderFormTagId.Referer)]
        public string Referer { get; set; }

        /// <summary>
        /// Also decodes the nested PaymentUrls list, whose elements are PaymentUrlMessage instances
        /// recognised by the PaymentUrlMessage element tag.
        /// </summary>
        public static CreateOrderFormSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateOrderFormSuccess>(message);
        }
    }
    #endregion
    #region 获取协议url请求
    /// <summary>
    /// Language and AgreementType are both plain strings; nothing here limits their values.
    /// </summary>
    [MessageClass(OrderFormTagId.GetAgreementUrlRequest)]
    class GetAgreementUrlRequest : ClientRequestMessage
    {
        /// <summary>
        /// 协议展示语言
        /// </summary>
        [MessageMember(OrderFormTagId.Language)]
        public string Language { get; set; }
        /// <summary>
        /// 协议类型
        /// </summary>
        [MessageMember(OrderFormTagId.AgreementType)]
        public string AgreementType { get; set; }

        /// <summary>
        /// Fills Language and AgreementType from their tagged fields.
        /// </summary>
        public static GetAgreementUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetAgreementUrlRequest>(message);
        }
    }
    #endregion
    #region 查找订单请求
    /// <summary>
    /// Identifies an order by the same commodity and consumer fields as the create request, but
    /// without Name, Quantity, unit or OS type.
    /// </summary>
    [MessageClass(OrderFormTagId.FindOrderFormRequest)]
    class FindOrderFormRequest : ClientRequestMessage
    {
        /// <summary>
        /// 订单中的物资
        /// </summary>
        [MessageMember(OrderFormTagId.Commodity)]
        public Commodity Commodity { get; set; }
        /// <summary>
        /// 订单中的物资的Id
        /// </summary>
        [MessageMember(OrderFormTagId.CommodityId)]
        public string CommodityId { get; set; }
        /// <summary>
        /// 订单的消费者Id
        /// </summary>
        [MessageMember(OrderFormTagId.ConsumerId)]
        public string ConsumerId { get; set; }
        /// <summary>
        /// Fills Commodity, CommodityId and ConsumerId from their tagged fields.
        /// </summary>
        public static FindOrderFormRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindOrderFormRequest>(message);
        }
    }
    #endregion
    #region 获取协议url结果
    /// <summary>
    /// Uses the same OrderFormTagId.Url member tag as PaymentUrlMessage. Member tags are read per
    /// class, so the two do not collide.
    /// </summary>
    [MessageClass(OrderFormTagId.GetAgreementUrlResult)]
    class GetAgreementUrlResult : DictionaryMessage
    {
        /// <summary>
        /// 协议url
        /// </summary>
        [MessageMember(OrderFormTagId.Url)]
        public string Url { get; set; }

        /// <summary>
        /// Fills the single Url member.
        /// </summary>
        public static GetAgreementUrlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetAgreementUrlResult>(message);
        }
    }
    #endregion
    #region 找订单结果
    /// <summary>
    /// Has exactly the same members and member tags as OrderFormPaySuccessNotification, so only the
    /// class tag tells a find result from a payment notification.
    /// </summary>
    [MessageClass(OrderFormTagId.FindOrderFormResult)]
    class FindOrderFormResult : DictionaryMessage
    {
        /// <summary>
        /// 订单的Id
        /// </summary>
        [MessageMember(OrderFormTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// 订单中的物资
        /// </summary>
        [MessageMember(OrderFormTagId.Commodity)]
        public Commodity Commodity { get; set; }
        /// <summary>
        /// 订单中的物资的Id
        /// </summary>
        [MessageMember(OrderFormTagId.CommodityId)]
        public string CommodityId { get; set; }
        /// <summary>
        /// 订单的消费者Id
        /// </summary>
        [MessageMember(OrderFormTagId.ConsumerId)]
        public string ConsumerId { get; set; }
        /// <summary>
        /// 支付状态
        /// </summary>
        [MessageMember(OrderFormTagId.PaymentState)]
        public PaymentState PaymentState { get; set; }
        /// <summary>
        /// Fills the id, commodity, consumer and PaymentState fields from their tags.
        /// </summary>
        public static FindOrderFormResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindOrderFormResult>(message);
        }
    }
    #endregion
    #region 支付成功方送通知
    /// <summary>
    /// Has the same layout as FindOrderFormResult and is recognised only by its own class tag.
    /// </summary>
    [MessageClass(OrderFormTagId.OrderFormPaySuccessNotification)]
    class OrderFormPaySuccessNotification : DictionaryMessage
    {
        /// <summary>
        /// 订单的Id
        /// </summary>
        [MessageMember(OrderFormTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// 订单中的物资
        /// </summary>
        [MessageMember(OrderFormTagId.Commodity)]
        public Commodity Commodity { get; set; }
        /// <summary>
        /// 订单中的物资的Id
        /// </summary>
        [MessageMember(OrderFormTagId.CommodityId)]
        public string CommodityId { get; set; }
        /// <summary>
        /// 订单的消费者Id
        /// </summary>
        [MessageMember(OrderFormTagId.ConsumerId)]
        public string ConsumerId { get; set; }
        /// <summary>
        /// 支付状态
        /// </summary>
        [MessageMember(OrderFormTagId.PaymentState)]
        public PaymentState PaymentState { get; set; }
        /// <summary>
        /// Decodes the notification's id, commodity, consumer and PaymentState fields.
        /// </summary>
        public static OrderFormPaySuccessNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OrderFormPaySuccessNotification>(message);
        }
    }
    #endregion
    #region 创建订单请求2
    /// <summary>
    /// remedical2使用
    /// </summary>
    [MessageClass(OrderFormTagId.CreateOrderFormRequest2)]
    class CreateOrderFormRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// 订单的共享变量的名称
        /// </summary>
        [MessageMember(OrderFormTagId.Name)]
        public string Name { get; set; }
        /// <summary>
        /// 订单中的物资
        /// </summary>
        [MessageMember(OrderFormTagId.Commodity)]
        public Commodity Commodity { get; set; }
        /// <summary>
        /// 订单中的物资的Id
        /// </summary>
        [MessageMember(OrderFormTagId.CommodityId)]
        public string CommodityId { get; set; }
        /// <summary>
        /// 订单的消费者Id
        /// </summary>
        [MessageMember(OrderFormTagId.ConsumerId)]
        public string ConsumerId { get; set; }
        /// <summary>
        /// 物资的数量
        /// </summary>
        [MessageMember(OrderFormTagId.Quantity)]
        public float Quantity { get; set; }
        /// <summary>
        /// 物资单位
        /// </summary>
        [MessageMember(OrderFormTagId.CommodityUnit)]
        public CommodityUnit CommodityUnit { get; set; }
        /// <summary>
        /// 客户系统类型
        /// </summary>
        [MessageMember(OrderFormTagId.ClientOSType)]
        public ClientOSType ClientOSType { get; set; }
        /// <summary>
        /// Its fields and member tags are the same as CreateOrderFormRequest's; only the class tag,
        /// CreateOrderFormRequest2, differs.
        /// </summary>
        public static CreateOrderFormRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateOrderFormRequest2>(message);
        }
    }
    #endregion
    #region 创建订单成功2
    /// <summary>
    /// remedical2使用
    /// </summary>
    [MessageClass(OrderFormTagId.CreateOrderFormSuccess2)]
    class CreateOrderFormSuccess2 : DictionaryMessage
    {
        /// <summary>
        /// 订单的Id
        /// </summary>
        [MessageMember(OrderFormTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// 货币类型
        /// </summary>
        [MessageMember(OrderFormTagId.CurrencyType)]
        public CurrencyType CurrencyType { get; set; }
        /// <summary>
        /// 总额
        /// </summary>
        [MessageMember(OrderFormTagId.TotalAmount)]
        public float TotalAmount { get; set; }
        /// <summary>
        /// 支付url
        /// </summary>
        [MessageListMember(OrderFormTagId.PaymentUrls, OrderFormTagId.PaymentUrlMessage)]
        public IReadOnlyList<PaymentUrlMessage> PaymentUrls { get; set; }
        /// <summary>
        /// Referer
        /// </summary>
        [MessageMember(OrderFormTagId.Referer)]
        public string Referer { get; set; }
        /// <summary>
        /// 回调url正则式
        /// </summary>
        [MessageMember(OrderFormTagId.CallbackRegexStr)]
        public string CallbackRegexStr { get; set; }
        /// <summary>
        /// Like CreateOrderFormSuccess, and also fills CallbackRegexStr, which is kept as an
        /// unparsed string.
        /// </summary>
        public static CreateOrderFormSuccess2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateOrderFormSuccess2>(message);
        }
    }
    #endregion
}
