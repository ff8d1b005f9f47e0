/*
 * Routes downloads to a backend chosen by the storage type in each file token, and for segmented
 * files it fetches the parts in parallel and joins them into one file. Each public method parses
 * the token into a FileTokenInfo, looks up the IDownloader registered for its StorageType in the
 * static table, and delegates to it. Most methods wrap this in a try/catch that logs the exception
 * and returns null, false or nothing. GetLargeFile downloads the segments next to the target file.
 * CombineFiles then concatenates them in part-index order, and ClearFiles deletes them in the
 * background once the join succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.vCloud.Common.Storage.Download
{
    public class DownloadHelper
    {
        /// <summary>
        /// Filled once by the static constructor and only read afterwards. A token whose
        /// StorageType has no entry makes the indexer throw KeyNotFoundException, which the
        /// wrapping catch turns into a logged null or false.
        /// </summary>
        static Dictionary<StorageType, IDownloader> _storagers = null;
        /// <summary>
        /// Serialises the parallel workers in GetLargeFile when they add to the shared files list
        /// and report progress. List&lt;T&gt; is not thread-safe, and the countdown in totalCount
        /// must not be lost.
        /// </summary>
        static readonly object progressLock = new object();

        /// <summary>
        /// Registers exactly two backends: FastDFS tokens go to VCloudStorageDownloader and UFile
        /// tokens go to ObjectStorageDownloader.
        /// </summary>
        static DownloadHelper()
        {
            _storagers = new Dictionary<StorageType, IDownloader>();
            _storagers.Add(StorageType.FastDFS, new VCloudStorageDownloader());
            _storagers.Add(StorageType.UFile, new ObjectStorageDownloader());
        }
        /// <summary>
        /// Returns the file contents as an IBuffer, optionally cached at fileCacchePath. It returns
        /// null when the token cannot be parsed, the storage type is not registered or the backend
        /// throws.
        /// </summary>
        public static IBuffer GetFile(string fileToken, string fileCacchePath = "", Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            try
            {
                Logger.WriteLineInfo("Get file buffer done with file token:" + fileToken);
                FileTokenInfo tokenInfo = new FileTokenInfo(fileToken);
                IBuffer result = _storagers[tokenInfo.StorageType].GetFile(tokenInfo, fileCacchePath, progress, cancelTokenSource, timeout);
                Logger.WriteLineInfo("Get file buffer with file token done");
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetFile Exception:{0}", ex));
                return null;
            }
        }
        /// <summary>
        /// Writes the file to filePath and reports no result. Failures are only logged, so callers
        /// must check the file themselves.
        /// </summary>
        public static void GetFile(string fileToken, string filePath, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, bool isUseCDNNode = true)
        {
            try
            {
                FileTokenInfo tokenInfo = new FileTokenInfo(fileToken);
                _storagers[tokenInfo.StorageType].GetFile(tokenInfo, filePath, progress, cancelTokenSource, isUseCDNNode);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetFile Exception:{0}", ex));
            }
        }
        /// <summary>
        /// Each token names one segment, and its local copy is named after the text following the
        /// token's last '/'. Exceptions thrown inside ForAll are not caught here and reach the
        /// caller wrapped in an AggregateException.
        /// </summary>
        public static void GetLargeFile(IList<string> tokens, string filePath, Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null, bool isUseCDNNode = true)
        {
            List<string> files = new List<string>();
            // A small non-zero value tells the caller that work has started before any segment
            // completes.
            progress?.Invoke(0.0001);
            int count = tokens.Count;
            int totalCount = count;
            // At most five segments download at once, and they finish in no fixed order, so files
            // is filled out of order; CombineFiles restores the order from the part numbers.
            tokens.AsParallel().WithDegreeOfParallelism(5).ForAll(token =>
            {
                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested) return;
                FileTokenInfo tokenInfo = new FileTokenInfo(token);
                string tempFolder = Path.GetDirectoryName(filePath);
                // The segment is cached beside the target file, for example token
                // ".../movie.part3" with target "C:\out\movie.mp4" gives "C:\out\movie.part3".
                string fileName = token.Substring(token.LastIndexOf('/') + 1);
                string fileCachePath = Path.Combine(tempFolder, fileName);
                bool isEmptySeg = false;
                // A segment already on disk with a non-zero length is reused. This lets a
                // cancelled or failed run resume without downloading that segment again, while a
                // zero-length leftover is downloaded again.
                if (File.Exists(fileCachePath))
                {
                    using (FileStream fs = new FileStream(fileCachePath, FileMode.OpenOrCreate))
                    {
                        if (fs.Length == 0)
                            isEmptySeg = true;
                    }
                }
                if (!File.Exists(fileCachePath) | isEmptySeg)
                    _storagers[tokenInfo.StorageType].GetFile(tokenInfo, fileCachePath, null, cancelTokenSource, isUseCDNNode);
                // On cancellation the progress drops back to 0, and the segment is not added to
                // files.
                if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
                {
                    progress?.Invoke(0);
                    return;
                }
                lock (progressLock)
                {
                    files.Add(fileCachePath);
                    // Segment progress covers 0 to 0.9. For example, with count 4, the first
                    // finished segment moves totalCount from 4 to 3 and reports (4-3)/4*0.9 =
                    // 0.225, and the fourth reports 0.9.
                    progress?.Invoke((count - (--totalCount)) * 1.0 / count * 0.9);
                }
            });

            // Segments already on disk stay in place after cancellation, so a later call can reuse
            // them.
            if (cancelTokenSource != null && cancelTokenSource.IsCancellationRequested)
            {
                progress?.Invoke(0);
                return;
            }
            // Temporary segments are deleted only after a successful join. If the join fails, they
            // stay on disk and progress stays at or below 0.9.
            if (CombineFiles(files, filePath, progress))
            {
                progress?.Invoke(1);
                ClearFiles(files);
            }
        }
        public static async Task GetFileAsync(string fileToken, string filePath, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            try
            {
                Logger.WriteLineInfo("Async get file done with file token:" + fileToken);
                FileTokenInfo tokenInfo = new FileTokenInfo(fileToken);
                await _storagers[tokenInfo.StorageType].GetFileAsync(tokenInfo, filePath, progress, cancelTokenSource);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetFileAsync Exception:{0}", ex));
            }
        }
        public static async Task<IBuffer> GetFileAsync(string fileToken, string cacheFilePath,
            Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            try
            {
                Logger.WriteLineInfo("Async get file buffer done with file token:" + fileToken);
                FileTokenInfo tokenInfo = new FileTokenInfo(fileToken);
                return await _storagers[tokenInfo.StorageType].GetFileAsync(tokenInfo, cacheFilePath, progress, cancelTokenSource, timeout);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetFileAsync Exception:{0}", ex));
                return null;
            }
        }
        /// <summary>
        /// All tokens are sent to a single backend in one call, so the list is expected to share
        /// one storage type.
        /// </summary>
        public static IEnumerable<byte[]> GetFiles(IList<string> fileTokens, CancellationTokenSource cancelTokenSource = null, ClientLeaf storageLeaf = null)
        {
            try
            {
                var type = StorageType.FastDFS;

                var tokenList = new List<FileTokenInfo>();
                foreach (var fileToken in fileTokens)
                {
                    var tokenInfo = new FileTokenInfo(fileToken);
                    // The last token decides the backend. An empty list keeps the FastDFS default
                    // and passes an empty list to it.
                    type = tokenInfo.StorageType;
                    tokenList.Add(tokenInfo);
                }

                return _storagers[type].GetFiles(tokenList, cancelTokenSource, storageLeaf);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetFiles Exception:{0}", ex));
                return null;
            }
        }

        #region from-to

        /// <summary>
        /// The same as the cached GetFile, but it forwards the byte range from..to to the backend.
        /// How the bounds are interpreted is left to that backend.
        /// </summary>
        public static IBuffer GetFile(string fileToken, string cacheFilePath, long from, long to,
            Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, int timeout = 0)
        {
            try
            {
                Logger.WriteLineInfo("Get file2 buffer done with file token:" + fileToken);
                FileTokenInfo tokenInfo = new FileTokenInfo(fileToken);
                var type = tokenInfo.StorageType;
                return _storagers[type].GetFile(tokenInfo, cacheFilePath, from, to, progress, cancelTokenSource, timeout);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("GetFile Exception:{0}", ex));
                return null;
            }
        }

        #endregion
        /// <summary>
        /// 下载多个档案，不影响单档下载
        /// </summary>
        /// <param name="tempFolder"></param>
        /// <param name="fileList"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public static bool DownloadFiles(string tempFolder, List<ObjectFileInfo> fileList,
            Action<double> progressCallback)
        {
            try
            {
                // Always uses the UFile backend, whatever storage the file infos refer to.
                return _storagers[StorageType.UFile].DownloadFiles(tempFolder, fileList, progressCallback);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("DownloadFiles Exception:{0}", ex));
                return false;
            }
        }

        /// <summary>
        /// Concatenates the segment files into combineFile in ascending part order. It returns
        /// false if any name fails to parse, if two names share a part number, or if any number in
        /// 0..count-1 is missing, because a missing key yields a null path and opening it throws.
        /// </summary>
        private static bool CombineFiles(List<string> filePaths, string combineFile, Action<double> progress = null)
        {
            try
            {
                Dictionary<int, string> fileDic = new Dictionary<int, string>();
                foreach (var fileName in filePaths)
                {
                    int partIndex;
                    // The part number is the text after the last "part" in the full path, for
                    // example "C:\out\movie.part3" gives 3. Numbering must start at 0 and have no
                    // gaps.
                    if (int.TryParse(fileName.Substring(fileName.LastIndexOf("part") + 4), out partIndex))
                    {
                        fileDic.Add(partIndex, fileName);
                    }
                    else
                    {
                        Logger.WriteLineError("TryParse part error in " + fileName);
                        return false;
                    }
                }
                var count = filePaths.Count();
                double currentProgress = 0;
                // Create truncates an existing file, so no old bytes remain past the joined
                // length.
                using (var fileStream = new FileStream(combineFile, FileMode.Create))
                {
                    using (var bw = new BinaryWriter(fileStream))
                    {
                        for (int i = 0; i < count; i++)
                        {
                            // Looking the part up by key, rather than by list position, is what
                            // undoes the arrival order from the parallel download.
                            var kv = fileDic.FirstOrDefault(x => x.Key == i);
                            using (var partStream = new FileStream(kv.Value, FileMode.Open))
                            {
                                using (BinaryReader reader = new BinaryReader(partStream))
                                {
                                    // Each part is read whole into memory, so a single part must
                                    // fit in an int-sized array.
                                    byte[] partBytes = reader.ReadBytes((int)partStream.Length);
                                    bw.Write(partBytes);
                                }
                            }
                            // The join fills the last tenth of progress. For example, with count
                            // 4, the reports are 0.925, 0.95, 0.975 and 1.0.
                            currentProgress += 1.0 / count * 0.1;
                            if (progress != null)
                            {
                                progress(currentProgress + 0.9);
                            }
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo(string.Format("CombineFiles exception:{0}", ex));
                return false;
            }
        }

        /// <summary>
        /// Deletion runs on a thread-pool task so the caller is not blocked. The first file that
        /// fails to delete stops the loop, and the error is only logged.
        /// </summary>
        private static void ClearFiles(IList<string> files)
        {
            Task.Run(() =>
            {
                try
                {
                    foreach (var file in files)
                    {
                        File.Delete(file);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(String.Format("delete file ex:{0}", ex));
                }
            });
        }
    }
}
