/*
 * Groups download, delete and search operations keyed by ObjectFileDownloadInfo or
 * RootPathFileInfo. Every operation also takes a StorageNodeType naming the node to use. The
 * helper exposes its ILeafAgency and is IDisposable.
 */
using System;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid;
using Alsaren.vCloud.Protocol.Infrastructures.Storage;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Interface
{
    /// <summary>
    /// 文件存储访问接口
    /// </summary>
    public interface IUFileStorageHelper : IDisposable
    {
        /// <summary>
        /// 代理访问接口
        /// </summary>
        ILeafAgency LeafAgency { get; }
        /// <summary>
        /// DownloadFile writes the object to disk and reports a bool, while GetFile returns its
        /// bytes. Each has an overload taking from and to for a partial range.
        /// </summary>
        bool DownloadFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, Action<double> progressCallback = null);
        bool DownloadFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, long from, long to, Action<double> progressCallback = null);
        byte[] GetFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, Action<double> progressCallback = null);
        byte[] GetFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, long from, long to, Action<double> progressCallback = null);
        /// <summary>
        /// Batch variants work on RootPathFileInfo lists rather than ObjectFileDownloadInfo.
        /// DownloadFiles also needs a temporary folder to write into.
        /// </summary>
        bool DownloadFiles(string tempFolder, StorageNodeType storageNode, List<RootPathFileInfo> fileList, Action<double> progressCallback = null);
        bool DeleteFiles(StorageNodeType storageNode, List<RootPathFileInfo> fileList, Action<double> progressCallback = null);
        ObjectFileItemList SearchFiles(string fileQuery, StorageNodeType storageNode);
        IEnumerable<byte[]> GetFiles(List<ObjectFileDownloadInfo> fileDownloadInfoList, StorageNodeType storageNode, Action<double> progressCallback = null);
    }
}
