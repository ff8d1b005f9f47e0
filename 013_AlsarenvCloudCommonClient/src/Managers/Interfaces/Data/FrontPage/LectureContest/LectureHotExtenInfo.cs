using Newtonsoft.Json;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest
{
    /// <summary>
    /// 热点图的扩展数据类
    /// </summary>
    public class LectureHotExtenInfo
    {
        /// <summary>
        /// 背景图图片URL
        /// </summary>
        [JsonProperty("backgroundImageUrl")]
        public string BackgroundImageUrl { get; set; }
    }
}
