namespace Alsaren.vCloud.Protocol.Infrastructures.OrderForms
{
    /// <summary>
    /// 商品类型
    /// </summary>
    public enum Commodity
    {
        /// <summary>
        /// 课程
        /// </summary>
        Course,

        /// <summary>
        /// 视频
        /// </summary>
        Video,
        // Values the newer client code names.
        NormalApply,
    }

    /// <summary>
    /// Lesson is the only unit and has value 0.
    /// </summary>
    public enum CommodityUnit
    {
        /// <summary>
        /// 课时
        /// </summary>
        Lesson,
        // Values the newer client code names.
        Number,
    }

    /// <summary>
    /// RMB is 0, so an unset currency reads as RMB.
    /// </summary>
    public enum CurrencyType
    {
        /// <summary>
        /// 人民币
        /// </summary>
        RMB,

        /// <summary>
        /// 美金
        /// </summary>
        USD,
        // Values the newer client code names.
        CNY,
    }

    /// <summary>
    /// Alipay is 0, so a default payment method reads as Alipay.
    /// </summary>
    public enum PaymentMethod
    {
        Alipay,

        Wechat,

        Paypal
    }

    /// <summary>
    /// Unpaid is 0, so a new order starts as unpaid by default; Arrears is 4, the last value.
    /// </summary>
    public enum PaymentState
    {
        /// <summary>
        /// 未支付
        /// </summary>
        Unpaid,

        /// <summary>
        /// 已支付
        /// </summary>
        Paid,

        /// <summary>
        /// 已申请置为已支付
        /// </summary>
        Appref,

        /// <summary>
        /// 已退款
        /// </summary>
        Refunded,

        /// <summary>
        /// 欠款
        /// </summary>
        Arrears
    }
}
