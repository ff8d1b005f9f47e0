/*
 * VersionResult reports the mobile version check result: message, code, success flag and a
 * MobileVersionInfo record. That record describes one published build, with its platform, version
 * string, download URL, force and current flags, creation time, message and product.
 */
namespace vCloud.Utils.Results
{
    public class VersionResult
    {
        /// <summary>
        /// operationMessage is object here, unlike the string used by the other result types.
        /// </summary>
        public object operationMessage { get; set; }
        public int operationCode { get; set; }
        public bool success { get; set; }
        public MobileVersionInfo mobileVersionInfo { get; set; }
    }

    public class MobileVersionInfo
    {
        public int id { get; set; }
        public string platform { get; set; }
        public string version { get; set; }
        public string url { get; set; }
        public bool force { get; set; }
        public bool is_actual { get; set; }
        public long createdate { get; set; }
        public string message { get; set; }
        public string product { get; set; }
        /// <summary>
        /// ForcedUpdateAwailable is a plain field that starts false. Nothing in this class sets it
        /// from force.
        /// </summary>
        public bool ForcedUpdateAwailable = false;
    }
}
