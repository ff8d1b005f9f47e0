/*
 * Holds read-only data for a payment order: the order itself, its commodity and amount, and the
 * payment URLs to open. Every value comes through the constructor. The only derived value is
 * CurrencySymbol, which is computed once from the currency type. PaymentUrl pairs a payment method
 * with its link and a flag marking short links.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm
{
    /// <summary>
    /// All properties are get-only and are set only by the constructor, so a changed order needs a
    /// new instance.
    /// </summary>
    public class OrderFormInfo
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// 商品高信信息
        /// </summary>
        public Commodity Commodity { get; }

        /// <summary>
        /// 商品Id
        /// </summary>
        public string CommodityId { get; }

        /// <summary>
        /// 货币类型
        /// </summary>
        public CurrencyType CurrencyType { get; }

        /// <summary>
        /// 订单总金额
        /// </summary>
        public float TotalAmount { get; }

        /// <summary>
        /// 支付url集合
        /// </summary>
        public List<PaymentUrl> PaymentUrls { get; }

        /// <summary>
        /// 货币符号：人名币/美金/日元...
        /// </summary>
        public string CurrencySymbol { get; }

        /// <summary>
        /// 微信支付必传请求头的值
        /// </summary>
        public string Referer { get; }

        /// <summary>
        /// WebBrowser监听回调链接正则表达式
        /// </summary>
        public string CallbackRegexStr { get; }

        /// <summary>
        /// The paymentUrls list is stored as passed in, so changes the caller makes to that list
        /// later still show through PaymentUrls.
        /// </summary>
        public OrderFormInfo(string id, Commodity commodity, string commodityId, CurrencyType currencyType, float totalAmount, List<PaymentUrl> paymentUrls, string referer, string callbackRegexStr)
        {
            Id = id;
            Commodity = commodity;
            CommodityId = commodityId;
            CurrencyType = currencyType;
            TotalAmount = totalAmount;
            PaymentUrls = paymentUrls;
            // The symbol is fixed here from currencyType; it is not recomputed later.
            CurrencySymbol = currencyType.GetCurrencySymbol();
            Referer = referer;
            CallbackRegexStr = callbackRegexStr;
        }
    }

    /// <summary>
    /// A single way to pay for an order: the method, its URL, and whether that URL is a short link.
    /// </summary>
    public class PaymentUrl
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public PaymentMethod PaymentMethod { get; }

        /// <summary>
        /// 支付url
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// 是否是短链接
        /// </summary>
        public bool IsCompactUrl { get; }

        public PaymentUrl(PaymentMethod paymentMethod, string url, bool isCompactUrl)
        {
            PaymentMethod = paymentMethod;
            Url = url;
            IsCompactUrl = isCompactUrl;
        }
    }
}
