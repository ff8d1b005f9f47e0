/*
 * Uploads data to a storage server over a TCP ClientLeaf built from StorageInfo.Url, returning the
 * server's file token, or null when cancellation is seen between requests. Byte-array uploads send
 * StoreFileRequests, split into 4 MiB pieces tagged with Index and Count when the data is larger
 * than one block. File-path uploads open the file and run a resumable loop: each request carries
 * the file's MD5, size and current position, and the server's reply sets the next position until
 * it returns a token. Each public upload opens its own leaf and closes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Storage.Upload;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;

namespace Alsaren.vCloud.Common.Storage
{
    public class VCloudStorageUploader : IUploader
    {
        /// <summary>
        /// Tail size used by CreateUploadRequest when more than this much, but less than a full
        /// block, remains.
        /// </summary>
        const int MinBlockSize = 1024 * 1024;
        /// <summary>
        /// Full chunk size of 4 MiB, used by both the indexed StoreFileRequest path and
        /// CreateUploadRequest.
        /// </summary>
        const int BlockSize = 1024 * 1024 * 4;

        /// <summary>
        /// Resume state kept on the instance across calls; only UploadFileFromStreamAsync reads or
        /// adds entries, matching them by MD5, and the shown code removes none.
        /// </summary>
        private readonly List<IUploadStorageFileInfo> UploadStorageFileInfoList = new List<IUploadStorageFileInfo>();

        /// <summary>
        /// Data of at most BlockSize bytes goes in one request with no Index or Count. Larger data
        /// is sent as numbered blocks on one leaf, and the token in the last block's reply is
        /// returned. Progress reaches 1.0 only on success.
        /// </summary>
        public string UploadFile(StorageInfo storageInfo, byte[] fileData, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, bool isReturnCDNUrl = true, bool isCopyFileToOtherNode = false, Func<string, string> GetAuthentication = null, Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var url = storageInfo.Url;
            if (string.IsNullOrEmpty(url))
                throw new Exception("Storage url is empty");

            // The leaf is created per call, and the finally block closes it on every exit path,
            // including the early returns on cancellation.
            var net = new TcpCreator(url);
            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.New, net);

            try
            {
                using (MemoryStream stream = new MemoryStream(fileData))
                {
                    if (stream.Length <= BlockSize)
                    {
                        var size = (int)stream.Length;
                        var data = new byte[size];
                        stream.Read(data, 0, size);
                        var fileBuffer = new ByteBuffer(data);
                        var uploadfileToken = storageLeaf.ApplyToken();
                        var success = StoreFileSuccess.Convert(storageLeaf.Send(uploadfileToken, new StoreFileRequest { FileData = fileBuffer }));
                        if (success != null)
                        {
                            progress?.Invoke(1.0);
                            return success.FileToken;
                        }
                    }
                    else
                    {
                        var size = (int)stream.Length;
                        // Worked example: 10 MiB gives count 2 full blocks and totalCount 3, so
                        // blocks 0 and 1 carry 4 MiB each and the 2 MiB remainder goes as Index 2.
                        // With exactly 8 MiB, count and totalCount are both 2.
                        var count = size / BlockSize;
                        var totalCount = size % BlockSize != 0 ? count + 1 : count;
                        for (int i = 0; i < count; i++)
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                                return null;
                            var data = new byte[BlockSize];
                            stream.Read(data, 0, BlockSize);
                            var fileBuffer = new ByteBuffer(data);
                            var uploadfileToken = storageLeaf.ApplyToken();
                            var success = StoreFileSuccess.Convert(storageLeaf.Send(uploadfileToken, new StoreFileRequest { FileData = fileBuffer, Index = i, Count = totalCount }));
                            if (success == null)
                                throw new InvalidOperationException("Store file error");
                            // For 10 MiB this reports 1/3 and then 2/3; the remainder request
                            // reports 1.0.
                            progress?.Invoke((double)(i + 1) / totalCount);
                            // When the size divides evenly there is no remainder block, so the
                            // last full block's reply holds the token.
                            if (totalCount == count && i == (count - 1))
                            {
                                return success.FileToken;
                            }
                            // size counts the bytes not yet sent, so after the loop it equals the
                            // remainder length, 2 MiB in the 10 MiB example.
                            size -= BlockSize;
                        }
                        if (size > 0)
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                                return null;
                            var data = new byte[size];
                            stream.Read(data, 0, size);
                            var fileBuffer = new ByteBuffer(data);
                            var uploadfileToken = storageLeaf.ApplyToken();
                            var success = StoreFileSuccess.Convert(storageLeaf.Send(uploadfileToken, new StoreFileRequest { FileData = fileBuffer, Index = (totalCount - 1), Count = totalCount }));
                            if (success == null)
                                throw new InvalidOperationException("Store file error");
                            progress?.Invoke(1.0);
                            return success.FileToken;
                        }
                    }



                }
            }
            finally
            {
                storageLeaf.Close();
            }
            // Reached when the single-request reply does not convert to StoreFileSuccess; the leaf
            // is already closed by then.
            throw new InvalidOperationException("Store file failed.");
        }

        /// <summary>
        /// Checks that the leaf is online before opening the file, and opens it with FileShare.Read
        /// so other readers can share it during the upload. accountId is passed through to every
        /// chunk request.
        /// </summary>
        public string UploadFile(StorageInfo storageInfo, string filePath, string accountId, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null,
            bool isReturnCDNUrl = true, bool isCopyFileToOtherNode = false, Func<string, string> GetAuthentication = null, Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var net = new TcpCreator(storageInfo.Url);
            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.New, net);
            try
            {
                if (!storageLeaf.Online)
                {
                    throw new Exception($"storageLeaf is offline for upload file,url:{storageInfo}");
                }
                using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Logger.WriteLineInfo($"UploadStoreFile:filePath" + filePath + " begin");
                    return UploadFileFromStream(stream, accountId, progress, storageLeaf, cancelTokenSource);
                }
            }
            finally
            {
                storageLeaf.Close();
            }
        }
        /// <summary>
        /// Same as the overload above, except fileName is used as the initial CacheFileName and
        /// accountId is not passed to the stream upload.
        /// </summary>
        public string UploadFile(StorageInfo storageInfo, string filePath, string fileName, string accountId, Action<double> progress,
            CancellationTokenSource cancelTokenSource, bool isReturnCDNUrl, bool isCopyFileToOtherNode, Func<string, string> GetAuthentication, Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var net = new TcpCreator(storageInfo.Url);
            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.New, net);
            try
            {
                if (!storageLeaf.Online)
                {
                    throw new Exception($"storageLeaf is offline for upload file,url:{storageInfo}");
                }
                using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Logger.WriteLineInfo($"UploadStoreFile:filePath" + filePath + " begin");
                    return UploadFileFromStream(fileName, stream, progress, storageLeaf, cancelTokenSource);
                }
            }
            finally
            {
                storageLeaf.Close();
            }

        }
        /// <summary>
        /// Uses the same loop as the accountId overload, starting from position 0 with no stored
        /// state. Each reply's Id, CacheFileName and FilePosition are fed into the next request, so
        /// the server decides where each chunk starts.
        /// </summary>
        private string UploadFileFromStream(string fileName, Stream stream, Action<double> progress, ClientLeaf storageLeaf, CancellationTokenSource cancelTokenSource = null)
        {
            // Reports a small non-zero value before hashing, so a caller sees activity while the
            // whole file is read for the MD5.
            progress?.Invoke(0.01);
            // The protocol's sizes are ints: a file of 2 GiB or more throws OverflowException here.
            var fileSize = checked((int)stream.Length);
            // CreateUploadRequest seeks to FilePosition before every read, so whatever position
            // the hash step leaves on the stream does not affect the chunks.
            var md5 = MD5.GetHashString(stream);
            IUploadStorageFileInfo currentUploadFileInfo = new UploadStorageFileInfo { CacheFileName = fileName, FilePosition = 0, FileSize = fileSize, Id = string.Empty, MD5 = md5 };

            // The loop ends when the server reports FilePosition at or past the end of the file. If it
            // ends without a token, FileToken is still unset and is returned as is.
            while (fileSize > currentUploadFileInfo.FilePosition)
            {
                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                    return null;
                var fileToken = storageLeaf.ApplyToken();
                // In this overload the request's AccountId is always sent as an empty string.
                var request = CreateUploadRequest(stream, "", currentUploadFileInfo, fileSize);
                var msg = UploadStoreFileResult.Convert(storageLeaf.Send(fileToken, request));
                if (msg != null)
                {
                    var info = msg.ClientUploadStorageFileInfoMessage;
                    currentUploadFileInfo.Id = info.Id;
                    currentUploadFileInfo.CacheFileName = info.CacheFileName;
                    // If a reply leaves FilePosition unchanged, the next pass sends the same chunk
                    // again.
                    currentUploadFileInfo.FilePosition = info.FilePosition;

                    if (!string.IsNullOrWhiteSpace(info.FileToken))
                    {
                        currentUploadFileInfo.FileToken = info.FileToken;
                        progress?.Invoke(1.0);
                        return currentUploadFileInfo.FileToken;
                    }
                    // Example: a reported position of 4 MiB in a 10 MiB file reports 0.4.
                    progress?.Invoke((currentUploadFileInfo.FilePosition) / (double)fileSize);
                }
                else
                {
                    throw new InvalidOperationException("Store file error");
                }
            }
            return currentUploadFileInfo.FileToken;
        }

        /// <summary>
        /// Reads one chunk starting at FilePosition and wraps it, along with the whole resume
        /// state, into a request. completedLength is the inclusive index of the chunk's last byte.
        /// Example for a 10485760-byte file: at position 0 the end is 4194303, a 4 MiB chunk. At
        /// 8388608 a full block would pass the end and 2097151 bytes remain past the position, more
        /// than MinBlockSize, so the chunk is MinBlockSize + 1 = 1048577 bytes. At 9437185 the end
        /// becomes 10485759, giving 1048575 bytes.
        /// </summary>
        private UploadStoreFileRequest CreateUploadRequest(Stream stream, string accountId, IUploadStorageFileInfo currentUploadFileInfo, int fileSize)
        {
            Logger.WriteLineInfo($"UploadStoreFile CreateUploadRequest begin");
            long completedLength = currentUploadFileInfo.FilePosition + BlockSize - 1;
            var fileLength = fileSize - 1;
            if (completedLength > fileLength)
            {
                if ((fileLength - currentUploadFileInfo.FilePosition) > MinBlockSize)
                    completedLength = currentUploadFileInfo.FilePosition + MinBlockSize;
                else
                    completedLength = fileLength;
            }
            if (completedLength == fileLength)
                completedLength = fileLength;
            // Adds one because both ends are inclusive byte indexes.
            int blockSize = (int)(completedLength - currentUploadFileInfo.FilePosition + 1);

            // Seeking here lets the server's reported position, rather than the last read, choose
            // where each chunk starts.
            stream.Position = currentUploadFileInfo.FilePosition;
            var data = new byte[blockSize];
            stream.Read(data, 0, blockSize);

            var bytes = new ByteBuffer(data);
            Logger.WriteLineInfo($"UploadStoreFile blockSize: {blockSize} filePosition:{currentUploadFileInfo.FilePosition}");
            // Every request repeats the MD5, size, Id and CacheFileName from earlier replies
            // alongside the chunk, and falls back to an empty AccountId when none is given.
            var uploadInfo = new ClientUploadStorageFileInfoMessage
            {
                FileData = bytes,
                Id = currentUploadFileInfo.Id,
                FileMd5 = currentUploadFileInfo.MD5,
                AccountId = accountId ?? string.Empty,
                FileSize = currentUploadFileInfo.FileSize,
                FilePosition = currentUploadFileInfo.FilePosition,
                FileToken = currentUploadFileInfo.FileToken,
                CacheFileName = currentUploadFileInfo.CacheFileName
            };

            return new UploadStoreFileRequest { ClientUploadStorageFileInfoMessage = uploadInfo };
        }

        /// <summary>
        /// Resumable loop for the accountId overload. It starts with an empty CacheFileName and Id,
        /// sends accountId with every chunk, and returns the first non-blank token the server
        /// reports.
        /// </summary>
        private string UploadFileFromStream(Stream stream, string accountId, Action<double> progress, ClientLeaf storageLeaf, CancellationTokenSource cancelTokenSource = null)
        {
            progress?.Invoke(0.01);
            var fileSize = checked((int)stream.Length);
            var md5 = MD5.GetHashString(stream);
            IUploadStorageFileInfo currentUploadFileInfo = new UploadStorageFileInfo { CacheFileName = string.Empty, FilePosition = 0, FileSize = fileSize, Id = string.Empty, MD5 = md5 };
            currentUploadFileInfo.FileSize = fileSize;

            while (fileSize > currentUploadFileInfo.FilePosition)
            {
                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                    return null;
                var fileToken = storageLeaf.ApplyToken();
                var request = CreateUploadRequest(stream, accountId, currentUploadFileInfo, fileSize);
                var msg = UploadStoreFileResult.Convert(storageLeaf.Send(fileToken, request));
                if (msg != null)
                {
                    var info = msg.ClientUploadStorageFileInfoMessage;
                    currentUploadFileInfo.Id = info.Id;
                    currentUploadFileInfo.CacheFileName = info.CacheFileName;
                    currentUploadFileInfo.FilePosition = info.FilePosition;

                    if (!string.IsNullOrWhiteSpace(info.FileToken))
                    {
                        currentUploadFileInfo.FileToken = info.FileToken;
                        progress?.Invoke(1.0);
                        return currentUploadFileInfo.FileToken;
                    }
                    progress?.Invoke((currentUploadFileInfo.FilePosition) / (double)fileSize);
                }
                else
                {
                    throw new InvalidOperationException("Store file error");
                }
            }
            return currentUploadFileInfo.FileToken;
        }

        /// <summary>
        /// Async counterpart of the byte-array UploadFile: it awaits reads and sends, and follows
        /// the same block arithmetic, cancellation checks and early return for evenly divided data.
        /// </summary>
        public async Task<string> UploadFileAsync(StorageInfo storageInfo, byte[] fileData, Action<double> progress, CancellationTokenSource cancelTokenSource, bool isReturnCDNUrl = true, bool isCopyFileToOtherNode = false, Func<string, string> GetAuthentication = null, Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var url = storageInfo.Url;
            if (string.IsNullOrEmpty(url))
                throw new Exception($"Storage url is empty, {storageInfo}");

            var net = new TcpCreator(url);
            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.New, net);

            try
            {
                using (MemoryStream stream = new MemoryStream(fileData))
                {
                    if (stream.Length <= BlockSize)
                    {
                        var size = (int)stream.Length;
                        var data = new byte[size];
                        await stream.ReadAsync(data, 0, size);
                        var fileBuffer = new ByteBuffer(data);
                        var uploadfileToken = storageLeaf.ApplyToken();
                        var success = StoreFileSuccess.Convert(await storageLeaf.SendAsync(uploadfileToken, new StoreFileRequest { FileData = fileBuffer }));
                        if (success != null)
                        {
                            progress?.Invoke(1.0);
                            return success.FileToken;
                        }
                    }
                    else
                    {
                        var size = (int)stream.Length;
                        var count = size / BlockSize;
                        var totalCount = size % BlockSize != 0 ? count + 1 : count;
                        for (int i = 0; i < count; i++)
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                                return null;
                            var data = new byte[BlockSize];
                            await stream.ReadAsync(data, 0, BlockSize);
                            var fileBuffer = new ByteBuffer(data);
                            var uploadfileToken = storageLeaf.ApplyToken();
                            var success = StoreFileSuccess.Convert(await storageLeaf.SendAsync(uploadfileToken, new StoreFileRequest { FileData = fileBuffer, Index = i, Count = totalCount }));
                            if (success == null)
                                throw new InvalidOperationException("Store file error");
                            progress?.Invoke((double)(i + 1) / totalCount);
                            if (totalCount == count && i == (count - 1))
                            {
                                return success.FileToken;

                            }
                            size -= BlockSize;
                        }
                        if (size > 0)
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                                return null;
                            var data = new byte[size];
                            // This is the remainder block, with the same length and Index
                            // (totalCount - 1) as in the synchronous version.
                            stream.Read(data, 0, size);
                            var fileBuffer = new ByteBuffer(data);
                            var uploadfileToken = storageLeaf.ApplyToken();
                            var success = StoreFileSuccess.Convert(await storageLeaf.SendAsync(uploadfileToken, new StoreFileRequest { FileData = fileBuffer, Index = (totalCount - 1), Count = totalCount }));
                            if (success == null)
                                throw new InvalidOperationException("Store file error");
                            progress?.Invoke(1.0);
                            return success.FileToken;
                        }
                    }



                }
            }
            finally
            {
                storageLeaf.Close();
            }
            // Reached when the single-request reply does not convert to StoreFileSuccess.
            throw new InvalidOperationException("Store file failed.");
        }

        /// <summary>
        /// Async resumable loop that looks up earlier progress by MD5 in UploadStorageFileInfoList.
        /// It copies each reply's FileToken even when empty and returns as soon as that token is
        /// non-empty.
        /// </summary>
        private async Task<string> UploadFileFromStreamAsync(Stream stream, string accountId, Action<double> progress, ClientLeaf storageLeaf, CancellationTokenSource cancelTokenSource = null)
        {
            progress?.Invoke(0.01);
            var fileSize = checked((int)stream.Length);
            var md5 = MD5.GetHashString(stream);
            // A matching entry carries its Id, CacheFileName and FilePosition into this call, so
            // the upload continues from where an earlier call for identical content stopped. If
            // that entry's position is already at or past the file size, the loop is skipped and
            // its stored FileToken is returned.
            IUploadStorageFileInfo currentUploadFileInfo = UploadStorageFileInfoList.FirstOrDefault(v => v.MD5 == md5);
            if (currentUploadFileInfo == null)
            {
                currentUploadFileInfo = new UploadStorageFileInfo { CacheFileName = string.Empty, FilePosition = 0, FileSize = fileSize, Id = string.Empty, MD5 = md5 };
                UploadStorageFileInfoList.Add(currentUploadFileInfo);
            }
            // FileSize is rewritten on reuse, while the stored position is kept.
            currentUploadFileInfo.FileSize = fileSize;

            while (fileSize > currentUploadFileInfo.FilePosition)
            {
                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                    return null;
                var fileToken = storageLeaf.ApplyToken();
                var request = CreateUploadRequest(stream, accountId, currentUploadFileInfo, fileSize);
                var msg = UploadStoreFileResult.Convert(await storageLeaf.SendAsync(fileToken, request));
                if (msg != null)
                {
                    var info = msg.ClientUploadStorageFileInfoMessage;
                    currentUploadFileInfo.Id = info.Id;
                    currentUploadFileInfo.FileToken = info.FileToken;
                    currentUploadFileInfo.CacheFileName = info.CacheFileName;
                    currentUploadFileInfo.FilePosition = info.FilePosition;

                    if (!string.IsNullOrEmpty(currentUploadFileInfo.FileToken))
                    {
                        progress?.Invoke(1.0);
                        return currentUploadFileInfo.FileToken;
                    }
                    progress?.Invoke((currentUploadFileInfo.FilePosition) / (double)fileSize);
                }
                else
                {
                    throw new InvalidOperationException("Store file error");
                }
                // Pauses 10 ms between chunks; Thread.Sleep blocks the thread running this async
                // method.
                Thread.Sleep(10);
            }
            return currentUploadFileInfo.FileToken;
        }

        /// <summary>
        /// Returns a new empty list without contacting any server, and reads none of its arguments.
        /// </summary>
        public List<string> CopydFile(StorageInfo storageInfo, string filePath,string fileName, string destinationServer, Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            return new List<string>();
        }
    }
}
