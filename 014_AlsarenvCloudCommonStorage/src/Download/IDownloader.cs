/*
 * Declares how files identified by a FileTokenInfo are downloaded: saved to a path, returned as an
 * IBuffer (whole or for a range bounded by from and to), fetched in a group as byte arrays, or
 * downloaded as a batch of ObjectFileInfo entries into a temporary folder. The two GetFile
 * overloads that take a string second argument differ only in the fifth parameter: bool
 * isUseCDNNode for the one that saves to filePath, int timeout for the one returning IBuffer.
 * Callers pick between them by passing that argument or naming it.
 */
using System;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Network.Leaf;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;

namespace Alsaren.vCloud.Common.Storage.Download
{
    /// <summary>
    /// DownloadFiles is the only member that reports success as a bool and takes no
    /// CancellationTokenSource. GetFiles is the only one that accepts a ClientLeaf, which is null
    /// by default.
    /// </summary>
    public interface IDownloader
    {
        /// <summary>
        /// 获取一个文件，并保存到指定的位置
        /// </summary>
        void GetFile(FileTokenInfo fileTokenInfo, string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, bool isUseCDNNode = true);

        /// <summary>
        /// 获取一组文件
        /// </summary>
        /// <param name="fileTokenInfos">文件token列表</param>
        /// <returns>返回文件Buffer列表</returns>
        IEnumerable<byte[]> GetFiles(IList<FileTokenInfo> fileTokenInfos, CancellationTokenSource cancelTokenSource = null, ClientLeaf storageLeaf = null);

        /// <summary>
        /// 获取文件
        /// </summary>
        /// <param name="fileTokenInfo">文件令牌信息</param>
        /// <param name="cacheFolder">下载文件所存储的缓存文件夹,如果该参数为NULL,则返回流</param>
        /// <returns>返回下载的文件</returns>
        IBuffer GetFile(FileTokenInfo fileTokenInfo, string cacheFolder, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, int timeout = 0);

        /// <summary>
        /// 异步获取文件
        /// </summary>
        /// <param name="tokenInfo">文件令牌信息</param>
        /// <param name="filePath">下载文件保存路径</param>
        Task GetFileAsync(FileTokenInfo tokenInfo, string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null);
        /// <summary>
        /// 异步获取文件
        /// </summary>
        /// <param name="tokenInfo">文件令牌信息</param>
        /// <param name="cacheFilePath">下载文件保存路径</param>
        Task<IBuffer> GetFileAsync(FileTokenInfo tokenInfo, string cacheFilePath, Action<double> progress, CancellationTokenSource cancelTokenSource, int timeout);

        /// <summary>
        /// 获取文件
        /// </summary>
        /// <param name="fileToken">文件令牌信息</param>
        /// <param name="cacheFolder">下载文件所存储的缓存文件夹,如果该参数为NULL,则返回流</param>
        /// <returns>返回下载的文件</returns>
        IBuffer GetFile(FileTokenInfo fileToken, string cacheFolder, long from, long to, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, int timeout = 0);

        /// <summary>
        /// 批量下载
        /// </summary>
        bool DownloadFiles(string tempFolder, List<ObjectFileInfo> fileList, Action<double> progressCallback);
    }
}
