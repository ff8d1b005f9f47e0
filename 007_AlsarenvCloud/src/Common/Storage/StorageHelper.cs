/*
 * Moves whole files between this client and a storage service over a ClientLeaf connection. It
 * uploads byte arrays, streams or files and downloads by file token or exam data id. Each public
 * method opens its own single-mode ClientLeaf, most of them check that it is online, run the
 * exchange and close the leaf in a finally block. Uploads either send StoreFileRequest blocks with
 * an index and count, or send UploadStoreFileRequest pieces whose offsets follow the FilePosition
 * the server returns. Downloads request 4 MB blocks starting at the length already held and feed
 * each reply to HanderDownloadFileResult until the stored length reaches FileSize, spilling files
 * larger than one block into a .tmp file. The async upload path shares a static list of unfinished
 * upload records under a lock, so a repeated upload of the same content can resume.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Common.Storage
{
    /// <summary>
    /// 存储文件辅助类
    /// </summary>
    public class StorageHelper
    {
        /// <summary>
        /// Caps the tail pieces CreateUploadRequest sends once fewer than BlockSize bytes remain: a
        /// remainder longer than this is sent in pieces of MinBlockSize + 1 bytes.
        /// </summary>
        private const int MinBlockSize = 1 * 1024 * 1024; //1M

        /// <summary>
        /// Largest piece CreateUploadRequest cuts from the stream for one UploadStoreFileRequest,
        /// 4,194,304 bytes. The download methods and the block-upload overload keep their own local
        /// 4 MB constants instead of this one.
        /// </summary>
        private const int BlockSize = 4 * 1024 * 1024; //4M

        /// <summary>
        /// Folder for the .tmp files that GetFile and GetFileAsync write when a download is larger
        /// than the first 4 MB block. It is created on demand. When it is null or empty, such
        /// downloads throw instead of staying in memory. Being static, one setting serves every
        /// caller.
        /// </summary>
        public static string DownloadFileCacheFolder { get; set; }

        /// <summary>
        /// Upload records kept across calls and keyed by MD5, so a later UploadFileAsync of the
        /// same content resumes from the server's last FilePosition. Shared by all callers. An
        /// entry is held out of the list while an upload uses it, and is dropped once a file
        /// token has been returned.
        /// </summary>
        private static readonly List<IUploadStorageFileInfo> UploadStorageFileInfoList = new List<IUploadStorageFileInfo>();

        /// <summary> 上传文件</summary>
        /// <param name="creator"> </param>
        /// <param name="fileData"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <returns> 上传文件存储地址</returns>
        public static string UploadFile(ITcpCreator creator, byte[] fileData, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null)
        {
            // Threshold and block length for this overload: data up to 4,194,304 bytes goes in one
            // request, and larger data is split into blocks of this size plus a shorter final
            // block.
            const int blockSize = 4 * 1024 * 1024;
            // This overload sends without first checking leaf.Online.
            var leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {

                using (var ms = new MemoryStream(fileData))
                {
                    // Single-request path: the whole array goes in one StoreFileRequest without
                    // Index or Count. Zero-length data also takes this path and sends an empty
                    // buffer.
                    if (ms.Length <= blockSize)
                    {
                        int fileLength = (int)ms.Length;
                        var data = new byte[fileLength];
                        ms.Read(data, 0, fileLength);
                        var bufferData = new ByteBuffer(data);

                        // Each request gets a fresh transfer token from the leaf before it is
                        // sent.
                        TransferToken token = leaf.ApplyToken();
                        var message = leaf.Send(token, new StoreFileRequest
                        {
                            FileData = bufferData
                        }, 10000); //10秒钟超时
                        // A reply that does not convert to StoreFileSuccess leaves this branch
                        // without returning, so control passes through the finally block to the
                        // InvalidOperationException at the end of the method.
                        var storeResult = StoreFileSuccess.Convert(message);
                        if (storeResult != null)
                        {
                            progress?.Invoke(1);
                            return storeResult.FileToken;
                        }
                    }
                    //分块上传
                    else
                    {
                        // Worked example for 10,485,760 bytes: blockCount = 2 full blocks and the
                        // remainder is 2,097,152, so maxCount = 3. For exactly 8,388,608 bytes the
                        // remainder is 0 and maxCount equals blockCount = 2.
                        int fileLength = (int)ms.Length;
                        var blockCount = fileLength / blockSize;
                        var maxCount = (fileLength % blockSize) != 0 ? blockCount + 1 : blockCount;
                        for (int i = 0; i < blockCount; i++)
                        {
                            // Cancellation is checked only before each block and returns null
                            // rather than throwing; a block already being sent finishes first.
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                return null;
                            }
                            // The MemoryStream position advances by blockSize on each pass, so
                            // block i covers bytes i*blockSize through (i+1)*blockSize - 1.
                            var data = new byte[blockSize];
                            ms.Read(data, 0, blockSize);
                            var bufferData = new ByteBuffer(data);
                            TransferToken token = leaf.ApplyToken();
                            var message = leaf.Send(token, new StoreFileRequest
                            {
                                FileData = bufferData,
                                Index = i,
                                Count = maxCount
                            }, 10000); //10秒钟超时
                            // Unlike the single-request path, a block whose reply does not convert
                            // throws at once instead of falling through.
                            var storeFileResult = StoreFileSuccess.Convert(message);
                            if (storeFileResult == null)
                            {
                                throw new InvalidOperationException("Store file error");
                            }
                            // Progress counts blocks, not bytes: with maxCount = 3 it reports 1/3
                            // and 2/3 after the full blocks, and 1 after the remainder.
                            progress?.Invoke(((double)i + 1) / maxCount);
                            // The last full block ends the upload only when the size is an exact
                            // multiple of blockSize. The token from that last reply is then
                            // returned; for 8,388,608 bytes this holds at i = 1.
                            bool isFinished = maxCount == blockCount && i == blockCount - 1;
                            // fileLength is reused as the count of bytes not yet sent; after the
                            // loop it holds the remainder, 2,097,152 in the 10 MB example.
                            fileLength = fileLength - blockSize;
                            if (isFinished)
                            {
                                return storeFileResult.FileToken;
                            }
                        }
                        // Sends the shorter final block as index maxCount - 1 of maxCount, and the
                        // token in its reply becomes the result for the whole file.
                        if (fileLength > 0)
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                return null;
                            }
                            var data = new byte[fileLength];
                            ms.Read(data, 0, fileLength);

                            var bufferData = new ByteBuffer(data);
                            TransferToken token = leaf.ApplyToken();
                            var message = leaf.Send(token, new StoreFileRequest
                            {
                                FileData = bufferData,
                                Index = maxCount - 1,
                                Count = maxCount
                            }, 10000); //10秒钟超时
                            var storeFileResult = StoreFileSuccess.Convert(message);
                            if (storeFileResult == null)
                            {
                                throw new InvalidOperationException("Store file error");
                            }
                            progress?.Invoke(1);
                            return storeFileResult.FileToken;
                        }
                    }
                }

            }
            finally
            {
                // Closes the leaf on every exit, including the null returns on cancellation and
                // every throw.
                leaf.Close();
            }
            // Reached only when the single-request reply did not convert to StoreFileSuccess. The
            // block path returns or throws before this point.
            throw new InvalidOperationException("Store file failed.");
        }

        /// <summary> 上传文件 异步</summary>
        /// <param name="creator"> </param>
        /// <param name="fileData"> </param>
        /// <param name="accountId"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <returns> 上传文件存储地址</returns>
        public static async Task<string> UploadFileAsync(ITcpCreator creator, byte[] fileData, string accountId,
            Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            // Opens a connection for this upload alone. The awaited call completes before the
            // finally block runs, so the leaf stays open for every piece of the resumable upload.
            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {
                // An offline leaf throws at once, naming the creator's Url, before any hashing or
                // sending.
                if (!storageLeaf.Online)
                {
                    throw new Exception("storageLeaf is offline for upload file async,url:" + creator.Url);
                }
                using (var stream = new MemoryStream(fileData))
                {
                    // The async stream path looks up and stores resume records in
                    // UploadStorageFileInfoList, unlike the synchronous overloads below.
                    return await UploadFileFromStreamAsync(stream, accountId, progress, storageLeaf, cancelTokenSource);
                }
            }
            finally
            {
                storageLeaf.Close();
            }
        }

        /// <summary> 上传文件</summary>
        /// <param name="creator"> </param>
        /// <param name="fileData"> </param>
        /// <param name="accountId"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <returns> 上传文件存储地址</returns>
        public static string UploadFile(ITcpCreator creator, byte[] fileData, string accountId, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null)
        {

            // Same shape as UploadFileAsync but synchronous. Its stream path keeps no resume
            // record, so each call's first piece is sent at FilePosition 0 and later pieces follow
            // the server's replies.
            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {
                if (!storageLeaf.Online)
                {
                    throw new Exception("storageLeaf is offline for upload file,url:" + creator.Url);
                }
                using (var stream = new MemoryStream(fileData))
                {
                    return UploadFileFromStream(stream, accountId, progress, storageLeaf, cancelTokenSource);
                }
            }
            finally
            {
                storageLeaf.Close();
            }
        }

        /// <summary> 上传文件</summary>
        /// <param name="creator"> </param>
        /// <param name="filePath"> </param>
        /// <param name="accountId"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <returns> 上传文件存储地址</returns>
        public static string UploadFile(ITcpCreator creator, string filePath, string accountId, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null)
        {
            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {
                if (!storageLeaf.Online)
                {
                    throw new Exception("storageLeaf is offline for upload file,url:" + creator.Url);
                }
                // The file is opened read-only with FileShare.Read. Other readers can share it
                // while it is hashed and sent, but opens for writing are refused until the using
                // block ends.
                using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Logger.WriteLineInfo($"UploadStoreFile:filePath{filePath} begin");
                    return UploadFileFromStream(stream, accountId, progress, storageLeaf, cancelTokenSource);
                }
            }
            finally
            {
                storageLeaf.Close();
            }
        }

        /// <summary> 获取文件</summary>
        /// <param name="creator"> </param>
        /// <param name="examDataId"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <param name="timeout"> </param>
        /// <returns> </returns>
        public static IBuffer GetFileByExamdataId(ITcpCreator creator, string examDataId, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            // Fetches the whole file for an exam data id in a single request and reply, with no
            // block loop or cache file.
            var leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {
                if (!leaf.Online)
                {
                    throw new Exception("storageLeaf is offline for get file by examData id examDataId:" + examDataId + ",url:" + creator.Url);
                }
                var downloadFileRequest = new DownloadStorageFileByExamDataIdRequest
                {
                    ExamDataId = examDataId
                };
                TransferToken token = leaf.ApplyToken();
                var result = leaf.Send(token, downloadFileRequest, timeout);
                var downloadFileResult = DownloadStorageFileResult.Convert(result);
                if (downloadFileResult != null)
                {
                    // The reply's FileData is returned through an as cast, so a buffer of another
                    // IBuffer type comes back as null.
                    return downloadFileResult.FileData as ByteBuffer;

                }
                // A reply that does not convert to DownloadStorageFileResult yields an empty
                // ByteBuffer rather than an exception.
                return new ByteBuffer(new byte[0]);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // Closes the leaf whether the request succeeded, produced an empty result or
                // threw.
                leaf.Close();
            }
        }

        /// <summary> 获取文件</summary>
        /// <param name="creator"> </param>
        /// <param name="fileToken"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <param name="timeout"> </param>
        /// <returns> </returns>
        public static IBuffer GetFile(ITcpCreator creator, string fileToken, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            // Block length asked for in each download request. A file whose FileSize fits in the
            // first block is returned from memory.
            const int blockSize = 4 * 1024 * 1024;

            var leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {
                if (!leaf.Online)
                {
                    throw new Exception("storageLeaf is offline for get file fileToken:" + fileToken + ",url:" + creator.Url);
                }
                // finished stays false unless the first reply already brings the stored length up
                // to the reported FileSize.
                bool finished = false;
                byte[] downloadBytes;
                using (var stream = new MemoryStream())
                {
                    // A new MemoryStream is at position 0, so the first request always starts at
                    // the beginning of the file.
                    var position = (int)stream.Position;
                    var downloadFileRequest = new DownloadStorageFileRequest
                    {
                        FileToken = fileToken,
                        FilePosition = position,
                        BlockSize = blockSize
                    };

                    // This first request is sent without applying a transfer token, unlike the
                    // later block requests made through DownloadFileToSaveTmpFile.
                    var result = leaf.Send(downloadFileRequest, timeout);
                    var downloadFileResult = DownloadStorageFileResult.Convert(result);
                    // Writes the first block into memory and reports whether it completed the
                    // file; a failed reply throws from inside HanderDownloadFileResult.
                    finished = HanderDownloadFileResult(downloadFileResult, progress, stream, result);

                    // The bytes are copied out before the MemoryStream is disposed, because they
                    // are needed either as the result or as the head of the cache file.
                    downloadBytes = stream.ToArray();
                }
                if (finished)
                {
                    progress?.Invoke(1);
                    return new ByteBuffer(downloadBytes);
                }

                // Larger files continue on disk. The first block already in memory becomes the
                // start of a .tmp file, and DownloadFileToSaveTmpFile appends the remaining
                // blocks, resuming from that file's length.
                if (!string.IsNullOrEmpty(DownloadFileCacheFolder))
                {
                    if (!Directory.Exists(DownloadFileCacheFolder))
                    {
                        Directory.CreateDirectory(DownloadFileCacheFolder);
                    }
                    // The cache name is the file token plus .tmp, so a later call for the same
                    // token finds the same file.
                    string cacheFilePath = Path.Combine(DownloadFileCacheFolder, fileToken + ".tmp");
                    // If another handle holds that file open, a fresh id from IdHelper names a
                    // separate file, so two concurrent downloads of one token do not write to the
                    // same file.
                    bool fileIsUsing = FileIsUsing(cacheFilePath);
                    if (fileIsUsing)
                    {
                        var cacheFileName = IdHelper.Generate<string>();
                        cacheFilePath = Path.Combine(DownloadFileCacheFolder, cacheFileName + ".tmp");
                    }
                    // An existing cache file is not overwritten. The first block is not written,
                    // and the download continues from the length that file already has, so an
                    // interrupted earlier download resumes.
                    if (!File.Exists(cacheFilePath))
                    {
                        using (var stream = File.Create(cacheFilePath))
                        {
                            stream.Write(downloadBytes, 0, downloadBytes.Length);
                        }
                    }

                    // Returns a FileBuffer over the cache file rather than bytes in memory; this
                    // method does not delete the file afterwards.
                    return DownloadFileToSaveTmpFile(fileToken, progress, cancelTokenSource, cacheFilePath, leaf, timeout);

                }
                // Reached only when the file is larger than the first block and no cache folder is
                // set.
                throw new Exception($"Get File error:cacheFolder is null  FileToken:{fileToken} when Get File large then{blockSize}");

            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                leaf.Close();
            }
        }

        /// <summary> 获取文件异步</summary>
        /// <param name="creator"> </param>
        /// <param name="fileToken"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <param name="timeout"> </param>
        /// <returns> </returns>
        public static async Task<IBuffer> GetFileAsync(ITcpCreator creator, string fileToken, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            // Same flow as the synchronous GetFile that returns IBuffer, but each send is awaited
            // and the first request also applies a transfer token.
            const int blockSize = 4 * 1024 * 1024;

            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {
                if (!storageLeaf.Online)
                {
                    throw new Exception("storageLeaf is offline for get file async fileToken:" + fileToken + ",url:" + creator.Url);
                }
                bool finished = false;
                byte[] downloadBytes;
                using (var memoryStream = new MemoryStream())
                {
                    var position = (int)memoryStream.Position;
                    var downloadFileRequest = new DownloadStorageFileRequest
                    {
                        FileToken = fileToken,
                        FilePosition = position,
                        BlockSize = blockSize
                    };
                    TransferToken token = storageLeaf.ApplyToken();
                    var result = await storageLeaf.SendAsync(token, downloadFileRequest, timeout);
                    var downloadFileResult = DownloadStorageFileResult.Convert(result);
                    finished = HanderDownloadFileResult(downloadFileResult, progress, memoryStream, result);
                    downloadBytes = memoryStream.ToArray();
                }
                if (finished)
                {
                    progress?.Invoke(1);
                    return new ByteBuffer(downloadBytes);
                }

                if (!string.IsNullOrEmpty(DownloadFileCacheFolder))
                {
                    if (!Directory.Exists(DownloadFileCacheFolder))
                    {
                        Directory.CreateDirectory(DownloadFileCacheFolder);
                    }
                    // Cache naming, the in-use check and the rule against overwriting match the
                    // synchronous GetFile above.
                    string cacheFilePath = Path.Combine(DownloadFileCacheFolder, fileToken + ".tmp");
                    bool fileIsUsing = FileIsUsing(cacheFilePath);
                    if (fileIsUsing)
                    {
                        var cacheFileName = IdHelper.Generate<string>();
                        cacheFilePath = Path.Combine(DownloadFileCacheFolder, cacheFileName + ".tmp");
                    }
                    if (!File.Exists(cacheFilePath))
                    {
                        using (var stream = File.Create(cacheFilePath))
                        {
                            stream.Write(downloadBytes, 0, downloadBytes.Length);
                        }
                    }

                    // The async block loop reuses storageLeaf, which is closed only after this
                    // await finishes.
                    return await DownloadFileToSaveTmpFileAsync(fileToken, progress, cancelTokenSource, cacheFilePath, storageLeaf, timeout);

                }
                throw new Exception($"Get File error:cacheFolder is null  FileToken:{fileToken} when Get File large then{blockSize}");

            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                storageLeaf.Close();
            }
        }

        /// <summary> 获取文件</summary>
        /// <param name="creator"> </param>
        /// <param name="examDataId"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <param name="timeout"> </param>
        /// <returns> </returns>
        public static async Task<IBuffer> GetFileByExamDataIdAsync(ITcpCreator creator, string examDataId, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            // Async twin of GetFileByExamdataId: one awaited request, with the same null result
            // from the as cast and the same empty buffer for a reply that does not convert.
            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {
                if (!storageLeaf.Online)
                {
                    throw new Exception("storageLeaf is offline for get file by examData id async examDataId:" + examDataId + ",url:" + creator.Url);
                }
                var downloadFileRequest = new DownloadStorageFileByExamDataIdRequest
                {
                    ExamDataId = examDataId
                };
                TransferToken token = storageLeaf.ApplyToken();
                var result = await storageLeaf.SendAsync(token, downloadFileRequest, timeout);
                var downloadFileResult = DownloadStorageFileResult.Convert(result);
                if (downloadFileResult != null)
                {
                    return downloadFileResult.FileData as ByteBuffer;

                }
                return new ByteBuffer(new byte[0]);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                storageLeaf.Close();
            }

        }

        /// <summary> 获取文件</summary>
        /// <param name="creator"> </param>
        /// <param name="fileToken"> </param>
        /// <param name="filePath"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        public static void GetFile(ITcpCreator creator, string fileToken, string filePath, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null)
        {
            // Block length for each request in the resumable loop below.
            const int blockSize = 4 * 1024 * 1024;

            var leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            try
            {
                if (!leaf.Online)
                {
                    throw new Exception("storageLeaf is offline for get file fileToken:" + fileToken + ",url:" + creator.Url);
                }
                // The temporary file sits in the target's own folder and is named after the token,
                // so the final File.Move stays within one directory.
                string cacheFilePath = GetCacheFilePath(fileToken, filePath);
                bool finished = false;
                // A temp file held open elsewhere is left alone, and a fresh id names a new file,
                // which then starts from zero bytes.
                bool fileIsUsing = FileIsUsing(cacheFilePath);
                if (fileIsUsing)
                {
                    var cacheFileName = IdHelper.Generate<string>();
                    cacheFilePath = GetCacheFilePath(cacheFileName, filePath);
                }
                // An existing temp file is opened rather than recreated, so its bytes count as
                // already downloaded. FileShare.ReadWrite lets other handles read and write it in
                // the meantime.
                using (var stream = !File.Exists(cacheFilePath) ? File.Create(cacheFilePath) : File.Open(cacheFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    while (!finished)
                    {
                        // Cancellation throws between blocks. This overload leaves the partial
                        // temp file in place, so a later call with the same token and path resumes
                        // from its length.
                        if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                        {
                            throw new InvalidOperationException("Process canceled");
                        }
                        // The next request starts at the number of bytes already on disk; after
                        // two full blocks the position is 8,388,608.
                        int position = (int)stream.Length;
                        DownloadStorageFileRequest downloadFileRequest = new DownloadStorageFileRequest
                        {
                            FileToken = fileToken,
                            FilePosition = position,
                            BlockSize = blockSize,
                        };
                        TransferToken token = leaf.ApplyToken();
                        // Each block request uses the fixed 10000 timeout that the uploads also
                        // use, not a caller-supplied value.
                        var result = leaf.Send(token, downloadFileRequest, 10000);
                        DownloadStorageFileResult downloadFileResult = DownloadStorageFileResult.Convert(result);
                        // The loop ends only when the stream's length reaches FileSize; a failed
                        // reply throws out of the loop.
                        finished = HanderDownloadFileResult(downloadFileResult, progress, stream, result);
                    }

                }
                // The target is replaced only after the temp file is complete and closed by the
                // using block.
                if (File.Exists(filePath)) File.Delete(filePath);
                File.Move(cacheFilePath, filePath);
                progress?.Invoke(1);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                leaf.Close();
            }
        }

        /// <summary> 获取文件 异步</summary>
        /// <param name="creator"> </param>
        /// <param name="fileToken"> </param>
        /// <param name="filePath"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <returns> </returns>
        public static async Task GetFileAsync(ITcpCreator creator, string fileToken, string filePath,
            Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            const int blockSize = 4 * 1024 * 1024;

            var storageLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, creator);
            // Computed before the try so the finally block below can use it; this call also
            // creates the target folder if it is missing.
            string cacheFilePath = GetCacheFilePath(fileToken, filePath);
            try
            {
                if (!storageLeaf.Online)
                {
                    throw new Exception("storageLeaf is offline for get file async fileToken:" + fileToken + ",url:" + creator.Url);
                }

                bool fileIsUsing = FileIsUsing(cacheFilePath);
                if (fileIsUsing)
                {
                    var cacheFileName = IdHelper.Generate<string>();
                    cacheFilePath = GetCacheFilePath(cacheFileName, filePath);
                }
                bool finished = false;
                using (var stream = !File.Exists(cacheFilePath) ? File.Create(cacheFilePath) : File.Open(cacheFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    while (!finished)
                    {
                        if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                        {
                            throw new InvalidOperationException("Process canceled");
                        }
                        int position = (int)stream.Length;
                        var downloadFileRequest = new DownloadStorageFileRequest
                        {
                            FileToken = fileToken,
                            FilePosition = position,
                            BlockSize = blockSize,

                        };
                        TransferToken token = storageLeaf.ApplyToken();
                        var result = await storageLeaf.SendAsync(token, downloadFileRequest, 10000);
                        var downloadFileResult = DownloadStorageFileResult.Convert(result);

                        finished = HanderDownloadFileResult(downloadFileResult, progress, stream, result);
                    }
                }
                // FileHelper.DeleteFile is called on the target before the completed temp file is
                // moved into its place.
                FileHelper.DeleteFile(filePath);
                File.Move(cacheFilePath, filePath);
                progress?.Invoke(1);
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                // On cancellation the temp file is deleted, so a cancelled async download does not
                // resume, unlike the synchronous overload. Other failures keep the partial file.
                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                {
                    FileHelper.DeleteFile(cacheFilePath);
                }
                storageLeaf.Close();
            }
        }


        /// <summary>
        /// Builds the temp path beside filePath: for filePath C:\data\a.bin and token abc it
        /// returns C:\data\abc.tmp, creating C:\data if needed. Path.GetDirectoryName returns null
        /// for a root path such as C:\, and that case becomes an InvalidOperationException.
        /// </summary>
        private static string GetCacheFilePath(string fileToken, string filePath)
        {

            var dictionary = Path.GetDirectoryName(filePath);
            if (dictionary == null)
            {
                throw new InvalidOperationException($"filePath :{filePath} no found directory name");
            }
            if (!Directory.Exists(dictionary))
            {
                Directory.CreateDirectory(dictionary);
            }
            return Path.Combine(dictionary, fileToken + ".tmp");
        }


        /// <summary> 从流上传文件</summary>
        /// <param name="stream"> </param>
        /// <param name="accountId"> </param>
        /// <param name="progress"> </param>
        /// <param name="storageLeaf"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <returns> 返回上传文件存储</returns>
        private static string UploadFileFromStream(Stream stream, string accountId, Action<double> progress, ClientLeaf storageLeaf, CancellationTokenSource cancelTokenSource = null)
        {
            // Progress starts at 0.01 before the stream is hashed.
            progress?.Invoke(0.01);
            // The stream length is carried as an int here and in every request field that uses it.
            int fileSize = (int)stream.Length;
            // The hash is sent as FileMd5 with every piece. The position hashing leaves the stream
            // at does not matter, because CreateUploadRequest sets Position before each read.
            var md5 = MD5.GetHashString(stream);
            var currentUploadFileInfo = new UploadStorageFileInfo
            {
                CacheFileName = string.Empty,
                FilePosition = 0,
                FileSize = fileSize,
                Id = string.Empty,
                MD5 = md5
            };

            currentUploadFileInfo.FileSize = fileSize;
            // The server's FilePosition decides what is sent next, so the client never tracks
            // offsets itself. An empty stream sends nothing and returns the record's
            // FileToken, which is never assigned for a new record.
            while (fileSize > currentUploadFileInfo.FilePosition)
            {
                // Cancellation returns null between pieces. This synchronous path keeps no record,
                // so the next call begins again from FilePosition 0.
                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                {
                    return null;
                }
                var token = storageLeaf.ApplyToken();

                // CreateUploadRequest picks the next piece from the record's FilePosition, which
                // only the server's reply updates.
                var uploadFileRequest = CreateUploadRequest(stream, accountId, currentUploadFileInfo, fileSize);
                var result = storageLeaf.Send(token, uploadFileRequest, 10000);
                var storeFileResult = UploadStoreFileResult.Convert(result);
                // The server's reply replaces Id, FileToken, CacheFileName and FilePosition, and
                // these values are sent back with the next piece.
                if (storeFileResult != null)
                {
                    var storeFileInfoMessage = storeFileResult.ClientUploadStorageFileInfoMessage;
                    currentUploadFileInfo.Id = storeFileInfoMessage.Id;
                    currentUploadFileInfo.FileToken = storeFileInfoMessage.FileToken;
                    currentUploadFileInfo.CacheFileName = storeFileInfoMessage.CacheFileName;
                    currentUploadFileInfo.FilePosition = storeFileInfoMessage.FilePosition;

                    // A non-empty FileToken ends the upload at once and becomes the result,
                    // whatever FilePosition says.
                    if (!string.IsNullOrEmpty(currentUploadFileInfo.FileToken))
                    {
                        progress?.Invoke(1);
                        return currentUploadFileInfo.FileToken;
                    }
                    // Otherwise progress is the server's byte position over the size; 4,194,304 of
                    // 10,485,760 gives 0.4.
                    progress?.Invoke((double)currentUploadFileInfo.FilePosition / fileSize);
                    continue;
                }
                else
                {
                    // A reply that does not convert to UploadStoreFileResult aborts the whole
                    // upload.
                    throw new InvalidOperationException("Store file error");
                }

            }
            // Reached when FilePosition is already at or past fileSize, including for an empty
            // stream. The value is whatever FileToken the last reply set, possibly null.
            return currentUploadFileInfo.FileToken;
        }

        /// <summary> 从流上传文件 异步</summary>
        /// <param name="stream"> </param>
        /// <param name="accountId"> </param>
        /// <param name="progress"> </param>
        /// <param name="storageLeaf"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <returns> 返回上传文件存储地址</returns>
        private static async Task<string> UploadFileFromStreamAsync(Stream stream, string accountId, Action<double> progress, ClientLeaf storageLeaf, CancellationTokenSource cancelTokenSource = null)
        {
            progress?.Invoke(0.01);
            int fileSize = (int)stream.Length;
            var md5 = MD5.GetHashString(stream);
            IUploadStorageFileInfo currentUploadFileInfo;
            lock (UploadStorageFileInfoList)
            {
                // Claims the saved record for identical content and removes it from the list under
                // the lock, so a second concurrent upload of the same bytes builds its own new
                // record instead of sharing this one.
                currentUploadFileInfo = UploadStorageFileInfoList.FirstOrDefault(v => v.MD5 == md5);
                if (currentUploadFileInfo != null)
                {
                    UploadStorageFileInfoList.Remove(currentUploadFileInfo);
                }
            }
            // With no saved record, the upload starts from FilePosition 0 with an empty Id and
            // CacheFileName.
            if (currentUploadFileInfo == null)
            {
                currentUploadFileInfo = new UploadStorageFileInfo
                {
                    CacheFileName = string.Empty,
                    FilePosition = 0,
                    FileSize = fileSize,
                    Id = string.Empty,
                    MD5 = md5
                };
            }
            // Set only when a FileToken comes back; the finally block checks it to decide whether
            // the record is kept for a retry.
            var uploaded = false;
            try
            {
                // A reused record takes the current stream length but keeps its FilePosition, Id
                // and CacheFileName from the earlier attempt, so the first request continues where
                // the server's last reply left off.
                currentUploadFileInfo.FileSize = fileSize;
                // If a reused record's FilePosition is already at or past fileSize, no request is
                // sent and its stored FileToken is returned, and the finally block puts the record
                // back.
                while (fileSize > currentUploadFileInfo.FilePosition)
                {
                    if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                    {
                        // Returning null on cancel leaves uploaded false, so the record goes back
                        // into the list with the last position the server reported.
                        return null;
                    }
                    var token = storageLeaf.ApplyToken();

                    var uploadFileRequest = CreateUploadRequest(stream, accountId, currentUploadFileInfo, fileSize);
                    // The record stays out of the shared list for the whole awaited exchange.
                    var result = await storageLeaf.SendAsync(token, uploadFileRequest, 10000);
                    var storeFileResult = UploadStoreFileResult.Convert(result);
                    if (storeFileResult != null)
                    {
                        var storeFileInfoMessage = storeFileResult.ClientUploadStorageFileInfoMessage;
                        currentUploadFileInfo.Id = storeFileInfoMessage.Id;
                        currentUploadFileInfo.FileToken = storeFileInfoMessage.FileToken;
                        currentUploadFileInfo.CacheFileName = storeFileInfoMessage.CacheFileName;
                        currentUploadFileInfo.FilePosition = storeFileInfoMessage.FilePosition;

                        if (!string.IsNullOrEmpty(currentUploadFileInfo.FileToken))
                        {
                            uploaded = true;
                            progress?.Invoke(1);
                            return currentUploadFileInfo.FileToken;
                        }
                        progress?.Invoke((double)currentUploadFileInfo.FilePosition / fileSize);
                        continue;
                    }
                    else
                    {
                        // This throw also leaves uploaded false, so the finally block puts the
                        // record back.
                        throw new InvalidOperationException("Store file error");
                    }

                }
                return currentUploadFileInfo.FileToken;
            }
            finally
            {
                // Cancellation, a thrown error or a loop exit without a token all re-add the
                // record, and a successful upload drops it. Two failed concurrent uploads of the
                // same content add two entries with one MD5, and FirstOrDefault later picks the
                // one added first.
                if (!uploaded)
                {
                    lock (UploadStorageFileInfoList)
                    {
                        UploadStorageFileInfoList.Add(currentUploadFileInfo);
                    }
                }
            }
        }

        /// <summary> 生成单笔上传请求</summary>
        /// <param name="stream"> </param>
        /// <param name="accountId"> </param>
        /// <param name="currentUploadFileInfo"> </param>
        /// <param name="fileSize"> </param>
        /// <returns> </returns>
        private static UploadStoreFileRequest CreateUploadRequest(Stream stream, string accountId, IUploadStorageFileInfo currentUploadFileInfo,
            int fileSize)
        {
            Logger.WriteLineInfo($"UploadStoreFile CreateUploadRequest begin");
            //块大小限制
            int endIndex = currentUploadFileInfo.FilePosition + StorageHelper.BlockSize -1; //完全填满索引为块大小，但是最后一个包大小可以不是块大小
            int fileMaxIndex = fileSize -1;
            // Example with fileSize 10,485,760, if the server advances FilePosition by each
            // piece's length: at 0 the piece is a full 4 MB. At 8,388,608 a full piece would
            // overrun and 2,097,151 exceeds MinBlockSize, so endIndex is 9,437,184 and 1,048,577
            // bytes go. At 9,437,185 the span 1,048,574 fits, so the piece runs to 10,485,759.
            if (endIndex > fileMaxIndex)
            {
                // lengthPackage is the last index minus the position, one less than the number of
                // bytes left.
                var lengthPackage = fileMaxIndex - currentUploadFileInfo.FilePosition;
                if (lengthPackage > StorageHelper.MinBlockSize)
                {
                    endIndex = currentUploadFileInfo.FilePosition + StorageHelper.MinBlockSize;
                }
                else
                {
                    endIndex = fileMaxIndex;
                }
            }
            if (endIndex == fileMaxIndex)
            {
                endIndex = fileMaxIndex;
            }
            // Indices are inclusive, hence the + 1; for a 100-byte file at position 0, endIndex is
            // 99 and 100 bytes are read.
            var blockSize = endIndex - currentUploadFileInfo.FilePosition + 1;
            // Positioning the stream here makes each piece depend only on the record, not on where
            // hashing or an earlier read left the stream.
            stream.Position = currentUploadFileInfo.FilePosition;
            var data = new byte[blockSize];
            stream.Read(data, 0, blockSize);
            var bufferData = new ByteBuffer(data);
            Logger.WriteLineInfo($"UploadStoreFile blockSize: {blockSize} filePosition:{currentUploadFileInfo.FilePosition}");
            // Every piece carries the record's Id, MD5, size, offset, token and cache name
            // alongside the data; a null accountId is sent as an empty string.
            var storageFileInfoMessage = new ClientUploadStorageFileInfoMessage
            {
                FileData = bufferData,
                Id = currentUploadFileInfo.Id,
                FileMd5 = currentUploadFileInfo.MD5,
                AccountId = accountId ?? string.Empty,
                FileSize = currentUploadFileInfo.FileSize,
                FilePosition = currentUploadFileInfo.FilePosition,
                FileToken = currentUploadFileInfo.FileToken,
                CacheFileName = currentUploadFileInfo.CacheFileName
            };
            var uploadFileRequest = new UploadStoreFileRequest
            {
                ClientUploadStorageFileInfoMessage = storageFileInfoMessage
            };
            return uploadFileRequest;
        }

        /// <summary> 处理获取文件回复函数</summary>
        /// <param name="downloadFileResult"> </param>
        /// <param name="progress"> </param>
        /// <param name="stream"> </param>
        /// <param name="result"> </param>
        /// <returns> </returns>
        /// <exception cref="InvalidOperationException"></exception>
        /// <exception cref="T:System.InvalidOperationException"></exception>
        private static bool HanderDownloadFileResult(DownloadStorageFileResult downloadFileResult,
            Action<double> progress, Stream stream, Alsaren.IUS.Common.Transfer.Message result)
        {
            // Returns true when the stream now holds at least FileSize bytes and false when more
            // blocks are needed. It throws when the reply does not convert to
            // DownloadStorageFileResult.
            if (downloadFileResult != null)
            {
                // Completion is judged by the whole stream's length after saving, so bytes already
                // in a resumed cache file count toward FileSize.
                BufferSaver.Save(downloadFileResult.FileData, stream);
                // A FileSize of 0 with an empty block finishes at once, since 0 >= 0.
                if (stream.Length >= downloadFileResult.FileSize)
                {
                    progress?.Invoke(1);

                    return true;
                }
                // Progress is the bytes held over FileSize; 8,388,608 of 10,485,760 gives 0.8.
                progress?.Invoke(((double)stream.Length) / downloadFileResult.FileSize);
            }
            else
            {
                // For a failed reply, the server's ErrorResult description becomes the exception
                // message when the reply carries one; otherwise a generic message is used.
                var message = ResultMessage.Convert(result);
                if (message != null)
                {
                    var reason = ErrorResult.From(message);
                    if (reason != null)
                    {
                        throw new InvalidOperationException(reason.Description);
                    }
                }

                throw new InvalidOperationException("Get file failed.");
            }

            return false;
        }

        /// <summary> 下载文件数据，并保存在临时文件中</summary>
        /// <param name="fileToken"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <param name="cacheFilePath"> </param>
        /// <param name="storageLeaf"> </param>
        /// <param name="timeout"> </param>
        /// <returns> </returns>
        private static async Task<FileBuffer> DownloadFileToSaveTmpFileAsync(string fileToken, Action<double> progress,
            CancellationTokenSource cancelTokenSource, string cacheFilePath, ClientLeaf storageLeaf, int timeout = 0)
        {
            // Appends the remaining 4 MB blocks to the cache file, each time requesting from its
            // current length, until HanderDownloadFileResult reports the file complete.
            const int blockSize = 4 * 1024 * 1024;
            bool finished = false;
            // Opens the file GetFileAsync may already have written the first block into, or
            // creates it if it does not exist.
            using (var stream = !File.Exists(cacheFilePath) ? File.Create(cacheFilePath) : File.Open(cacheFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                while (!finished)
                {
                    // Cancellation throws and leaves the partial cache file behind; this method
                    // does not delete it.
                    if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                    {
                        throw new InvalidOperationException("Process canceled");
                    }
                    int position = (int)stream.Length;
                    var downloadFileRequest = new DownloadStorageFileRequest
                    {
                        FileToken = fileToken,
                        FilePosition = position,
                        BlockSize = blockSize,
                    };
                    TransferToken token = storageLeaf.ApplyToken();
                    var result = await storageLeaf.SendAsync(token, downloadFileRequest, timeout);
                    var downloadFileResult = DownloadStorageFileResult.Convert(result);
                    finished = HanderDownloadFileResult(downloadFileResult, progress, stream, result);

                }
            }
            if (finished)
            {
                progress?.Invoke(1);
                // The FileBuffer is created after the using block has closed the write stream, so
                // it refers to the file as completed on disk.
                return new FileBuffer(cacheFilePath);
            }
            return null;
        }

        /// <summary> 下载文件数据，并保存在临时文件中</summary>
        /// <param name="fileToken"> </param>
        /// <param name="progress"> </param>
        /// <param name="cancelTokenSource"> </param>
        /// <param name="cacheFilePath"> </param>
        /// <param name="storageLeaf"> 存储leaf</param>
        /// <param name="timeout"> </param>
        /// <returns> </returns>
        private static FileBuffer DownloadFileToSaveTmpFile(string fileToken, Action<double> progress,
            CancellationTokenSource cancelTokenSource, string cacheFilePath, ClientLeaf storageLeaf, int timeout = 0)
        {
            // Synchronous twin of DownloadFileToSaveTmpFileAsync with the same loop that resumes
            // from the file's length.
            const int blockSize = 4 * 1024 * 1024;
            bool finished = false;
            using (var stream = !File.Exists(cacheFilePath) ? File.Create(cacheFilePath) : File.Open(cacheFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                while (!finished)
                {
                    if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                    {
                        throw new InvalidOperationException("Process canceled");
                    }
                    int position = (int)stream.Length;
                    DownloadStorageFileRequest downloadFileRequest = new DownloadStorageFileRequest
                    {
                        FileToken = fileToken,
                        FilePosition = position,
                        BlockSize = blockSize,
                    };
                    TransferToken token = storageLeaf.ApplyToken();
                    // Unlike GetFile with a file path, this loop uses the caller's timeout rather
                    // than a fixed 10000.
                    var result = storageLeaf.Send(token, downloadFileRequest, timeout);
                    DownloadStorageFileResult downloadFileResult = DownloadStorageFileResult.Convert(result);
                    finished = HanderDownloadFileResult(downloadFileResult, progress, stream, result);
                }
            }
            progress?.Invoke(1);
            return new FileBuffer(cacheFilePath);
        }

        /// <summary>
        /// Reports whether a file is held open elsewhere by trying to open it with FileShare.None;
        /// a missing file counts as free.
        /// </summary>
        private static bool FileIsUsing(string fileFullName)
        {
            if (!File.Exists(fileFullName))
            {
                return false;
            }
            FileStream stream = null;


            try
            {
                // The probe handle is closed in the finally block right away, so the caller can
                // open the file itself afterwards.
                stream = File.Open(fileFullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                return false;
            }
            catch (IOException)
            {
                // Any failure to open, including access denied, counts as in use, and callers then
                // switch to a fresh temp file name.
                return true;
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                stream?.Close();
            }
        }
    }

}
