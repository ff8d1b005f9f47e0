/*
 * Description of an upgrade package, built by one of two constructors. The short form takes
 * version, URL and MD5 bytes; the full form takes upgrade type, incremental flag, file list URL,
 * storage type and an optional signing config. Only Description can change after construction.
 */
using System;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Authorization;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Upgrade;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public class PackageInfo
    {
        public Version Version { get; }

        public string Url { get; }

        public byte[] FileMD5 { get; }

        public string Description { get; set; }

        public UpgradeTypeEnum UpgadeType { get; }

        public bool IsIncrementalUpdate { get; }

        public string FileListUrl { get; }

        /// <summary>
        /// 文件存储方式
        /// </summary>
        public StorageType StorageType { get; }

        /// <summary>
        /// Ufile方式时获取到的新版本签名信息
        /// </summary>
        public UFileSign UpGradeUFileSign { get; }

        /// <summary>
        /// Leaves Description, FileListUrl and UpGradeUFileSign null, and the enum and flag members
        /// at their defaults.
        /// </summary>
        public PackageInfo(Version version, string url, byte[] fileMd5)
        {
            Version = version;
            Url = url;
            FileMD5 = fileMd5;
        }

        public PackageInfo(Version version, string url, string description, UpgradeTypeEnum upgadeType, bool isIncrementalUpdate, string fileListUrl, StorageType storageType, string upGradeConfig)
        {
            Version = version;
            Url = url;
            Description = description;
            UpgadeType = upgadeType;
            IsIncrementalUpdate = isIncrementalUpdate;
            FileListUrl = fileListUrl;
            StorageType = storageType;
            // UpGradeUFileSign is built only for a non-empty config string and otherwise stays
            // null; this overload never sets FileMD5.
            if (!string.IsNullOrEmpty(upGradeConfig))
            {
                var config = new UFileConfig(upGradeConfig);
                if (config != null)
                {
                    UpGradeUFileSign = new UFileSign(config);
                }
            }
            
        }

    }

    
}
