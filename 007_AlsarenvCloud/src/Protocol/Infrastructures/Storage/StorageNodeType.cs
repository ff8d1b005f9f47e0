namespace Alsaren.vCloud.Protocol.Infrastructures.Storage
{
    /// <summary>
    /// Storage node (bucket and access route) an object-storage request names. Sent as its integer value.
    /// </summary>
    public enum StorageNodeType
    {
        ObjectFileStorage,
        ObjectFileStorage_CDN,
        ObjectFileStorage_INNER,
        StorageBJ,
        StorageBJ_CDN,
        StorageBJ_CDN_HK,
        StorageBJ_HK,
        StorageBJ_INNER,
        StorageBJ_INNER_HK,
        StorageSH,
        StorageSH_CDN,
        StorageSH_INNER,
        UpgradeStorage,
        UpgradeStorage_CDN,
        UpgradeStorage_INNER,
    }
}
