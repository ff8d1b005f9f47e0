using System;
using System.Net.Http;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// 上传请求内容类
    /// </summary>
    public class QueueRequestEntity: QueueRequestBase
    {
        /// <summary>
        /// 请求体
        /// </summary>
        public HttpRequestMessage Request { get; set; }
        /// <summary>
        /// 请求成功的处理方法
        /// </summary>
        public Action<QueueWorkItem> CompleteWorker { get; set; }
        /// <summary>
        /// 请求失败的处理方法
        /// </summary>
        public Action<Exception> ExceptionWorker { get; set; }
    }
}
