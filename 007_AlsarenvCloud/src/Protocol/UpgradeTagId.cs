using System;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag编码
    /// </summary>
    enum UpgradeTagId
    {
        // 升级版本
        GetUpgradeVersion = 190001,
        // 获取升级版本返回
        GetUpgradeVersionResult = 190002,
        // 下载升级文件
        GetUpgradeFileData = 190003,
        // 下载升级文件返回
        GetUpgradeFileDataResult = 190004,
        // 升级平台
        UpgradePlatform = 190005,
        // 升级类型
        UpgradeType = 190006,
        // 升级Url
        UpgradeUrl = 190007,
        // 版本号
        Version = 190008,
        // 文件内容
        FileData = 190009,
        // MD5值
        FileMD5 = 190010,
        // 当前版本描述
        GetVersionDescription = 190011,
        // 当前版本描述返回
        GetVersionDescriptionResult = 190012,
        // 版本描述
        VersionDescription = 190013,
        // 服务器时间
        ServerTime = 190014,
        // 断点下载升级文件
        BreakpointDownloadUpgradeFileData = 190015,
        // 文件位置
        FilePosition = 190016,
        // 断点下载升级文件返回。
        BreakpointDownloadUpgradeFileDataResult = 190017,
        // 文件大小
        FileSize = 190018,
        // 比较请求数据
        CompareRequestData = 190019,
        // 比较结果数据
        CompareResultData = 190020,
        // 比较文件版本
        CompareFileVersions = 190021,
        // 比较文件版本响应
        CompareFileVersionsResult = 190022,
        // 压缩文件数据。
        CompressedFileData = 190023,
        // 压缩文件路径
        CompressedFilePath = 190024,
        // 获取压缩文件请求
        GetCompressedFile = 190025,
        // 获取压缩文件响应
        GetCompressedFileResult = 190026,
        // 获取断点压缩文件请求
        GetBreakpointCompressedFile = 190027,
        // 获取断点压缩文件响应
        GetBreakpointCompressedFileResult = 190028,
        // 压缩文件位置
        CompressedFilePosition = 190029,
        // 压缩文件大小
        CompressedFileSize = 190030,
        // 压缩文件结尾
        CompressedFileIsEnd = 190031,
        // 块大小
        BlockSize = 190032,
        // 起始位置。
        StartPos = 190033,

        // Tags of the newer client messages (the client layer's requests, replies and notifications).
        GetUpgradeInfoRequest,
        Platform,
        Type,
        CurrentVersion,
        GetUpgradeInfoResult,
        NewVersion,
        Description,
        UpgadeType,
        IsIncrementalUpdate,
        FileListUrl,
        StorageType,
        UpgradeConfig,
    }
}
