#region using

using System.Runtime.Serialization;

#endregion

namespace Alsaren.vCloud.Common.Client.Common.Enums
{
    /// <summary>
    /// Each EnumMember value matches its member name, so serialized text equals the name.
    /// </summary>
    public enum AppEnum
    {
        /// <summary>
        /// Wechat
        /// </summary>
        [EnumMember(Value = "Wechat")]
        Wechat,
        /// <summary>
        /// WechatMoments
        /// </summary>
        [EnumMember(Value = "WechatMoments")]
        WechatMoments,
        /// <summary>
        /// Facebook
        /// </summary>
        [EnumMember(Value = "Facebook")]
        Facebook,
        /// <summary>
        /// WhatsApp
        /// </summary>
        [EnumMember(Value = "WhatsApp")]
        WhatsApp,
        /// <summary>
        /// Alipay
        /// </summary>
        [EnumMember(Value = "Alipay")]
        Alipay
    }
}
