/*
 * Turns a file token string into a download. Each public method parses the token into a
 * FileTokenInfo and replaces its URL with NodeMapping.DoInnerMapping. It then forwards the call to
 * the IDownloader registered for the token's StorageType. The downloader table is built once, when
 * the type is first used, and is shared by all calls. A token whose storage type has no entry
 * makes the dictionary lookup throw KeyNotFoundException. The overloads differ in what they give
 * back: a buffer, a file written to disk, an async buffer, or a byte range.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Storage.Download
{
    public class ServerDownloadHelper
    {
        /// <summary>
        /// Entries are added only in the static constructor; every other use is a read. It holds
        /// exactly two downloaders, one for VCloud and one for ObjectStorage.
        /// </summary>
        private static Dictionary<StorageType, IDownloader> _storagers;
        static ServerDownloadHelper()
        {
            _storagers = new Dictionary<StorageType, IDownloader>();
            _storagers.Add(StorageType.VCloud, new VCloudStorageDownloader());
            _storagers.Add(StorageType.ObjectStorage, new ObjectStorageDownloader());
        }

        /// <summary> Return The File ByteBuffer </summary>
        /// <param name="fileToken">fileToken from view <see cref="FileTokenInfo"/></param>
        /// <param name="progress">Progress percent [0.00,1.00] callback </param>
        /// <returns><see cref="IBuffer"/></returns>
        public static IBuffer GetFileOnServer(string fileToken, string fileCacchePath = "", Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            Logger.WriteLineInfo("Get file buffer done with file token:" + fileToken);
            // The token is parsed first so that Url and StorageType are available. The
            // inner-mapped URL replaces the original before any downloader sees it.
            var tokenInfo = new FileTokenInfo(fileToken);
            //new url
            var newUrl = ObjectStorageInfo.NodeMapping.DoInnerMapping(tokenInfo.Url);
            tokenInfo.UpdateUrl(newUrl);

            // The indexer throws KeyNotFoundException for a storage type that is not registered.
            var downloader = _storagers[tokenInfo.StorageType];
            // This overload and the file-path overload below share the same leading parameters.
            // The type of the last argument, int timeout or bool isUseCDNNode, decides which one a
            // call binds to.
            return downloader.GetFile(tokenInfo, fileCacchePath, progress, cancelTokenSource, timeout);
        }

        /// <summary>
        /// Download file to tartget Path
        /// </summary>
        /// <param name="fileToken">fileToken from view <see cref="FileTokenInfo"/></param>
        /// <param name="filePath"> 下载输出文件的路径 </param>
        /// <param name="progress">Progress percent [0.00,1.00] callback </param>
        public static void GetFileOnServer(string fileToken, string filePath, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, bool isUseCDNNode = true)
        {
            Logger.WriteLineInfo("Get file done with file token:" + fileToken);
            var tokenInfo = new FileTokenInfo(fileToken);
            //new url  
            var newUrl = ObjectStorageInfo.NodeMapping.DoInnerMapping(tokenInfo.Url);
            tokenInfo.UpdateUrl(newUrl);

            var downloader = _storagers[tokenInfo.StorageType];
            // isUseCDNNode is forwarded so the downloader can choose its second mapping step.
            downloader.GetFile(tokenInfo, filePath, progress, cancelTokenSource, isUseCDNNode);
        }

        public static async Task<IBuffer> GetFileOnServerAsync(string fileToken, string cacheFilePath, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            Logger.WriteLineInfo("Async get file buffer done with file token:" + fileToken);
            var tokenInfo = new FileTokenInfo(fileToken);
            //new url
            var newUrl = ObjectStorageInfo.NodeMapping.DoInnerMapping(tokenInfo.Url);
            tokenInfo.UpdateUrl(newUrl);

            var downloader = _storagers[tokenInfo.StorageType];
            // The ObjectStorage downloader returns null for a null token, so the awaited buffer
            // may be null.
            var buffer = await downloader.GetFileAsync(tokenInfo, cacheFilePath, progress, cancelTokenSource, timeout);
            return buffer;
        }

        /// <summary> Return The ByteBuffer From Range(from,to)</summary>
        /// <param name="fileToken">fileToken from view <see cref="FileTokenInfo"/></param>
        /// <param name="from">Long</param>
        /// <param name="to">Long</param>
        /// <param name="progress">Progress percent [0.00,1.00] callback </param>
        /// <returns><see cref="IBuffer"/></returns>
        public static IBuffer GetFileOnServer(string fileToken, string cacheFilePath, long from, long to,
            Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            Logger.WriteLineInfo("Get file2 buffer done with file token:" + fileToken);
            var tokenInfo = new FileTokenInfo(fileToken);
            // The storage type is read before the URL is rewritten, and that value is what selects
            // the downloader.
            var storageType = tokenInfo.StorageType;
            //new url
            var newUrl = ObjectStorageInfo.NodeMapping.DoInnerMapping(tokenInfo.Url);
            tokenInfo.UpdateUrl(newUrl);

            var downloader = _storagers[storageType];
            // For ObjectStorage tokens a negative from or to gives a null buffer, not an
            // exception.
            return downloader.GetFile(tokenInfo, cacheFilePath, from, to, progress, cancelTokenSource, timeout);
        }
    }
}
