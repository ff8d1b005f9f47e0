using System.Net.Http;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// 上传请求返回内容类
    /// </summary>
    public class QueueWorkItem: QueueRequestBase
    {
        /// <summary>
        /// 请求返回内容体
        /// </summary>
        public HttpResponseMessage Response { get; set; }
    }
}
