/*
 * Holds a process-wide registry of UFileSign objects keyed by string constants and maps each
 * StorageNodeType to one of those keys. Start-up code registers signers through AddSign. Helpers
 * such as UFileWithoutServerHelper then fetch them with GetUFileSignNode when they build signed
 * URLs. A node whose key was never registered yields null, so every reader has to handle a missing
 * signer.
 */
using System;
using System.Collections.Concurrent;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using Alsaren.vCloud.Protocol.Infrastructures.Storage;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Authorization
{
    public class UFileSignInstance
    {
        #region 文件存储服务器
        /// <summary>
        /// The registry keys come in groups of three: a main entry, a CDN entry and an Inner entry.
        /// Each group matches the plain, _CDN and _INNER variants of one StorageNodeType family.
        /// </summary>
        public const string FileStorage = "FileStorage";
        public const string FileStorageCDN = "FileStorageCDN";
        public const string FileStorageInner = "FileStorageInner";

        #endregion
        #region 升级、版本服务器
        /// <summary>
        /// Keys for the UpgradeStorage node types.
        /// </summary>
        public const string UpgradeStorage = "UpgradeStorage";
        public const string UpgradeStorageCDN = "UpgradeStorageCDN";
        public const string UpgradeStorageInner = "UpgradeStorageInner";
        #endregion
        #region 上海
        /// <summary>
        /// Keys for the StorageSH node types.
        /// </summary>
        public const string SHStorage = "SHStorage";
        public const string SHStorageCDN = "SHStorageCDN";
        public const string SHStorageInner = "SHStorageInner";
        #endregion
        #region 北京
        /// <summary>
        /// Keys for the StorageBJ node types that have no _HK suffix.
        /// </summary>
        public const string BJStorage = "BJStorage";
        public const string BJStorageCDN = "BJStorageCDN";
        public const string BJStorageInner = "BJStorageInner";
        #endregion
        #region 北京HK
        /// <summary>
        /// Keys for the StorageBJ_HK, StorageBJ_CDN_HK and StorageBJ_INNER_HK node types.
        /// </summary>
        public const string CloudDiskStorage = "CloudDiskStorage";
        public const string CloudDiskStorageCDN = "CloudDiskStorageCDN";
        public const string CloudDiskStorageInner = "CloudDiskStorageInner";
        #endregion


        /// <summary>
        /// 签名对象
        /// </summary>
        static ConcurrentDictionary<string, UFileSign> _uFileSignDic = new ConcurrentDictionary<string, UFileSign>();


        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private UFileSignInstance()
        {
        }

        #region 添加配置信息

        /// <summary>
        /// 添加Ufile签名
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uFileSign"></param>
        /// <returns></returns>
        public static bool AddSign(string key, UFileSign uFileSign)
        {
            // The first registration for a key wins. A second AddSign with the same key leaves the
            // existing signer in place and returns false.
            return _uFileSignDic.TryAdd(key, uFileSign);
        }

        #endregion

        #region 获取配置信息

        /// <summary>
        /// 获取UFile签名节点
        /// </summary>
        /// <param name="storageNode"></param>
        /// <returns></returns>
        public static UFileSign GetUFileSignNode(StorageNodeType storageNode)
        {
            // Stays null for any StorageNodeType that the switch does not list, and no log entry
            // is written in that case.
            UFileSign resultModel = null;
            try
            {
                // Each listed node type maps to exactly one key. If that key was never added, the
                // indexer throws KeyNotFoundException.
                switch (storageNode)
                {
                    case StorageNodeType.StorageSH:
                        resultModel = _uFileSignDic[SHStorage];
                        break;
                    case StorageNodeType.StorageSH_CDN:
                        resultModel = _uFileSignDic[SHStorageCDN];
                        break;
                    case StorageNodeType.StorageSH_INNER:
                        resultModel = _uFileSignDic[SHStorageInner];
                        break;
                    case StorageNodeType.StorageBJ:
                        resultModel = _uFileSignDic[BJStorage];
                        break;
                    case StorageNodeType.StorageBJ_CDN:
                        resultModel = _uFileSignDic[BJStorageCDN];
                        break;
                    case StorageNodeType.StorageBJ_INNER:
                        resultModel = _uFileSignDic[BJStorageInner];
                        break;
                    case StorageNodeType.UpgradeStorage:
                        resultModel = _uFileSignDic[UpgradeStorage];
                        break;
                    case StorageNodeType.UpgradeStorage_CDN:
                        resultModel = _uFileSignDic[UpgradeStorageCDN];
                        break;
                    case StorageNodeType.UpgradeStorage_INNER:
                        resultModel = _uFileSignDic[UpgradeStorageInner];
                        break;
                    case StorageNodeType.ObjectFileStorage:
                        resultModel = _uFileSignDic[FileStorage];
                        break;
                    case StorageNodeType.ObjectFileStorage_CDN:
                        resultModel = _uFileSignDic[FileStorageCDN];
                        break;
                    case StorageNodeType.ObjectFileStorage_INNER:
                        resultModel = _uFileSignDic[FileStorageInner];
                        break;
                    case StorageNodeType.StorageBJ_HK:
                        resultModel = _uFileSignDic[CloudDiskStorage];
                        break;
                    case StorageNodeType.StorageBJ_CDN_HK:
                        resultModel = _uFileSignDic[CloudDiskStorageCDN];
                        break;
                    case StorageNodeType.StorageBJ_INNER_HK:
                        resultModel = _uFileSignDic[CloudDiskStorageInner];
                        break;
                }
            }
            catch (Exception ex)
            {
                // A missing registration is logged at info level and the method returns null
                // instead of throwing.
                Logger.WriteLineInfo(String.Format("Get StorageNodeType error,Ufile config not find.{0}",
                    ex));
            }

            return resultModel;
        }

        #endregion
    }
}
