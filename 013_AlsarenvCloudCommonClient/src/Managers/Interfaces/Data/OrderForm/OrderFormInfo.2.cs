using Newtonsoft.Json;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm
{
    /// <summary>
    /// 订单下载信息
    /// </summary>
    public class OrderFormInfo : BindableBase
    {
        /// <summary>
        /// 生成Code码
        /// </summary>
        [JsonProperty("code_url")]
        public string OrderFormCodeUrl { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        [JsonProperty("totalPrice")]
        public decimal OrderFormPrice { get; set; }
    }
}
