using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// 存储配置
    /// </summary>
    public class StorageConfig
    {
        /// <summary>
        /// 存储节点信息
        /// </summary>
        public IList<StorageNodeItem> StorageNodeItems { get; set; }
        /// <summary>
        /// 存储配置信息(列表项)
        /// </summary>
        public StorageUploadConfig StorageUploadConfig { get; set; }
        /// <summary>
        /// 是否是腾讯云服务器
        /// </summary>
        public bool IsTencentServer { get; set; }
        /// <summary>
        /// 是否内部服务器
        /// </summary>
        public bool IsInteralServer { get; set; }
        /// <summary>
        /// 存储配置
        /// </summary>
        public string CloudStorageConfig { get; set; }
    }
    /// <summary>
    /// 存储节点
    /// </summary>
    public class StorageNodeInfo
    {
        /// <summary>
        /// 内部
        /// </summary>
        public string Inner { get; set; }
        /// <summary>
        /// 默认
        /// </summary>
        public string Default { get; set; }
        /// <summary>
        /// CDN
        /// </summary>
        public string CDN { get; set; }
    }
    /// <summary>
    /// 存储节点项
    /// </summary>
    public class StorageNodeItem
    {
        /// <summary>
        /// 节点名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 节点信息(内网/公网/CDN)
        /// </summary>
        public StorageNodeInfo StorageNodeInfo { get; set; }
    }
    /// <summary>
    /// 存储节点
    /// </summary>
    public class StorageNode
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 空间名称
        /// </summary>
        public string Bucket { get; set; }
        /// <summary>
        /// 代理后缀
        /// </summary>
        public string ProxySuffix { get; set; }
        /// <summary>
        /// 公钥
        /// </summary>
        public string PublicKey { get; set; }
        /// <summary>
        /// 私钥
        /// </summary>
        public string PrivateKey { get; set; }
    }
    /// <summary>
    /// 产品项
    /// </summary>
    public class ProductHeaderValue
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string Version { get; set; }
    }
    /// <summary>
    /// 头信息UserAgent
    /// </summary>
    public class UserAgent
    {
        /// <summary>
        /// 产品信息
        /// </summary>
        public ProductHeaderValue ProductInfoHeaderValue { get; set; }
    }
    /// <summary>
    /// 请求的头信息项
    /// </summary>
    public class RequestHeadsItem
    {
        /// <summary>
        /// 头信息键
        /// </summary>
        public string HeadKey { get; set; }
        /// <summary>
        /// 头信息值
        /// </summary>
        public string HeadValue { get; set; }
    }
    /// <summary>
    /// 头信息
    /// </summary>
    public class Heads
    {
        /// <summary>
        /// User-Agent
        /// </summary>
        public UserAgent UserAgent { get; set; }
        /// <summary>
        /// 头信息项
        /// </summary>
        public List<RequestHeadsItem> RequestHeads { get; set; }
    }
    /// <summary>
    /// 存储配置
    /// </summary>
    public class StorageUploadConfig
    {
        /// <summary>
        /// Bucket域名地址
        /// </summary>
        public string UrlBucket { get; set; }
        /// <summary>
        /// 复制存储的Bucket列表
        /// </summary>
        public List<string> CopyUrlBuckets { get; set; }
        /// <summary>
        /// 请求头信息
        /// </summary>
        public Heads Heads { get; set; }
        /// <summary>
        /// 存储节点列表集合，对应地域
        /// </summary>
        public List<StorageNode> StorageNodes { get; set; }
        /// <summary>
        /// 默认存储节点
        /// </summary>
        public string DefaultStroageNode { get; set; }
    }
}
