/*
 * Discussion-mode training settings, mapped from JSON through explicit property names.
 */
using Newtonsoft.Json;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// 培训的配置信息
    /// </summary>
    public class TrainingSettings : BindableBase
    {
        /// <summary>
        /// 是否开启了VAD功能
        /// </summary>
        [JsonProperty("discussionModeIsVadEnabled")]
        public bool DiscussionModeIsVadEnabled { get; set; }
        /// <summary>
        /// 是否开启了AEC功能
        /// </summary>
        [JsonProperty("discussionModeIsAecEnabled")]
        public bool DiscussionModeIsAecEnabled { get; set; }

        /// <summary>
        /// 是否信任设备控制
        /// </summary>
        [JsonProperty("discussionModeTrustDeviceControl")]
        public bool DiscussionModeTrustDeviceControl { get; set; }
        /// <summary>
        /// Has no JsonProperty attribute, so Newtonsoft.Json matches it by its own name, without
        /// regard to case when reading.
        /// </summary>
        public bool DiscussionModeTeacherLimit { get; set; }
    }
}
