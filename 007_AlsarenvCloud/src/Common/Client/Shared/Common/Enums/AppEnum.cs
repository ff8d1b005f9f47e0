namespace Alsaren.vCloud.Common.Client.Shared.Common.Enums
{
    /// <summary>
    /// Apps that content can be shared to. It is used by IPlatformManager.IsInstalledApp to check
    /// whether one of these apps is installed. Members have implicit values starting at 0, so the
    /// order matters wherever the value is persisted.
    /// </summary>
    public enum AppEnum
    {
        /// <summary>
        /// 微信
        /// </summary>
        Wechat,
        /// <summary>
        /// 微信朋友圈
        /// </summary>
        WechatMoments,
        /// <summary>
        /// fb
        /// </summary>
        Facebook,
        /// <summary>
        /// Whatsapp
        /// </summary>
        WhatsApp,
        /// <summary>
        /// 支付宝
        /// </summary>
        Alipay
    }
}
