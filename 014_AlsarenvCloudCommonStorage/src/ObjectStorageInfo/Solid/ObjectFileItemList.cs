using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid
{
    /// <summary>
    /// 机构碎片空间文件列表查询服务实体类
    /// </summary>
    public class ObjectFileItemList
    {
        /// <summary>
        /// 媒体空间名
        /// </summary>
        public string BucketName { get; set; }
        /// <summary>
        /// 媒体空间 ID
        /// </summary>
        public string BucketId { get; set; }
        /// <summary>
        /// 分页标志, 当返回的 NextMarker 为空字符串时, 表示已经读取到媒体封面的末尾；
        ///如果 NextMarker 不为空字符串时, 可以继续读取
        /// </summary>
        public string NextMarker { get; set; }
        /// <summary>
        /// 数据列表
        /// </summary>
        public List<ObjectFileItem> DataSet { get; set; }
    }
    /// <summary>
    /// 机构碎片空间文件列表单列项
    /// </summary>
    public class ObjectFileItem
    {
        /// <summary>
        /// 媒体空间名
        /// </summary>
        public string BucketName { get; set; }
        /// <summary>
        /// 文件名字
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件hash
        /// </summary>
        public string Hash { get; set; }
        /// <summary>
        /// 文件 mimeType
        /// </summary>
        public string MimeType { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public int  Size { get; set; }
        /// <summary>
        /// 文件创建时间(单位: 100ns)
        /// </summary>
        public long CreateTime { get; set;}
        /// <summary>
        /// 文件修改时间(单位: 100ns)
        /// </summary>
        public long ModifyTime { get; set; }
        /// <summary>
        /// 目前支持：NORMAL/IA/ARCHIVE
        /// 普通/低频访问/归档存储(归档存储需先解冻)
        /// </summary>
        public string StorageClass { get; set; }
    }
}
