namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid
{
    /// <summary>
    /// Storage classes in increasing order of coldness; new members should be appended, because
    /// stored or serialized values may depend on the numeric order.
    /// </summary>
    public enum StorageOperateType
    {
        /// <summary>
        /// 标准存储
        /// </summary>
        Standard,
        /// <summary>
        /// SIA存储
        /// </summary>
        Ia,
        /// <summary>
        /// 归档存储
        /// </summary>
        Archive
    }
}
