/*
 * Downloads stored files from a storage service by file token, and uploads byte arrays to it, over
 * a ClientLeaf built from the token's Url. Each download requests 4 MiB blocks by offset, and
 * HanderDownloadFileResult writes each block and decides when the file is complete. A file that
 * fits in the first block comes back in memory. Larger files continue into a ".tmp" file, which
 * either becomes a FileBuffer or is moved onto a target path. Every public method that builds its
 * own leaf closes it in finally, and GetFiles closes the leaf it is given.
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
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;

namespace Alsaren.vCloud.Common.Storage.Download
{
    /// <summary>
    /// Holds no per-download state beyond its fields, so each call builds its own TcpCreator and
    /// ClientLeaf and keeps nothing between calls.
    /// </summary>
    public class VCloudStorageDownloader : IDownloader
    {
        private readonly List<IUploadStorageFileInfo>
            UploadStorageFileInfoList = new List<IUploadStorageFileInfo>();

        private const int MinBlockSize = 1048576;//1M
        /// <summary>
        /// Size sent as BlockSize in every download request and used to split uploads: 4194304
        /// bytes, which is 4 MiB.
        /// </summary>
        private const int BlockSize = 4194304;//4M
        /// <summary>
        /// Makes one first request at offset 0 and keeps the result in memory. If that block
        /// already reaches FileSize, it returns a ByteBuffer. Otherwise cacheFolder is required,
        /// and the download continues into "&lt;token&gt;.tmp" there, returned as a FileBuffer.
        /// With no cacheFolder, a file larger than one block throws.
        /// </summary>
        public IBuffer GetFile(FileTokenInfo fileTokenInfo,
            string cacheFolder, Action<double> progress=null, CancellationTokenSource cancelTokenSource=null,int timeout=0)
        {
            // The leaf is created before the try so that finally can always close it, including
            // when the offline check throws.
            var tcp = new TcpCreator(fileTokenInfo.Url);
           var storageLeaf = new ClientLeaf(new LeafIdContext(),LeafMode.Normal,tcp);

            try
            {
                var tokenId = fileTokenInfo.TokenId;
                if (!storageLeaf.Online)
                    throw  new Exception("storageLeaf is offline for get file fileToken:"+tokenId+",url:"+tcp.Url);
              var isComplete=false;
                byte[] dataTotal;
                using (var memoryStream = new MemoryStream())
                {
                    // A new MemoryStream is at position 0, so this first request always asks for
                    // the start of the file.
                    var position = (int) memoryStream.Position;
                    var request =
                        new DownloadStorageFileRequest { FileToken = tokenId, FilePosition = position,BlockSize=BlockSize };
                    var response = storageLeaf.Send(request,timeout);
                    var downloadFileResult = DownloadStorageFileResult.Convert(response);
                   // Returns true when the first block already covers FileSize, for example a 1
                   // MiB file. It throws instead of returning when the response is not a
                   // DownloadStorageFileResult.
                   isComplete=   HanderDownloadFileResult(downloadFileResult, progress, memoryStream, response);
                    dataTotal= memoryStream.ToArray();
                }
                // The buffer is copied out before the stream is disposed, so dataTotal stays
                // usable on both branches below.
                if(isComplete)
                {
                    if (progress != null)
                    {
                        progress(1);
                    }


                    return new ByteBuffer(dataTotal);
                }


                if (!string.IsNullOrEmpty(cacheFolder))
                {


                    if (!Directory.Exists(cacheFolder))
                    {
                        
                        Directory.CreateDirectory(cacheFolder);
                    }

                    // The temp name comes from the token, so a later call for the same token finds
                    // the same file and resumes from its length.
                    var tmpFilePath =Path.Combine(cacheFolder, tokenId+".tmp");
                    // If another handle holds the temp file exclusively, a fresh generated id
                    // gives a separate temp file, so two downloads never share one.
                    if (FileIsUsing(tmpFilePath))
                    {
                        var fileToken = IdHelper.Generate<string>();
                        tmpFilePath = Path.Combine(cacheFolder, fileToken + ".tmp");

                    }

                    // The first block is written only into a new temp file. If the file already
                    // exists, this block is discarded and the loop below asks again from the
                    // existing file's length.
                    if (!File.Exists(tmpFilePath))
                    {

                        using (var fs = File.Create(tmpFilePath))
                        {

                            fs.Write(dataTotal, 0, dataTotal.Length);
                        }
                    }
                

               

                    // Continues on the same open leaf from the temp file's current length. The
                    // result is a FileBuffer over the temp file, which stays on disk after this
                    // method returns.
                    return DownloadFileToSaveTmpFile(tokenId, progress, cancelTokenSource, tmpFilePath, storageLeaf,timeout);


                }
                else
                {
                    throw new Exception(string.Format("Get File error:cacheFolder is null  FileToken:{0} when Get File large then{1}",
                        tokenId, BlockSize));
                }
            }
            catch (Exception ex)
            {
               
                    throw ex;
                
            }
            finally
            {
                // Runs on every path, including the early in-memory return, so each call releases
                // its leaf.
                storageLeaf.Close();
            }
        }

        /// <summary>
        /// Async twin of the cacheFolder overload of GetFile: the same first-block,
        /// in-memory-or-temp-file flow. Each send is correlated through a token obtained from
        /// ApplyToken.
        /// </summary>
        public async Task<IBuffer> GetFileAsync(FileTokenInfo fileTokenInfo,
            string cacheFolder,
            Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            var tcp = new TcpCreator(fileTokenInfo.Url);
           var storageLeaf = new ClientLeaf(new LeafIdContext(),LeafMode.Normal,tcp);
            try
            {
                var tokenId = fileTokenInfo.TokenId;
                if (!storageLeaf.Online)
                    throw  new Exception("storageLeaf is offline for get file async fileToken:"+tokenId+",url:"+tcp.Url);
                var isComplete=false;
                byte[] dataTotal;
                using (var memoryStream = new MemoryStream())
                {
                    var position = (int) memoryStream.Position;
                    var request =
                        new DownloadStorageFileRequest { FileToken = tokenId, FilePosition = position,BlockSize=BlockSize };
                    // A fresh token is requested for every send; the same pattern is used in each
                    // async loop below.
                    var token = storageLeaf.ApplyToken();
                    var response = await storageLeaf.SendAsync(token,request,timeout);
                    var downloadFileResult = DownloadStorageFileResult.Convert(response);
                
                
                    isComplete=    HanderDownloadFileResult(downloadFileResult, progress, memoryStream, response);
                    dataTotal= memoryStream.ToArray();
                }
                if(isComplete)
                {
                    progress?.Invoke(1);



                    return new ByteBuffer(dataTotal);
                }


                if (!string.IsNullOrEmpty(cacheFolder))
                {


                    if (!Directory.Exists(cacheFolder))
                    {
                        
                        Directory.CreateDirectory(cacheFolder);
                    }

                    var tmpFilePath =Path.Combine(cacheFolder, tokenId+".tmp");
                    if (FileIsUsing(tmpFilePath))
                    {
                        var fileToken = IdHelper.Generate<string>();
                        tmpFilePath = Path.Combine(cacheFolder, fileToken + ".tmp");

                    }

                    if (!File.Exists(tmpFilePath))
                    {

                        using (var fs = File.Create(tmpFilePath))
                        {

                            fs.Write(dataTotal, 0, dataTotal.Length);
                        }
                    }
                    
                    

                 

                    // Awaited inside the try, so finally closes the leaf only after the whole
                    // temp-file download has finished or failed.
                    return await DownloadFileToSaveTmpFileAsync(tokenId, progress, cancelTokenSource, tmpFilePath, storageLeaf,timeout);


                }
                else
                {
                    throw new Exception(string.Format("Get File error:cacheFolder is null  FileToken:{0} when Get File large then{1}",
                        fileTokenInfo.Url,BlockSize));
                }
            }
            catch (Exception ex)
            {
               
                    throw ex;
                
            }
            finally
            {
                storageLeaf.Close();
            }
        }

        /// <summary>
        /// Downloads straight to filePath through a temp file named after the token in the same
        /// directory. The temp file is moved onto filePath only after the last block has arrived.
        /// </summary>
        public void GetFile(FileTokenInfo fileTokenInfo,
            string filePath, Action<double> progress=null, CancellationTokenSource cancelTokenSource=null,bool isUseCDNNode=true)
        {
            var tcp = new TcpCreator(fileTokenInfo.Url);
           var storageLeaf = new ClientLeaf(new LeafIdContext(),LeafMode.Normal,tcp);
            try
            {
                var tokenId = fileTokenInfo.TokenId;
                if (!storageLeaf.Online)
                    throw  new Exception("storageLeaf is offline for get file fileToken Id:"+tokenId+",url:"+tcp.Url);
                // GetCacheFilePath also creates the target directory, for example
                // "D:\data\abc.tmp" for filePath "D:\data\a.bin" and token "abc".
                var cacheFilePath = GetCacheFilePath(tokenId, filePath);
                var result = false;
                // A temp file held open elsewhere is left alone, and a generated id names a new
                // one instead.
                if (FileIsUsing(cacheFilePath))
                {
                    var fileToken = IdHelper.Generate<string>();
                    cacheFilePath = GetCacheFilePath(fileToken, filePath);
                }

                Directory.CreateDirectory(Path.GetDirectoryName(cacheFilePath));
                // An existing temp file is reopened with shared read/write access rather than
                // recreated, so its length counts as already downloaded.
                using (var stream = !File.Exists(cacheFilePath)
                    ? File.Create(cacheFilePath)
                    : File.Open(cacheFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    while (!result)
                    {
                        if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                        {
                            throw new InvalidOperationException("Process canceled");
                        }

                        // The request offset is the temp file's current length, so each pass asks
                        // for the next block. After a 4 MiB block of a 10 MiB file, the next pass
                        // asks from 4194304.
                        var position = (int) stream.Length;
                        var request = new DownloadStorageFileRequest
                            {FileToken = tokenId, FilePosition = position,BlockSize=BlockSize};
                        var token = storageLeaf.ApplyToken();
                        // This loop uses a fixed timeout of 10000, because this overload takes no
                        // timeout parameter.
                        var response = storageLeaf.Send(token, request, 10000);
                        var downloadFileResult = DownloadStorageFileResult.Convert(response);

                        result = HanderDownloadFileResult(downloadFileResult, progress, stream, response);
                    }
                }

                // An existing file at filePath is deleted first, so the File.Move below can take
                // its name.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                File.Move(cacheFilePath, filePath);
                if (progress != null)
                {
                    progress(1);
                }
            }
            catch (Exception ex)
            {
                
                    throw ex;
                
            }
            finally
            {
                storageLeaf.Close();
            }
        }
        
        /// <summary>
        /// Async form of the filePath download. On cancellation it also deletes the temp file in
        /// finally, so an abandoned download does not leave a partial file behind.
        /// </summary>
        public async Task GetFileAsync(FileTokenInfo tokenInfo, string filePath,
            Action<double> progress=null, CancellationTokenSource cancelTokenSource=null)
        {
            var tcp = new TcpCreator(tokenInfo.Url);
            var fileTokenId = tokenInfo.TokenId;
           var storageLeaf = new ClientLeaf(new LeafIdContext(),LeafMode.Normal,tcp);
            // Computed before the try, so the finally below always has a path to clean up. A
            // filePath with no directory part throws here, before the leaf is checked.
            var cacheFilePath = GetCacheFilePath(fileTokenId, filePath);
            try
            {
                if (!storageLeaf.Online)
                    throw  new Exception("storageLeaf is offline for get file async fileToken:"+fileTokenId+",url:"+tcp.Url);
                
                if (FileIsUsing(cacheFilePath))
                {
                    var fileToken = IdHelper.Generate<string>();
                    cacheFilePath = GetCacheFilePath(fileToken, filePath);
                }
                var result = false;
                using (var stream = !File.Exists(cacheFilePath)
                    ? File.Create(cacheFilePath)
                    : File.Open(cacheFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    while (!result)
                    {
                        if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                        {
                            throw new InvalidOperationException("Process canceled");
                        }
                        var position = (int) stream.Length;
                        var request = new DownloadStorageFileRequest
                            {FileToken = fileTokenId, FilePosition = position,BlockSize=BlockSize};
                        var token = storageLeaf.ApplyToken();
                        var response = await storageLeaf.SendAsync(token, request, 10000);
                        var downloadFileResult = DownloadStorageFileResult.Convert(response);

                        result = HanderDownloadFileResult(downloadFileResult, progress, stream, response);
                    }

                }

                // Runs only after the temp file's stream is disposed, which releases the handle
                // that File.Move needs.
                FileHelper.DeleteFile(filePath);
                File.Move(cacheFilePath, filePath);
                 progress?.Invoke(1);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The temp file is removed only when cancellation was requested. Other failures
                // leave it in place, and a later call for the same token resumes from its length.
                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                {
                    FileHelper.DeleteFile(cacheFilePath);
                }
                storageLeaf.Close();
            }
        }
        /// <summary>
        /// Maps a token to "&lt;token&gt;.tmp" beside filePath and creates that directory if
        /// needed. It throws when Path.GetDirectoryName gives null, as it does for a root path.
        /// </summary>
        private string GetCacheFilePath(string fileTokenId, string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (directory == null)
            {
                throw new InvalidOperationException("filePath :" + filePath + " no found directory name");
            }

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            return Path.Combine(directory, fileTokenId + ".tmp");
        }

        /// <summary>
        /// Writes one response block into stream and reports progress. It returns true once the
        /// stream length reaches FileSize and false when more blocks are needed. A missing result
        /// never returns: it throws, using the server's error description when one can be read from
        /// the message.
        /// </summary>
        private bool HanderDownloadFileResult(DownloadStorageFileResult downloadFileResult,
            Action<double> progress, Stream stream,Message result)
        {
            if (downloadFileResult != null)
            {
                BufferSaver.Save(downloadFileResult.FileData, stream);

                // Completion compares total stream length, not bytes in this block. A FileSize of
                // 0 is complete after the first response.
                if (stream.Length >= downloadFileResult.FileSize)
                {
                    if (progress != null)
                    {
                        progress(1);
                    }

                    return true;
                }
                else
                {
                    // Fraction of the file held so far, for example 4194304 / 10485760 = 0.4 after
                    // one block of a 10 MiB file.
                    var value = (double) stream.Length / downloadFileResult.FileSize;
                    Logger.WriteLineInfo(string.Format("HanderDownloadFile percentage:{0}", value));
                    if (progress != null)
                    {
                        progress(value);
                    }
                }
            }
            else
            {
                // The response is not a download result, so it is read as a result message to
                // recover an error description.
                var errorMessage = ResultMessage.Convert(result);
                if (errorMessage != null)
                {
                    var errorResult = ErrorResult.From(errorMessage);
                    if (errorResult != null)
                    {
                        throw new InvalidOperationException(errorResult.Description);
                    }
                }

                throw new InvalidOperationException("Get file failed.");
            }

            return false;
        }

        /// <summary>
        /// Downloads the remaining blocks into cacheFilePath on a leaf the caller already opened,
        /// resuming from the file's length. The caller still owns and closes the leaf.
        /// </summary>
        private async Task<FileBuffer> DownloadFileToSaveTmpFileAsync(string fileToken, Action<double> progress,
            CancellationTokenSource cancelTokenSource,
            string cacheFilePath, ClientLeaf storageLeaf,int timeout=0)
        {
            var isComplete = false;

            using (var stream = !File.Exists(cacheFilePath)
                ? File.Create(cacheFilePath)
                : File.Open(cacheFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                // The loop ends when the handler reports completion. The handler's exceptions, and
                // the cancellation check, end it with a throw instead.
                while (!isComplete)
                {
                    if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                    {
                        throw new InvalidOperationException("Process canceled");
                    }

                    var position = (int) stream.Length;
                    var request = new DownloadStorageFileRequest
                        {FileToken = fileToken, FilePosition = position, BlockSize = BlockSize};
                    var token = storageLeaf.ApplyToken();
                    var response = await storageLeaf.SendAsync(token, request, timeout);
                    var downloadFileResult = DownloadStorageFileResult.Convert(response);
                    isComplete = HanderDownloadFileResult(downloadFileResult, progress, stream, response);
                }
            }

            // The handler has already reported 1 at completion, so progress can receive 1 twice
            // here.
            if (isComplete)
            {
                progress?.Invoke(1);


                return new FileBuffer(cacheFilePath);
            }

            return null;
        }

        /// <summary>
        /// Blocking twin of DownloadFileToSaveTmpFileAsync: the same resume-by-length loop, using
        /// Send with the caller's timeout. The returned FileBuffer points at the temp file.
        /// </summary>
        private FileBuffer DownloadFileToSaveTmpFile(string fileToken, Action<double> progress, CancellationTokenSource
                cancelTokenSource,
            string cacheFilePath, ClientLeaf storageLeaf,int timeout=0)
        {
            var isComplete = false;

            using (var stream = !File.Exists(cacheFilePath)
                ? File.Create(cacheFilePath)
                : File.Open(cacheFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                while (!isComplete)
                {
                    if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                    {
                        throw new InvalidOperationException("Process canceled");
                    }

                    var position = (int) stream.Length;
                    var request = new DownloadStorageFileRequest
                        {FileToken = fileToken, FilePosition = position,BlockSize=BlockSize};
                    var token = storageLeaf.ApplyToken();
                    var response = storageLeaf.Send(token, request,timeout);
                    var downloadFileResult = DownloadStorageFileResult.Convert(response);
                    isComplete = HanderDownloadFileResult(downloadFileResult, progress, stream, response);
                }
            }
            if (progress != null)
            {
                progress(1);
            }

            return  new FileBuffer(cacheFilePath);
        }
  
        /// <summary>
        /// Reports whether the file exists but cannot be opened for exclusive read/write. Any
        /// failure to open, including a permissions error, counts as in use.
        /// </summary>
        private bool FileIsUsing(string fileFullName)
        {
            if (!File.Exists(fileFullName))
            {
                return false;
            }

            FileStream fs = null;
            try
            {
                // FileShare.None fails while any other handle is open. The finally closes this
                // probe handle, so the check itself leaves the file free.
                fs = File.Open(fileFullName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                return false;
            }
            catch (IOException)
            {
                return true;
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Runs the same flow as the cacheFolder overload of GetFile: one first block at offset 0,
        /// returned in memory if that completes the file, otherwise continued into a temp file
        /// under cacheFolder.
        /// </summary>
        public IBuffer GetFile(FileTokenInfo tokenInfo, string cacheFolder, long from,
            long to, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {

            var tcp = new TcpCreator(tokenInfo.Url);
            if (tcp == null)
            {
                throw new Exception("ITcpCreator is null");
            }

            var fileTokenId = tokenInfo.TokenId;
            var storageLeaf = new ClientLeaf(new LeafIdContext(),LeafMode.Normal,tcp);
            try
            {
                if (!storageLeaf.Online)
                    throw  new Exception("storageLeaf is offline for get file fileToken url:"+tokenInfo.Url);
                var isComplete=false;
                byte[] dataTotal;
                using (var memoryStream = new MemoryStream())
                {
                    var position = (int) memoryStream.Position;
                    var request =
                        new DownloadStorageFileRequest { FileToken = fileTokenId, FilePosition = position,BlockSize=BlockSize };
                    var response = storageLeaf.Send(request,timeout);
                    var downloadFileResult = DownloadStorageFileResult.Convert(response);
                   isComplete=   HanderDownloadFileResult(downloadFileResult, progress, memoryStream, response);
                    dataTotal= memoryStream.ToArray();
                }
                if(isComplete)
                {
                    if (progress != null)
                    {
                        progress(1);
                    }


                    return new ByteBuffer(dataTotal);
                }


                if (!string.IsNullOrEmpty(cacheFolder))
                {


                    if (!Directory.Exists(cacheFolder))
                    {
                        
                        Directory.CreateDirectory(cacheFolder);
                    }

                    // The temp file is named after the token, so repeated calls for one token
                    // resume the same file unless another handle holds it.
                    var tmpFilePath =Path.Combine(cacheFolder, fileTokenId+".tmp");
                    if (FileIsUsing(tmpFilePath))
                    {
                        var fileToken = IdHelper.Generate<string>();
                        tmpFilePath = Path.Combine(cacheFolder, fileToken + ".tmp");

                    }

                    if (!File.Exists(tmpFilePath))
                    {

                        using (var fs = File.Create(tmpFilePath))
                        {

                            fs.Write(dataTotal, 0, dataTotal.Length);
                        }
                    }
                  
                    // Returns a FileBuffer over the finished temp file; the file stays in
                    // cacheFolder.
                    return DownloadFileToSaveTmpFile(fileTokenId, progress, cancelTokenSource,tmpFilePath, storageLeaf,timeout);


                }
                else
                {
                    throw new Exception(string.Format("Get File error:cacheFolder is null  FileToken:{0} when Get File large then{1}",
                        fileTokenId, BlockSize));
                }
            }
            catch (Exception ex)
            {
               
                    throw ex;
                
            }
            finally
            {
                storageLeaf.Close();
            }
        }


        /// <summary>
        /// Batch download: each entry's RequestUrl carries its file token; the files are fetched
        /// one after another into their FilePath (tempFolder is not used).
        /// </summary>
        public bool DownloadFiles(string tempFolder, List<ObjectFileInfo> fileList, Action<double> progressCallback)
        {
            // Files are fetched strictly in order. An exception from any GetFile stops the batch
            // and propagates, and the files already downloaded stay in place.
            for (var i = 0; i < fileList.Count; i++)
            {
                GetFile(new FileTokenInfo(fileList[i].RequestUrl), fileList[i].FilePath, isUseCDNNode: true);
                // Progress here is an integer percentage, not a 0 to 1 fraction. With 3 files the
                // callback gets 33, 66 and 100. An empty list makes no calls.
                progressCallback?.Invoke(100 * (i + 1) / fileList.Count);
            }
            return true;
        }

        /// <summary>
        /// Fetches several files in one GetFilesRequest over a leaf the caller supplies, and closes
        /// that leaf in finally. It returns one byte array per file, in the order the response
        /// lists them.
        /// </summary>
        public IEnumerable<byte[]> GetFiles(IList<FileTokenInfo> fileTokenInfos,
            CancellationTokenSource cancelTokenSource = null, ClientLeaf storageLeaf = null)
        {
            try
            {
                var fileTokens = fileTokenInfos.Select(x => x.TokenId);
                var result = new List<byte[]>();

                // storageLeaf is used without a check, so callers must pass an open leaf.
                var token = storageLeaf.ApplyToken();
                using (var request = MessagePool.GetMessage<GetFilesRequest>())
                {
                    request.FileTokens = fileTokens;
                    // All tokens go in a single request with a 5000 timeout, rather than one
                    // request per file.
                    var response = storageLeaf.Send(token, request, 5000);
                    var totalResult = GetFilesSuccess.Convert(response);
                    if (totalResult != null)
                    {
                        // Cancellation stops collection and returns the arrays gathered so far,
                        // not an exception.
                        foreach (var file in totalResult.FileDatas)
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                break;
                            }

                            using (var stream = new MemoryStream())
                            {
                                BufferSaver.Save(file, stream);
                                // A cancel noticed after the copy drops this file as well, so the
                                // result holds only files finished before the request.
                                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                                {
                                    break;
                                }

                                result.Add(stream.ToArray());
                            }
                        }

                        return result;
                    }
                    // The error message is chosen in order: the server's error description, then
                    // its result code, then the response tag.
                    var errorMessage = ResultMessage.Convert(response);
                    if (errorMessage != null)
                    {
                        var errorResult = ErrorResult.From(errorMessage);
                        if (errorResult != null)
                        {
                            throw new InvalidOperationException(errorResult.Description);
                        }

                        throw new InvalidOperationException(string.Format("Get files Failed, code: {0}",
                            errorMessage.ResultCode));
                    }

                    throw new InvalidOperationException(string.Format("Get files Failed, tag: {0}",
                        response.Tag));
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the InvalidOperationExceptions thrown above, is wrapped
                // again, with the full text of the inner exception in the message.
                throw new InvalidOperationException(string.Format("Get files Failed {0}", ex));
            }
            finally
            {
                storageLeaf.Close();
            }
        }

        /// <summary>
        /// Uploads fileData and returns the file token from the service. Data up to 4 MiB goes in
        /// one request without Index or Count; larger data goes as numbered blocks. Cancellation
        /// returns null, a failed block throws, and a failed single upload ends in the "Store file
        /// failed." exception.
        /// </summary>
        public async Task<string> UploadFileAsync(string storageUrl, byte[] fileData, Action<double> progress,
            CancellationTokenSource cancelTokenSource)
        {
            if (string.IsNullOrEmpty(storageUrl))
            {
                throw new Exception("Storage url is empty");
            }

            var tcp = new TcpCreator(storageUrl);
          var storageLeaf = new ClientLeaf(new LeafIdContext(),LeafMode.Normal,tcp);
            try
            {
                using (var stream = new MemoryStream(fileData))
                {
                    // A file of exactly BlockSize bytes still takes this single-request path.
                    if (stream.Length <= BlockSize)
                    {
                        var length = (int) stream.Length;
                        var data = new byte[length];
                        await stream.ReadAsync(data, 0, length);
                        var buffer = new ByteBuffer(data);
                        var file = new StoreFileRequest {FileData = buffer};
                        var token = storageLeaf.ApplyToken();
                        var response =
                            await storageLeaf.SendAsync(token, file,10000);
                        var totalResult = StoreFileSuccess.Convert(response);
                        if (totalResult != null)
                        {
                              progress?.Invoke(1);;
                            return totalResult.FileToken;
                        }
                    }
                    else
                    {
                        // Example: 10485760 bytes gives count 2 full blocks and a 2 MiB remainder,
                        // so totalCount is 3. At exactly 8 MiB, count and totalCount are both 2.
                        var totalSize = (int) stream.Length;
                        var count = totalSize / BlockSize;
                        var totalCount = (totalSize % BlockSize) != 0 ? (count + 1) : count;
                        for (var i = 0; i < count; i++)
                        {
                            // Cancellation is checked before each block and returns null, so
                            // blocks already sent are not undone.
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                return null;
                            }

                            var data = new byte[BlockSize];
                            await stream.ReadAsync(data, 0, BlockSize);
                            var buffer = new ByteBuffer(data);
                            var file = new StoreFileRequest {FileData = buffer, Index = i, Count = totalCount};
                            var token = storageLeaf.ApplyToken();
                            var response = await storageLeaf.SendAsync(token, file, 10000);
                            var totalResult = StoreFileSuccess.Convert(response);
                            if (totalResult == null)
                            {
                                throw new InvalidOperationException("Store file error");
                            }

                               // Progress is the share of blocks sent: 1/3 and then 2/3 in the 10
                               // MiB example.
                               progress?.Invoke(((double) (i + 1))/totalCount);;


                            // True only when the size is an exact multiple of BlockSize and this
                            // is the last full block. The token from that response is then the
                            // result.
                            var over = totalCount == count && i == count - 1;
                            // After the loop this holds the remainder size, for example 2097152 in
                            // the 10 MiB case. It is 0 for an exact multiple.
                            totalSize = totalSize - BlockSize;
                            if (over)
                            {
                                return totalResult.FileToken;
                            }
                        }
                        // The final short block takes the last index, totalCount - 1, and the
                        // token in its response is returned.
                        if (totalSize > 0)
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                return null;
                            }

                            var data = new byte[totalSize];
                            stream.Read(data, 0, totalSize);
                            var buffer = new ByteBuffer(data);
                            var file = new StoreFileRequest
                                {FileData = buffer, Index = totalCount - 1, Count = totalCount};
                            var token = storageLeaf.ApplyToken();
                            var response =
                                await storageLeaf.SendAsync(token, file,10000);
                            var totalResult = StoreFileSuccess.Convert(response);
                            if (totalResult == null)
                            {
                                throw new InvalidOperationException("Store file error");
                            }

                            progress?.Invoke(1);;
                                

                            return totalResult.FileToken;
                        }

                    }


                }
            }
            finally
            {
                storageLeaf.Close();
            }

            // Reached only when the single-request upload's response was not a StoreFileSuccess.
            throw new InvalidOperationException("Store file failed.");
        }


    }
  
}
