/*
 * Uploads, copies, downloads, deletes and lists stored objects over HTTP. Each method builds an
 * HttpRequestMessage and hands it to HttpClientHelper along with a parser for the response.
 * Uploads and downloads first send a HEAD request to learn the stored object's length: an upload
 * is skipped when the sizes already match, and a download learns how many bytes it must fetch.
 * Downloads go through Downloading, which fetches 2 MiB ranged GETs via DoHttpRequest into a
 * MemoryStream or a "<path>.tmp" file, then renames the temp file once its length matches. Batch
 * methods fill a ConcurrentQueue of QueueRequestEntity items for
 * HttpClientHelper.ExecuteRequestQueue, which calls back into a per-item completion method.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    /// <summary>
    /// Implements IObjectStorage. Its only instance field is the user agent, so separate calls
    /// share no per-instance transfer state.
    /// </summary>
    public class ObjectStorage : IObjectStorage
    {
        /// <summary>
        /// Most public methods throw when this is null. DeleteFile and SearchFiles also read
        /// ProductName and Version from it for their User-Agent header, while the upload methods
        /// take their own ProductInfoHeaderValue instead.
        /// </summary>
        private ObjectUserAgent _objectUserAgent;

        /// <summary>
        /// Target size of each ranged GET in the whole-object download loop: 1024*1024*2 =
        /// 2,097,152 bytes. For a 5,000,000-byte object the range ends step through 2,097,152,
        /// 4,194,304 and then 5,000,000.
        /// </summary>
        private const int chunkSize = 1024*1024*2;

        /// <summary>
        /// A null agent is accepted here, but it makes the upload, download and delete methods
        /// throw when they are called.
        /// </summary>
        public ObjectStorage(ObjectUserAgent objectUserAgent)
        {
            _objectUserAgent = objectUserAgent;
        }

        /// <summary>
        /// Uploads an in-memory buffer with PUT. It first asks via HEAD for the stored length and
        /// returns true without uploading when that length equals fileData.Length. Null or empty
        /// data throws rather than returning false, unlike the path-based overload, and a failed
        /// HEAD is only logged, so the PUT still goes ahead.
        /// </summary>
        public bool UploadFile(byte[] fileData, MediaTypeHeaderValue mediaTypeHeaderValue, string requestUrl, Dictionary<string, string> heads,
            ProductInfoHeaderValue productInfoHeader, Action<double> progressCallback = null, System.Threading.CancellationTokenSource cancelTokenSource = null)
        {
            if (fileData == null || fileData.Length == 0)
            {
                throw new Exception("FileData is empty");
            }
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }

            long fileLength = 0;

            using (HttpRequestMessage httpRequestHead = new HttpRequestMessage())
            {
                try
                {
                    httpRequestHead.RequestUri = new Uri(requestUrl);
                    httpRequestHead.Method = HttpMethod.Head;
                    // The false argument sits in the same position that Downloading fills with its
                    // isKeepAlive flag, and cancelTokenSource is passed on so this HEAD can be
                    // cancelled too.
                    fileLength = HttpClientHelper.ExecuteRequest(httpRequestHead, HttpClientHelper.GetLengthResult, false, cancelTokenSource);

                    // Only lengths are compared: a 1,024-byte buffer and a stored object reporting
                    // 1,024 bytes end the call with true and no PUT.
                    if (fileData.Length == fileLength)
                    {
                        return true;
                    }

                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Get file head error {0}", ex));
                }
            }

            using (HttpRequestMessage httpRequest = new HttpRequestMessage())
            {
                using (UploadContent content = new UploadContent(fileData, mediaTypeHeaderValue))
                {
                    // The handler is attached on every call but forwards progress only when the
                    // caller supplied a callback.
                    content.ProgressChanged += (sender, progress) =>
                    {
                        if (progressCallback != null)
                        {
                            progressCallback(progress);
                        }
                    };

                    httpRequest.RequestUri = new Uri(requestUrl);
                    httpRequest.Method = HttpMethod.Put;
                    httpRequest.Content = content;
                    if (productInfoHeader != null)
                    {
                        httpRequest.Headers.UserAgent.Add(productInfoHeader);
                    }

                    // Caller headers go through TryAddWithoutValidation, so a header the
                    // collection rejects is skipped without an exception. The dictionary is
                    // enumerated directly, so heads must not be null.
                    foreach (var item in heads)
                    {
                        httpRequest.Headers.TryAddWithoutValidation(item.Key, item.Value);
                    }

                    // GetBooleanResult turns the PUT response into the return value. Unlike the
                    // HEAD step, exceptions from this call are not caught in this method.
                    return HttpClientHelper.ExecuteRequest(httpRequest, HttpClientHelper.GetBooleanResult, false, cancelTokenSource);
                }
            }
        }

        /// <summary>
        /// Server-side copy: sends a bodyless PUT to the destination URL with the source URL in the
        /// "x-cos-copy-source" header, plus the caller's headers. It uses the single-argument
        /// ExecuteRequest overload and performs no user-agent check.
        /// </summary>
        public bool CopyFile(string destinationUrl, string sourceFileUrl, Dictionary<string, string> heads)
        {
            bool copySuccess = false;
            using (HttpRequestMessage httpRequest = new HttpRequestMessage())
            {
                httpRequest.RequestUri = new Uri(destinationUrl);
                httpRequest.Method = HttpMethod.Put;
                httpRequest.Headers.TryAddWithoutValidation("x-cos-copy-source", sourceFileUrl);
                foreach (var item in heads)
                {
                    httpRequest.Headers.TryAddWithoutValidation(item.Key, item.Value);
                }

                copySuccess = HttpClientHelper.ExecuteRequest(httpRequest);
            }

            return copySuccess;
        }

        /// <summary>
        /// Uploads a file from disk. An empty filePath or requestUrl is logged and returns false
        /// instead of throwing. Every exception raised after the HEAD step is caught by the inner
        /// try and also becomes false.
        /// </summary>
        public bool UploadFile(string filePath, string mimeType, string requestUrl, Dictionary<string, string> heads, ProductInfoHeaderValue productInfoHeader
            , Action<double> progressCallback = null)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                Logger.WriteLineError("filePath can't be empty");
                return false;
            }
            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return false;
            }
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }

            long fileLength = 0;

            using (HttpRequestMessage httpRequestHead = new HttpRequestMessage())
            {
                try
                {
                    httpRequestHead.RequestUri = new Uri(requestUrl);
                    httpRequestHead.Method = HttpMethod.Head;
                    // If HEAD fails, fileLength stays 0, and that 0 is what CompareFileSizes
                    // receives below.
                    fileLength = HttpClientHelper.ExecuteRequest(httpRequestHead, HttpClientHelper.GetLengthResult);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Get file head error {0}", ex));
                }
            }

            using (HttpRequestMessage httpRequest = new HttpRequestMessage())
            {
                using (UploadContent content = new UploadContent(filePath))
                {
                    try
                    {
                        // CompareFileSizes receives the stored length, and a true result returns
                        // before the content type is parsed or any PUT is sent.
                        if (content.CompareFileSizes(fileLength))
                        {
                            return true;
                        }

                        content.ProgressChanged += (sender, progress) =>
                        {
                            if (progressCallback != null)
                            {
                                progressCallback(progress);
                            }
                        };
                        // An invalid mimeType makes MediaTypeHeaderValue.Parse throw here, and the
                        // catch below turns that into a false result.
                        content.Headers.ContentType = MediaTypeHeaderValue.Parse(mimeType);
                        httpRequest.RequestUri = new Uri(requestUrl);
                        httpRequest.Method = HttpMethod.Put;
                        httpRequest.Content = content;
                        if (productInfoHeader != null)
                        {
                            httpRequest.Headers.UserAgent.Add(productInfoHeader);
                        }

                        foreach (var item in heads)
                        {
                            httpRequest.Headers.TryAddWithoutValidation(item.Key, item.Value);
                        }

                        return HttpClientHelper.ExecuteRequest(httpRequest, HttpClientHelper.GetBooleanResult);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format("{0}", ex));
                        return false;
                    }
                    finally
                    {
                        content.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Queues one PUT per list entry, skipping null entries and paths that do not exist on
        /// disk, and runs them through ExecuteRequestQueue. QueueIndex counts only the queued files
        /// while QueueCount is the full list size: with four entries of which one is missing, the
        /// queued indices are 1 to 3 out of 4.
        /// </summary>
        public bool UploadFiles(List<ObjectFileInfo> uFileInfos, Dictionary<string, string> heads, ProductInfoHeaderValue productInfoHeader)
        {
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }
            ConcurrentQueue<QueueRequestEntity> queueItems = new ConcurrentQueue<QueueRequestEntity>();
            int index = 1;
            foreach (var uFileInfo in uFileInfos)
            {
                if (uFileInfo == null)
                {
                    continue;
                }
                if (!File.Exists(uFileInfo.FilePath))
                {
                    continue;
                }

                long fileLength = 0;
                using (HttpRequestMessage httpRequestHead = new HttpRequestMessage())
                {
                    try
                    {
                        httpRequestHead.RequestUri = new Uri(uFileInfo.RequestUrl);
                        httpRequestHead.Method = HttpMethod.Head;
                        fileLength = HttpClientHelper.ExecuteRequest(httpRequestHead, HttpClientHelper.GetLengthResult);
                        // FileLength is written only when HEAD succeeds, so a failed HEAD leaves
                        // whatever value the ObjectFileInfo already held.
                        uFileInfo.FileLength = fileLength;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format("Get file head error {0}", ex));
                    }
                }

                // This request is not wrapped in using, because it must outlive the loop iteration
                // inside the queued item.
                HttpRequestMessage httpRequest = new HttpRequestMessage();

                httpRequest.RequestUri = new Uri(uFileInfo.RequestUrl);
                httpRequest.Method = HttpMethod.Put;
                if (productInfoHeader != null)
                {
                    httpRequest.Headers.UserAgent.Add(productInfoHeader);
                }

                foreach (var item in heads)
                {
                    httpRequest.Headers.TryAddWithoutValidation(item.Key, item.Value);
                }

                // Headers.Add validates its value, unlike the TryAddWithoutValidation calls above,
                // so an Authorization value it rejects throws here and stops the whole batch
                // before anything is sent.
                httpRequest.Headers.Add("Authorization", uFileInfo.Authorization);
                queueItems.Enqueue(new QueueRequestEntity()
                {
                    FileInfo = uFileInfo,
                    QueueCount = uFileInfos.Count,
                    QueueIndex = index,
                    Request = httpRequest,
                    CompleteWorker = UploadFileCallback
                });
                index++;
            }
            return HttpClientHelper.ExecuteRequestQueue(queueItems);
        }

        /// <summary>
        /// Batch progress on a 0-100 scale using integer division: item 2 of 3 reports (100*2)/3 =
        /// 66. DoHttpRequest, by contrast, reports 0-1 fractions.
        /// </summary>
        private void UploadFileCallback(QueueWorkItem queueWorkItem)
        {
            if (queueWorkItem.ProgressCallback != null)
            {
                queueWorkItem.ProgressCallback((100 * queueWorkItem.QueueIndex) / queueWorkItem.QueueCount);
            }
        }

        /// <summary>
        /// Downloads a byte range into memory and returns it, or an empty array on failure. The
        /// HEAD call here is not wrapped in try, so any exception from it leaves this method.
        /// </summary>
        public byte[] GetFile(string requestUrl, long from, long to, Action<double> progressCallback = null)
        {
            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return new byte[0];
            }
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }

            using (HttpRequestMessage httpRequestHead = new HttpRequestMessage())
            {
                httpRequestHead.RequestUri = new Uri(requestUrl);
                httpRequestHead.Method = HttpMethod.Head;
                // The HEAD length is the total size that Downloading clamps the range's end to. A
                // range download succeeds only if the buffer holds the whole clamped range.
                long fileLength = HttpClientHelper.ExecuteRequest(httpRequestHead, HttpClientHelper.GetLengthResult);

                using (MemoryStream fileStream = new MemoryStream())
                {
                    // filePath is null, which Downloading accepts only because the stream is a
                    // MemoryStream. The null path also keeps Downloading from attempting a
                    // temp-file rename.
                    if (Downloading(requestUrl, null, fileStream, fileLength, from, to, true, progressCallback))
                    {
                        // MemoryStream.ToArray still works after the stream is closed, which
                        // matters because Downloading always closes it.
                        return fileStream.ToArray();
                    }
                    else
                    {
                        return new byte[0];
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the range overload, but from and to are -1, which selects Downloading's
        /// chunked loop over the whole object.
        /// </summary>
        public byte[] GetFile(string requestUrl, Action<double> progressCallback = null)
        {
            Logger.WriteLineInfo("ObjectStroage Get file buffer with file token:" + requestUrl);
            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return new byte[0];
            }
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }

            using (HttpRequestMessage httpRequestHead = new HttpRequestMessage())
            {
                httpRequestHead.RequestUri = new Uri(requestUrl);
                httpRequestHead.Method = HttpMethod.Head;
                long fileLength = HttpClientHelper.ExecuteRequest(httpRequestHead, HttpClientHelper.GetLengthResult);

                using (MemoryStream fileStream = new MemoryStream())
                {
                    if (Downloading(requestUrl, null, fileStream, fileLength, -1, -1, true, progressCallback))
                    {
                        Logger.WriteLineInfo("Downloading success with file token:" + requestUrl);
                        return fileStream.ToArray();
                    }
                    else
                    {
                        Logger.WriteLineInfo("Downloading done with file token:" + requestUrl);
                        return new byte[0];
                    }
                }
            }
        }
        /// <summary>
        /// Downloads a range into filePath through "&lt;filePath&gt;.tmp". An existing target
        /// written within the last hour counts as done without any length check, and an older one
        /// is deleted. A temp file younger than an hour is reopened with OpenOrCreate so its bytes
        /// are kept; an older one is deleted and CreateNew is used.
        /// </summary>
        public bool DownloadFile(string filePath, string requestUrl, long from, long to, Action<double> progressCallback = null)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                Logger.WriteLineError("filePath can't be empty");
                return false;
            }
            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return false;
            }
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new Exception("File path is empty");
            }
            using (HttpRequestMessage httpRequestHead = new HttpRequestMessage())
            {
                httpRequestHead.RequestUri = new Uri(requestUrl);
                httpRequestHead.Method = HttpMethod.Head;
                long fileLength = HttpClientHelper.ExecuteRequest(httpRequestHead, HttpClientHelper.GetLengthResult);

                // Creating the parent directory first lets the FileStream below open the temp file
                // in a folder that did not exist before.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                FileMode fileMode = FileMode.CreateNew;

                if (File.Exists(filePath))
                {
                    FileInfo fi = new FileInfo(filePath);
                    var offset = DateTime.UtcNow - fi.LastWriteTimeUtc;
                    // Example: a file last written 30 minutes ago gives TotalHours 0.5 and returns
                    // true; one written 90 minutes ago gives 1.5 and is deleted.
                    if (offset.TotalHours <= 1)
                    {
                        if(progressCallback != null)
                        {
                            // This early exit reports 1.0, the same full value Downloading reports
                            // when it succeeds.
                            progressCallback(1.0);
                        }
                        return true;
                    }
                    else
                    {
                        File.Delete(filePath);
                    }
                }

                string fileTemp = filePath + ".tmp";

                if (File.Exists(fileTemp))
                {
                    FileInfo fi = new FileInfo(fileTemp);
                    var offset = DateTime.UtcNow - fi.LastWriteTimeUtc;
                    if (offset.TotalHours <= 1)
                    {
                        fileMode = FileMode.OpenOrCreate;
                    }
                    else
                    {
                        File.Delete(fileTemp);
                    }
                }

                // FileShare.ReadWrite lets other handles open the temp file while this stream
                // writes to it.
                using (FileStream fileStream = new FileStream(fileTemp, fileMode, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    // A zero HEAD length returns false, but only after the temp file has already
                    // been opened or created.
                    if (fileLength == 0)
                    {
                        return false;
                    }

                    // The temp file already holds the full length. In this case it is renamed
                    // to filePath.
                    if (fileStream.Length == fileLength)
                    {
                        fileStream.Close();
                        File.Move(fileTemp, filePath);
                        if(progressCallback != null)
                        {
                            progressCallback(100);
                        }
                        return true;
                    }
                    // Downloading appends to the stream, closes it in every case, and on success
                    // moves "<filePath>.tmp" to filePath.
                    return Downloading(requestUrl, filePath, fileStream, fileLength, from, to, true, progressCallback);
                }
            }
        }
        /// <summary>
        /// Downloads a whole object into filePath. An existing target is kept only when its length
        /// equals the HEAD length and it is at most an hour old; otherwise it is deleted. Any
        /// leftover temp file is always deleted, so every attempt starts from byte 0, and a failed
        /// attempt removes its partial temp file. cancelTokenSource reaches each ranged request.
        /// </summary>
        public bool DownloadFile(string filePath, string requestUrl, Action<double> progressCallback = null,
            System.Threading.CancellationTokenSource cancelTokenSource = null)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                Logger.WriteLineError("filePath can't be empty");
                return false;
            }
            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return false;
            }
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new Exception("File path is empty");
            }
            using (HttpRequestMessage httpRequestHead = new HttpRequestMessage())
            {
                httpRequestHead.RequestUri = new Uri(requestUrl);
                httpRequestHead.Method = HttpMethod.Head;
                long fileLength = HttpClientHelper.ExecuteRequest(httpRequestHead, HttpClientHelper.GetLengthResult);

                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                FileMode fileMode = FileMode.CreateNew;

                if (File.Exists(filePath))
                {
                    FileInfo fi = new FileInfo(filePath);
                    // Example: stored 10,000 bytes and a local file of 10,000 bytes written 20
                    // minutes ago returns true with no GET. A local file of 9,000 bytes, or one
                    // two hours old, is deleted and downloaded again.
                    if(fi.Length == fileLength)
                    {
                        var offset = DateTime.UtcNow - fi.LastWriteTimeUtc;
                        if (offset.TotalHours <= 1)
                        {
                            if (progressCallback != null)
                            {
                                progressCallback(1);
                            }
                            return true;
                        }
                    }

                    File.Delete(filePath);
                }

                string fileTemp = filePath + ".tmp";

                if (File.Exists(fileTemp))
                {
                    Logger.WriteLineInfo("Delete the temp file when the temp file " + fileTemp + " already exist");
                    File.Delete(fileTemp);
                }

                // Checking zero length before the FileStream is opened means a failed HEAD leaves
                // no empty temp file behind.
                if (fileLength == 0)
                {
                    Logger.WriteLineWarn("file length is empty, token:" + requestUrl);
                    return false;
                }

                bool result = false;
                using (FileStream fileStream = new FileStream(fileTemp, fileMode, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    result = Downloading(requestUrl, filePath, fileStream, fileLength, -1, -1, true, progressCallback
                        , cancelTokenSource);
                    // Disposing on failure releases the handle so the File.Delete below can remove
                    // the temp file. The later Dispose from using then has nothing left to do.
                    if (!result)
                    {
                        fileStream.Dispose();
                    }
                }
                if (!result && File.Exists(fileTemp))
                {
                    Logger.WriteLineInfo("Delete the temp file when failed " + fileTemp);
                    File.Delete(fileTemp);
                }
                return result;
            }
        }

        /// <summary>
        /// Queues one HEAD request per file. The actual download happens in DownloadFileCallback,
        /// once the queue delivers each HEAD response to it.
        /// </summary>
        public bool DownloadFiles(List<ObjectFileInfo> uFileInfos, Action<double> progressCallback = null)
        {
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }
            ConcurrentQueue<QueueRequestEntity> queueItems = new ConcurrentQueue<QueueRequestEntity>();
            int index = 1;
            foreach (var uFileInfo in uFileInfos)
            {
                HttpRequestMessage httpRequest = new HttpRequestMessage();
                httpRequest.RequestUri = new Uri(uFileInfo.RequestUrl);
                httpRequest.Method = HttpMethod.Head;

                queueItems.Enqueue(new QueueRequestEntity()
                {
                    FileInfo = uFileInfo,
                    QueueCount = uFileInfos.Count,
                    QueueIndex = index,
                    ProgressCallback = progressCallback,
                    Request = httpRequest,
                    CompleteWorker = DownloadFileCallback
                });
                index++;
            }
            return HttpClientHelper.ExecuteRequestQueue(queueItems);
        }

        /// <summary>
        /// Runs per completed HEAD item. It reads the length from the response and reuses a final
        /// file that matches in length and is at most an hour old. Otherwise it resumes a temp file
        /// younger than an hour, or downloads afresh with isKeepAlive false and no per-chunk
        /// progress. A null response skips the item without reporting progress.
        /// </summary>
        private void DownloadFileCallback(QueueWorkItem queueWorkItem)
        {
            if (queueWorkItem.Response == null)
            {
                return;
            }
            long fileLength = HttpClientHelper.GetLengthResult(queueWorkItem.Response);

            string fileDirectory = Path.GetDirectoryName(queueWorkItem.FileInfo.FilePath);
            if (!Directory.Exists(fileDirectory))
            {
                Directory.CreateDirectory(fileDirectory);
            }

            FileMode fileMode = FileMode.CreateNew;
            if (File.Exists(queueWorkItem.FileInfo.FilePath))
            {
                FileInfo fi = new FileInfo(queueWorkItem.FileInfo.FilePath);
                if (fi.Length == fileLength)
                {
                    var offset = DateTime.UtcNow - fi.LastWriteTimeUtc;
                    if (offset.TotalHours <= 1)
                    {
                        if (queueWorkItem.ProgressCallback != null)
                        {
                            // Batch-level progress: item 3 of 4 reports (100*3)/4 = 75.
                            queueWorkItem.ProgressCallback((100 * queueWorkItem.QueueIndex) / queueWorkItem.QueueCount);
                        }
                        return;
                    }
                }
                File.Delete(queueWorkItem.FileInfo.FilePath);
            }


            string fileTemp = queueWorkItem.FileInfo.FilePath + ".tmp";

            if (File.Exists(fileTemp))
            {
                FileInfo fi = new FileInfo(fileTemp);
                var offset = DateTime.UtcNow - fi.LastWriteTimeUtc;
                if (offset.TotalHours <= 1)
                {
                    fileMode = FileMode.OpenOrCreate;
                }
                else
                {
                    File.Delete(fileTemp);
                }
            }

            using (FileStream fileStream = new FileStream(fileTemp, fileMode, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                // The temp file is already complete. It is renamed and progress is reported.
                if (fileStream.Length == fileLength)
                {
                    fileStream.Close();
                    File.Move(fileTemp, queueWorkItem.FileInfo.FilePath);
                    if (queueWorkItem.ProgressCallback != null)
                    {
                        queueWorkItem.ProgressCallback((100 * queueWorkItem.QueueIndex) / queueWorkItem.QueueCount);
                    }
                }
                else
                {
                    if (Downloading(queueWorkItem.FileInfo.RequestUrl, queueWorkItem.FileInfo.FilePath, fileStream, fileLength
                        , -1, -1, false))
                    {
                        if (queueWorkItem.ProgressCallback != null)
                        {
                            queueWorkItem.ProgressCallback((100 * queueWorkItem.QueueIndex) / queueWorkItem.QueueCount);
                        }
                    }
                    else
                    {
                        // With HttpClientHelper.IsFinalAgreement set, a failed download throws
                        // from the callback. Otherwise the item ends with neither progress nor an
                        // error.
                        if (HttpClientHelper.IsFinalAgreement)
                        {
                            throw new Exception("Download fail");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills fileStream from requestUrl and returns true only when the stream's final length
        /// matches the expected size. With from and to both -1 it loops over chunkSize ranges
        /// starting at the stream's current length, which is how a reopened temp file resumes.
        /// Otherwise it requests the single range [from, to], making at most two attempts. The
        /// stream is closed in finally on every path.
        /// </summary>
        private bool Downloading(string requestUrl, string filePath, Stream fileStream, long fileSize, long from = -1, long to = -1
            , bool isKeepAlive = false, Action<double> progressCallback = null, System.Threading.CancellationTokenSource cancelTokenSource = null)
        {
            bool result = false;
            if (fileStream == null)
            {
                Logger.WriteLineError("fileStream can't be null");
                return false;
            }
            // An empty filePath is allowed only for memory streams, because only file downloads
            // need the temp-file rename at the end.
            if (string.IsNullOrWhiteSpace(filePath) && !(fileStream is MemoryStream))
            {
                Logger.WriteLineError("filePath can't be empty");
                return false;
            }
            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return false;
            }
            try
            {
                if (from == -1 && to == -1)
                {
                    // A freshly opened stream sits at position 0, so this seek lands at the end,
                    // and new chunks are appended after any bytes kept from an earlier attempt.
                    fileStream.Seek(fileStream.Length, SeekOrigin.Current);
                    int fileIndex = (int)fileStream.Length;
                    while (true)
                    {
                        if (fileStream.Length >= fileSize)
                        {
                            break;
                        }

                        // Example: with 4,194,304 bytes already held of a 5,000,000-byte object,
                        // 4,194,304 + 2,097,152 exceeds the size, so the range end becomes
                        // 5,000,000.
                        long newLengthForLoop = GetNewLength(fileStream.Length, chunkSize, fileSize);

                        if (!DoHttpRequest(requestUrl, fileStream, fileStream.Length, newLengthForLoop, fileIndex, fileSize
                            , isKeepAlive, progressCallback, cancelTokenSource))
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                Logger.WriteLineError("Download failed " + filePath + " with code position 1");
                                return false;
                            }
                            else
                            {
                                // Without cancellation, a failed chunk ends the loop instead of
                                // retrying it, and the length check below then reports the
                                // failure.
                                break;
                            }
                        }

                        fileIndex += chunkSize;
                    }
                }
                else
                {
                    // Range mode allows two attempts. A cancellation seen after either a failed or
                    // a successful request returns false at once.
                    int tryCount = 0;
                    do
                    {
                        if (!DoHttpRequest(requestUrl, fileStream, from, to, fileSize, fileSize
                            , isKeepAlive, progressCallback, cancelTokenSource))
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                Logger.WriteLineError("Download failed " + filePath + " with code position 2");
                                return false;
                            }
                            else
                            {
                                tryCount++;
                            }
                        }
                        else
                        {
                            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                            {
                                Logger.WriteLineError("Download failed " + filePath + " with code position 3");
                                return false;
                            }
                            else
                            {
                                break;
                            }
                        }
                    } while (tryCount < 2);
                }

                // Success is defined only by the stream reaching the full object size, or for a range
                // its size up to the object's end, and not by individual requests succeeding.
                if (fileStream.Length == (from == -1 && to == -1 ? fileSize : Math.Min(to, fileSize) - from))
                {
                    result = true;
                    if (progressCallback != null)
                    {
                        progressCallback(1);
                    }
                    if (!string.IsNullOrWhiteSpace(filePath))
                    {
                        fileStream.Close();
                        // The temp name is rebuilt from filePath, so this relies on the caller
                        // having opened exactly "<filePath>.tmp".
                        File.Move(filePath + ".tmp", filePath);
                        Logger.WriteLineInfo("download success, file token:" + requestUrl);
                    }
                }
                else
                {
                    Logger.WriteLineError("Download failed since file stream length not equal with filesize" +
                        string.Format("the stream length is {0}, the file size is {1}", fileStream?.Length, fileSize));
                }
            }
            catch (Exception ex)
            {
                // Whether an exception is swallowed, returning false, or rethrown is decided by
                // the shared HttpClientHelper.IsFinalAgreement flag.
                if (!HttpClientHelper.IsFinalAgreement)
                {
                    Logger.WriteLineError(string.Format("Downloding ufile error {0}", ex));
                }
                else
                {
                    Logger.WriteLineError(string.Format("Throw the downloading exception {0}", ex));
                    throw ex;
                }
            }
            finally
            {
                // On the success path with a filePath the stream was already closed above. Closing
                // an already closed stream again does nothing.
                fileStream.Close();
            }

            return result;
        }

        /// <summary>
        /// Sends one GET with a Range header and appends the bytes returned by a single Read to
        /// fileStream. It then reports progress as stream length divided by fileSize, a 0-1
        /// fraction. It returns false for a null stream, an empty URL, a null response stream or
        /// any exception, and logs the exception as a warning.
        /// </summary>
        private bool DoHttpRequest(string requestUrl, Stream fileStream, long rangeFrom, long rangeTo, long fileIndex, long fileSize
            , bool isKeepAlive, Action<double> progressCallback, System.Threading.CancellationTokenSource cancelTokenSource = null)
        {
            if (fileStream == null)
            {
                Logger.WriteLineError("fileStream can't be null");
                return false;
            }

            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return false;
            }
            try
            {
                using (HttpRequestMessage httpRequest = new HttpRequestMessage())
                {
                    httpRequest.RequestUri = new Uri(requestUrl);
                    httpRequest.Method = HttpMethod.Get;

                    // The end is clamped to the object size. Range mode can pass a caller's to
                    // beyond it, for example 6,291,456 for a 5,000,000-byte object becomes
                    // 5,000,000.
                    if (rangeTo > fileSize)
                    {
                        rangeTo = fileSize;
                    }

                    // RangeHeaderValue(from, to) is sent as "bytes=from-to".
                    httpRequest.Headers.Range = new RangeHeaderValue(rangeFrom, rangeTo);

                    using (Stream returnStream = HttpClientHelper.ExecuteRequest(httpRequest, HttpClientHelper.GetStreamResult, isKeepAlive
                        , cancelTokenSource))
                    {
                        if (returnStream == null)
                        {
                            return false;
                        }
                        // The buffer is sized rangeTo - rangeFrom, so the range 0 to 2,097,152
                        // allocates 2,097,152 bytes. Only readComplete bytes, the count this
                        // single Read call returned, reach fileStream.
                        long readLength = rangeTo - rangeFrom;
                        byte[] inData = new byte[readLength];
                        int readComplete = returnStream.Read(inData, 0, (int)readLength);
                        fileStream.Write(inData, 0, readComplete);
                        fileIndex = fileStream.Length;

                        // Example: 2,097,152 bytes held of 5,000,000 gives a progress of about
                        // 0.419.
                        double progress = (double)fileIndex / fileSize;

                        if (progressCallback != null)
                        {
                            progressCallback(progress);
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineWarn(string.Format("Download fail, {0}, {1}", requestUrl, ex));
                return false;
            }
        }

        /// <summary>
        /// Returns streamLength + chunkSize capped at fileSize. For example, 0 + 2,097,152 of
        /// 1,000,000 returns 1,000,000.
        /// </summary>
        private long GetNewLength(long streamLength, long chunkSize, long fileSize)
        {
            long newLength = streamLength + chunkSize;

            if (newLength > fileSize)
            {
                return fileSize;
            }
            else
            {
                return newLength;
            }
        }

        /// <summary>
        /// Sends a DELETE with this instance's user agent and the given Authorization, returning
        /// GetBooleanResult's verdict. Empty inputs return false with a log, while a null user
        /// agent throws.
        /// </summary>
        public bool DeleteFile(string requestUrl, string authorization)
        {
            if (string.IsNullOrWhiteSpace(authorization))
            {
                Logger.WriteLineError("authorization can't be empty");
                return false;
            }
            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return false;
            }
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }

            using (HttpRequestMessage httpRequest = new HttpRequestMessage())
            {
                httpRequest.RequestUri = new Uri(requestUrl);
                httpRequest.Method = HttpMethod.Delete;
                httpRequest.Headers.UserAgent.Add(new ProductInfoHeaderValue(_objectUserAgent.ProductName, _objectUserAgent.Version));
                httpRequest.Headers.TryAddWithoutValidation("Authorization", authorization);

                return HttpClientHelper.ExecuteRequest(httpRequest, HttpClientHelper.GetBooleanResult);
            }
        }

        /// <summary>
        /// Sends a GET and parses the JSON body into ObjectFileItemList. Empty inputs return null.
        /// Authorization goes through Headers.Add, which validates the value.
        /// </summary>
        public ObjectFileItemList SearchFiles(string requestUrl, string authorization)
        {
            if (string.IsNullOrWhiteSpace(authorization))
            {
                Logger.WriteLineError("authorization can't be empty");
                return null;
            }
            if (string.IsNullOrWhiteSpace(requestUrl))
            {
                Logger.WriteLineError("requestUrl can't be empty");
                return null;
            }

            using (HttpRequestMessage httpRequest = new HttpRequestMessage())
            {
                httpRequest.RequestUri = new Uri(requestUrl);
                httpRequest.Method = HttpMethod.Get;
                httpRequest.Headers.UserAgent.Add(new ProductInfoHeaderValue(_objectUserAgent.ProductName, _objectUserAgent.Version));
                httpRequest.Headers.Add("Authorization", authorization);

                return HttpClientHelper.ExecuteRequest(httpRequest, HttpClientHelper.GetJsonDataResult<ObjectFileItemList>);
            }
        }

        /// <summary>
        /// Queues one DELETE per entry, each carrying its own Authorization, and runs them through
        /// ExecuteRequestQueue. DeleteFileCallback reports batch progress as each item completes.
        /// </summary>
        public bool DeleteFiles(List<ObjectFileInfo> uFileInfos, Action<double> progressCallback = null)
        {
            if (_objectUserAgent == null)
            {
                throw new Exception("UFileConfig not set");
            }
            ConcurrentQueue<QueueRequestEntity> queueItems = new ConcurrentQueue<QueueRequestEntity>();
            int index = 1;
            foreach (var uFileInfo in uFileInfos)
            {
                HttpRequestMessage httpRequest = new HttpRequestMessage();
                httpRequest.RequestUri = new Uri(uFileInfo.RequestUrl);
                httpRequest.Method = HttpMethod.Delete;
                httpRequest.Headers.Add("Authorization", uFileInfo.Authorization);
                queueItems.Enqueue(new QueueRequestEntity()
                {
                    FileInfo = uFileInfo,
                    QueueCount = uFileInfos.Count,
                    QueueIndex = index,
                    ProgressCallback = progressCallback,
                    Request = httpRequest,
                    CompleteWorker = DeleteFileCallback
                });
                index++;
            }
            return HttpClientHelper.ExecuteRequestQueue(queueItems);
        }

        /// <summary>
        /// Reports 100*index/count with integer division, so item 1 of 3 reports 33.
        /// </summary>
        private void DeleteFileCallback(QueueWorkItem queueWorkItem)
        {
            if (queueWorkItem.ProgressCallback != null)
            {
                queueWorkItem.ProgressCallback((100 * queueWorkItem.QueueIndex) / queueWorkItem.QueueCount);
            }
        }

        /// <summary>
        /// Returns the HEAD length. Any exception is logged and yields 0, so a 0 result can mean
        /// either an empty object or a failed request.
        /// </summary>
        public long GetFileLength(string requestUrl)
        {
            using (HttpRequestMessage httpRequestHead = new HttpRequestMessage())
            {
                try
                {
                    httpRequestHead.RequestUri = new Uri(requestUrl);
                    httpRequestHead.Method = HttpMethod.Head;
                    return HttpClientHelper.ExecuteRequest(httpRequestHead, HttpClientHelper.GetLengthResult);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Get file head error {0}", ex));
                }
            }

            return 0;
        }
    }
    /// <summary>
    /// Holds one shared ObjectStorage, built during type initialization with a fixed user-agent
    /// product name and version. The private constructor prevents instances of this holder.
    /// </summary>
    public class ObjectStorageSingle
    {
        /// <summary>
        /// The auto-property initializer runs once, so every caller of Instance shares the same
        /// object.
        /// </summary>
        public static ObjectStorage Instance { get; } = new ObjectStorage(new ObjectUserAgent("UCloudCSharp", "1.0.2"));

        private ObjectStorageSingle()
        {
        }
    }

    /// <summary>
    /// An immutable name-and-version pair. DeleteFile and SearchFiles turn it into a
    /// ProductInfoHeaderValue for the User-Agent header.
    /// </summary>
    public class ObjectUserAgent
    {
        public string ProductName { get; }
        public string Version { get; }

        public ObjectUserAgent(string productName, string version)
        {
            ProductName = productName;
            Version = version;
        }
    }

    /// <summary>
    /// Bookkeeping for queued batch items. QueueIndex starts at 1 and QueueCount is the batch list
    /// size. The completion callbacks in ObjectStorage combine them into 100*index/count progress
    /// passed to ProgressCallback, and read file paths and URLs from FileInfo.
    /// </summary>
    public class QueueRequestBase
    {
        public int QueueCount { get; set; }
        public int QueueIndex { get; set; }
        public Action<double> ProgressCallback { get; set; }
        public ObjectFileInfo FileInfo { get; set; }
    }


}
