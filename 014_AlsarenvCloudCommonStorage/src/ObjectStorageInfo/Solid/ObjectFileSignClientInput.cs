using Alsaren.vCloud.Protocol.Infrastructures.Storage;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid
{
    /// <summary>
    /// 客户端、机构应用 请求签名输入实体类
    /// (REST api 请求权限凭证)
    /// </summary>
    public class ObjectFileSignClientInput : ObjectFileSignInput
    {
        /// <summary>
        /// 存储节点类型
        /// </summary>
        public StorageNodeType StorageNodeType { get; set; }
        /// <summary>
        /// 文件路径(客户端必传，断点续传时文件完全路径，非断点续传时与 FileName 相同)
        /// </summary>
        public string FilePath { get; set; }
    }
}
