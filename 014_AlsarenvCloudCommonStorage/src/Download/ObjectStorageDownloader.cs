/*
 * Fetches objects from object storage and exposes them through the IDownloader contract. Results
 * can be a file on disk, an IBuffer of the whole object or of a byte range, or a list of byte
 * arrays. Every fetch is handed to the shared ObjectStorageSingle instance. Only the write-to-disk
 * path rewrites the token URL through NodeMapping before fetching; the buffer and list paths pass
 * the token URL as it is. The async overloads run the synchronous methods on the thread pool
 * through Task.Run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;

namespace Alsaren.vCloud.Common.Storage.Download
{
    public class ObjectStorageDownloader : IDownloader
    {
        #region IDownloader成员

        public void GetFile(FileTokenInfo fileTokenInfo, string filePath, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, bool isUseCDNNode = true)
        {
            // The mapped URL is kept in a local, so fileTokenInfo.Url itself stays unchanged. With
            // isUseCDNNode true the URL goes through DoCDNMapping (second argument false). With
            // false it goes through DoDefaultMapping.
            var fileUrl = fileTokenInfo.Url;
            if (!isUseCDNNode)
            {
                fileUrl = ObjectStorageInfo.NodeMapping.DoDefaultMapping(fileUrl);
            }
            else
            {
                fileUrl = ObjectStorageInfo.NodeMapping.DoCDNMapping(fileUrl, false);
            }
            ObjectStorageInfo.ObjectStorageSingle.Instance.DownloadFile(filePath, fileUrl, progress, cancelTokenSource);
        }

        public async Task<IBuffer> GetFileAsync(FileTokenInfo fileToken, string cacheFilePath, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            // The result can be null: GetByteBuffer logs an error and returns null when the token
            // is null.
            return await Task<ByteBuffer>.Run(() => GetByteBuffer(fileToken, progress));
        }

        public async Task GetFileAsync(FileTokenInfo tokenInfo, string filePath, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null)
        {
            // Always passes true for isUseCDNNode, so this async file download always takes the
            // CDN-mapping branch.
            await Task.Run(() => GetFile(tokenInfo, filePath, progress, cancelTokenSource, true));
        }

        public IBuffer GetFile(FileTokenInfo fileToken, string cacheFolder, long from, long to, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            return GetByteBuffer(fileToken, from, to, progress);
        }

        public async Task<IBuffer> GetFileAsync(FileTokenInfo fileTokenInfo, long from, long to, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            return await Task<ByteBuffer>.Run(() => GetByteBuffer(fileTokenInfo, from, to, progress));
        }

        /// <summary>
        /// Each failed check (blank URL, negative from, negative to) logs an error and returns null
        /// instead of throwing. Callers must handle a null buffer.
        /// </summary>
        private ByteBuffer GetByteBuffer(FileTokenInfo fileTokenInfo, long from, long to, Action<double> progress)
        {
            if (string.IsNullOrWhiteSpace(fileTokenInfo.Url))
            {
                Logger.WriteLineError("File token url can't be null");
                return null;
            }

            if (from < 0)
            {
                Logger.WriteLineError("parameter error \'from\'< 0");
                return null;
            }

            if (to < 0)
            {
                Logger.WriteLineError("parameter error \'to\'< 0");
                return null;
            }

            var fileUrl = fileTokenInfo.Url;
            // The range is handed to the storage instance exactly as given. The URL is not
            // remapped here.
            var filebuffer = ObjectStorageInfo.ObjectStorageSingle.Instance.GetFile(fileUrl, from, to, progress);
            return new ByteBuffer(filebuffer);
        }

        /// <summary>
        /// Only a null token is rejected. A token with an empty Url still goes on to GetFile.
        /// </summary>
        private ByteBuffer GetByteBuffer(FileTokenInfo fileToken, Action<double> progress)
        {
            if (fileToken == null)
            {
                Logger.WriteLineError("File token can't be null");
                return null;
            }

            var fileUrl = fileToken.Url;
            var filebuffer = ObjectStorageInfo.ObjectStorageSingle.Instance.GetFile(fileUrl, progress);
            return new ByteBuffer(filebuffer);
        }

        /// <summary>
        /// Downloads one token at a time with no progress callback. The list is fully built before
        /// it is returned, so entry i holds the bytes for fileTokenInfos[i].
        /// </summary>
        public IEnumerable<byte[]> GetFiles(IList<FileTokenInfo> fileTokenInfos, CancellationTokenSource cancelTokenSource = null,
            ClientLeaf storageLeaf = null)
        {
            var filebuffers = new List<byte[]>();
            foreach (var fileTokenInfo in fileTokenInfos)
            {
                var fileUrl = fileTokenInfo.Url;
                var filebuffer = ObjectStorageInfo.ObjectStorageSingle.Instance.GetFile(fileUrl, (Action<double>)null);
                filebuffers.Add(filebuffer);
            }
            return filebuffers;
        }

        public IBuffer GetFile(FileTokenInfo fileTokenInfo, string cacheFolder, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            return GetByteBuffer(fileTokenInfo, progress);
        }

        #endregion IDownloader成员

        /// <summary>
        /// Hands the whole list and the callback to the storage instance. Its bool result comes
        /// back unchanged.
        /// </summary>
        public bool DownloadFiles(string tempFolder, List<ObjectStorageInfo.ObjectFileInfo> fileList, Action<double> progressCallback)
        {
            return (ObjectStorageInfo.ObjectStorageSingle.Instance.DownloadFiles(fileList, progressCallback));
        }
    }
}
