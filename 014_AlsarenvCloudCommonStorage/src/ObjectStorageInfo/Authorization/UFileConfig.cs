using Newtonsoft.Json.Linq;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Authorization
{
    /// <summary>
    /// 发行的UFile服务配置
    /// </summary>
    public class UFileConfig
    {
        /// <summary>
        /// 媒体空间名
        /// </summary>
        public string Bucket { get; }
        /// <summary>
        /// 所有请求都是以这个Url为基础
        /// </summary>
        public string UcloudProxySuffix { get; }
        /// <summary>
        /// 公钥
        /// </summary>
        public string UcloudPublicKey { get; }
        /// <summary>
        /// 私钥
        /// </summary>
        public string UcloudPrivateKey { get; }
        /// <summary>
        /// UFile服务配置
        /// </summary>
        /// <param name="bucket">媒体空间名</param>
        /// <param name="ucloudProxySuffix">所有请求都是以这个Url为基础</param>
        /// <param name="ucloudPublicKey">公钥</param>
        /// <param name="ucloudPrivateKey">私钥</param>
        public UFileConfig(string bucket, string ucloudProxySuffix, string ucloudPublicKey, string ucloudPrivateKey)
        {
            Bucket = bucket;
            UcloudProxySuffix = ucloudProxySuffix;
            UcloudPublicKey = ucloudPublicKey;
            UcloudPrivateKey = ucloudPrivateKey;
        }
        /// <summary>
        /// UFile服务配置
        /// </summary>
        /// <param name="storageConfig">存储配置文件</param>
        public UFileConfig(string storageConfig)
        {
            // Invalid JSON makes Parse throw. A missing key leaves that property null, because a
            // dynamic JObject member returns null for absent names.
            dynamic config = JObject.Parse(storageConfig);
            Bucket = config.Bucket;
            // The JSON keys ProxySuffix, PublicKey and PrivateKey match the StorageNode property
            // names, not the Ucloud-prefixed names used here.
            UcloudProxySuffix = config.ProxySuffix;
            UcloudPublicKey = config.PublicKey;
            UcloudPrivateKey = config.PrivateKey;
        }
    }
    
}
