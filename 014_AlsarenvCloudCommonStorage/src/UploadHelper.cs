/*
 * Routes uploads to a storage-specific uploader chosen by StorageInfo.StorageType; the static
 * constructor registers a local-cloud uploader and an object-storage uploader. The public upload
 * methods forward their arguments and the two authorization delegates to that uploader. For object
 * storage they prefix the result with the numeric storage type and a token separator, and most log
 * and return an empty value on failure. Large files are hashed, cut into 100 MiB part files in a
 * cache folder named after the hash, uploaded five at a time, and returned as results ordered by
 * part index. Progress runs 0–5% while hashing, 5–10% while cutting and 10–100% while uploading,
 * and the part files are deleted in the background afterwards.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using Alsaren.vCloud.Common.Storage.Upload;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.IO;

namespace Alsaren.vCloud.Common.Storage
{
    public class UploadHelper
    {
        /// <summary>
        /// Part size for UploadLargeFile and CutFile, and the read unit when sampling large files
        /// in GetLargeFileMd5: 104,857,600 bytes.
        /// </summary>
        private const int BlockSize = 100 * 1024 * 1024; //每块数据的大小

        /// <summary>
        /// Only LocalCloud and ObjectStorage have an entry, so any other StorageType makes the
        /// indexer throw KeyNotFoundException. The catching overloads turn that into an empty
        /// result.
        /// </summary>
        private static Dictionary<StorageType, IUploader> _storagers;

        private static ConcurrentDictionary<string, StorageUploadConfig> _cloudStorageRoots;

        /// <summary>
        /// Read at each call and passed unchanged to the uploader, so assigning a new delegate
        /// affects every later upload from any thread.
        /// </summary>
        public static Func<string, string> GetAuthorization;
        public static Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthorization;

        /// <summary>
        /// Runs once before first use, so the uploader table is filled before any static method can
        /// index it.
        /// </summary>
        static UploadHelper()
        {
            _cloudStorageRoots = new ConcurrentDictionary<string, StorageUploadConfig>();
            _storagers = new Dictionary<StorageType, IUploader>();
            _storagers.Add(StorageType.LocalCloud, new VCloudStorageUploader());
            _storagers.Add(StorageType.ObjectStorage, new ObjectStorageUploader());
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="storageInfo">上传的存储信息</param>
        /// <param name="fileData">文件流</param>
        /// <param name="progress">上传回调进度</param>
        /// <param name="isCopyFileToOtherNode">文件是否复制到其他节点</param>
        /// <returns></returns>
        public static string UploadFile(StorageInfo storageInfo, byte[] fileData, Action<double> progress = null,CancellationTokenSource cancelTokenSource=null, bool isCopyFileToOtherNode = false)
        {
            try
            {
                var storageType = storageInfo.StorageType;
                // isReturnCDNUrl is fixed to true here, unlike the other overloads where the
                // caller chooses it.
                var result = _storagers[storageType].UploadFile(storageInfo, fileData, progress, cancelTokenSource, true, isCopyFileToOtherNode,GetAuthorization, GetCopyAuthorization);
                if (storageType == StorageType.ObjectStorage)
                {
                    // Builds the returned token as "<enum integer><first TokenSplitor
                    // element><uploader result>", so a reader of the token can tell which storage
                    // produced it. LocalCloud results are returned unprefixed.
                    result = $"{((int)storageType).ToString()}{FileTokenInfo.TokenSplitor[0]}{result}";
                }
                Logger.WriteLineInfo("Upload file data result :" + result);
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UploadFile Exception:{ex}");
                // Any failure, including an unregistered storage type, is reported only through
                // the log and an empty string, so callers must check for empty.
                return string.Empty;
            }
        }
		/// <summary>
        /// 异步上传文件
        /// </summary>
        /// <param name="storageInfo">上传的存储信息</param>
        /// <param name="fileData">文件流</param>
        /// <param name="progress">上传回调进度</param>
        /// <param name="isCopyFileToOtherNode">文件是否复制到其他节点</param>
        /// <param name="isReturnCDNUrl">是否返回cdn url</param>
        /// <returns></returns>
        public static async Task<string> UploadFileAsync(StorageInfo storageInfo, byte[] fileData, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, bool isReturnCDNUrl = true,bool isCopyFileToOtherNode = false)
        {
            try
            {
                var storageType = storageInfo.StorageType;
                // Awaited inside the try, so faults from the asynchronous upload are caught below
                // like synchronous ones.
                var result =await _storagers[storageType].UploadFileAsync(storageInfo, fileData, progress, cancelTokenSource, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthorization, GetCopyAuthorization);
                if (storageType == StorageType.ObjectStorage)
                {
                    result = $"{((int)storageType).ToString()}{FileTokenInfo.TokenSplitor[0]}{result}";
                }
                Logger.WriteLineInfo("Async Upload file result :" + result);
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"UploadFileAsync Exception:{ex}");
                return string.Empty;
            }
        }

        /// <summary>
        /// With (storageInfo, file, name, "", null, ...) a call cannot bind here because "" does
        /// not convert to Action&lt;double&gt;, so UploadLargeFile reaches the fileName overload
        /// below.
        /// </summary>
        public static string UploadFile(StorageInfo storageInfo, string filePath, string accountId, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null,bool isReturnCDNUrl = true,bool isCopyFileToOtherNode = false)
        {
            try
            {
                var storageType = storageInfo.StorageType;
                var result = _storagers[storageType].UploadFile(storageInfo, filePath, accountId, progress, cancelTokenSource, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthorization, GetCopyAuthorization);
                if (storageType == StorageType.ObjectStorage)
                {
                    result = $"{((int)storageType).ToString()}{FileTokenInfo.TokenSplitor[0]}{result}";
                }
                Logger.WriteLineInfo("Upload file result :" + result);
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Exception UploadFile2:{ex}");
                return string.Empty;
            }
        }

        /// <summary>
        /// 上传大文件(大于300M以上)
        /// </summary>
        /// <param name="storageInfo"></param>
        /// <param name="filePath"></param>
        /// <param name="cacheFloder">本地缓存目录（与应用服务器上的文件夹一致）</param>
        /// <param name="progress"></param>
        /// <returns></returns>
        public static List<string> UploadLargeFile(StorageInfo storageInfo, string filePath, string cacheFloder, Action<double> progress = null ,CancellationTokenSource cancelTokenSource = null)
        {
            try
            {
                // Every failure path returns an empty list, so an empty result means nothing
                // usable was uploaded.
                List<string> retData = new List<string>();
                var fileDictionary = new Dictionary<int, string>();
                var storageType = storageInfo.StorageType;
                string md5 = string.Empty;
                // Reports a tiny non-zero value at once, likely so a bar that treats 0 as not
                // started shows work has begun.
                progress?.Invoke(0.00001);
                {
                    var fileMd5 = GetLargeFileMd5(filePath, progress, cancelTokenSource);
                    if (string.IsNullOrEmpty(fileMd5))
                    {
                        return retData;
                    }
                    // The hash plus ".dat" becomes the base name of the part files. The same
                    // content therefore maps to the same part names, and CutFile can reuse parts
                    // already cut by an earlier run.
                    md5 = fileMd5 + ".dat";
                }
                var files = CutFile(filePath, UploadHelper.BlockSize, md5, cacheFloder, progress,cancelTokenSource);//切块文件 5%进度条
                var fileCount = files.Length;
                // Uploading starts at 10% because hashing and cutting have already reported up to
                // 0.05 and 0.10.
                double currentProgress = 0.1;

                // Uploads at most five parts concurrently. ForAll blocks until every part has
                // finished or one has thrown.
                files.AsParallel().WithDegreeOfParallelism(5).ForAll
                    (
                        file =>
                        {
                            try
                            {
                                if (null != cancelTokenSource && cancelTokenSource.IsCancellationRequested)
                                {
                                    return;
                                }
                                var fileName = Path.GetFileName(file);
                                var url = string.Empty;
                                // Each part is uploaded with its own file name, an empty account
                                // id and no per-part progress callback. This overload has no
                                // try/catch, so upload failures surface in the catch below.
                                url = UploadFile(storageInfo, file, fileName, "", null, cancelTokenSource, true);
                                if (null != cancelTokenSource && cancelTokenSource.IsCancellationRequested)
                                {
                                    return;
                                }
                                int i;
                                // Recovers the part index from the name CutFile built. Example:
                                // "abc.dat.part12" gives the text after the last "part", which is
                                // "12", so the index is 12.
                                if (int.TryParse(fileName.Substring(fileName.LastIndexOf("part") + 4), out i))
                                {
                                    // The dictionary is shared across the parallel workers, so
                                    // every insertion is serialized under its lock.
                                    lock (fileDictionary)
                                    {
                                        fileDictionary.Add(i, url);
                                    }
                                }
                                else
                                {
                                    Logger.WriteLineError("TryParse part error in " + file);
                                }
                                // Each finished part adds 0.9 / fileCount. Example: with 4 parts
                                // the progress steps by 0.225 from 0.1 toward 1.0.
                                currentProgress = currentProgress + (1.0 / fileCount) * 0.9;//90%的进度
                                progress?.Invoke(currentProgress);
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteLineError($"Parallel upload file:{file},exception:{ex}");
                                // Rethrowing inside ForAll makes PLINQ end the query with an
                                // AggregateException, which the outer catch logs before returning
                                // an empty list.
                                throw ex;
                            }
                        }
                       );
                // On cancellation the part files are left in the cache folder and an empty list is
                // returned.
                if (null != cancelTokenSource && cancelTokenSource.IsCancellationRequested)
                {
                    return retData;
                }
                if (currentProgress != 1.0)
                { progress?.Invoke(1); }//防止因没有到达1.0而进度条上不去
                ClearFiles(files);
                // Reads results by index 0 to Count-1, so the list order matches the part order of
                // the file. If an index in that range is absent, the lookup throws and the outer
                // catch returns an empty list.
                for (int i = 0; i < fileDictionary.Count(); i++)
                {
                    retData.Add(fileDictionary[i]);
                }
                return retData;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Exception UploadLargeFile:{ex}");
            }
            return new List<string>();
        }

        /// <summary>
        /// Unlike the other overloads, this one lets exceptions propagate, including
        /// KeyNotFoundException for an unregistered storage type.
        /// </summary>
        public static string UploadFile(StorageInfo storageInfo, string filePath, string fileName, string accountId, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null, bool isReturnCDNUrl = true, bool isCopyFileToOtherNode = false)
        {
            var storageType = storageInfo.StorageType;
            var result = _storagers[storageType].UploadFile(storageInfo, filePath, fileName, accountId, progress, cancelTokenSource, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthorization, GetCopyAuthorization);
            if (storageType == StorageType.ObjectStorage)
            {
                result = $"{((int)storageType).ToString()}{FileTokenInfo.TokenSplitor[0]}{result}";
            }
            Logger.WriteLineInfo("Upload file result :" + result);
            return result;
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="storageInfo"></param>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <param name="destinationServer"></param>
        /// <returns></returns>
        public static List<string> CopyFile(StorageInfo storageInfo, string filePath, string fileName, string destinationServer)
        {
            var storageType = storageInfo.StorageType;
            // The copy result is returned as the uploader produced it, with no storage-type prefix
            // and no exception handling.
            var result = _storagers[storageType].CopydFile(storageInfo, filePath, fileName,destinationServer, GetCopyAuthorization);

            Logger.WriteLineInfo($"Copy file result :{result}");
            return result;
        }

        /// <summary>
        /// 删除临时文件
        /// </summary>
        /// <param name="files"></param>
        static void ClearFiles(IList<string> files)
        {
            // The deletion runs on a background task that is not awaited, so UploadLargeFile
            // returns before the parts are gone. A failure on one file ends the loop, and later
            // files in the list stay on disk.
            Task.Run(() =>
            {
                try
                {
                    foreach (var file in files)
                    {
                        System.IO.File.Delete(file);
                    }
                }
                catch(Exception ex)
                {
                    Logger.WriteLineError($"delete file ex:{ex}");
                }
            });

        }

        /// <summary>
        /// Returns a hash string used as a content fingerprint: of the whole file up to 300 MB, of
        /// sampled blocks beyond. It returns an empty string on cancellation or on any I/O error.
        /// </summary>
        private static string GetLargeFileMd5(string filePath, Action<double> progress = null,CancellationTokenSource cancelTokenSource = null)
        {
            try
            {
                // FileShare.ReadWrite lets the file be hashed while other processes still have it
                // open for writing.
                using (var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    using (var br = new System.IO.BinaryReader(fs))
                    {
                        long fileLength = fs.Length;

                        //不大于300M的文件取整个文件计算MD5，更大的文件取首、中、尾各一块计算MD5
                        if (fileLength <= 15728640*20)
                        {
                            int length = (int)fileLength;
                            var bytes = br.ReadBytes(length);
                            return bytes.GetHashString();
                        }
                        else
                        {
                            // Number of BlockSize blocks, rounded up. Example: a 350 MiB file
                            // gives Ceiling(3.5) = 4.
                            int blocks = Convert.ToInt32(Math.Ceiling(fileLength / (BlockSize * 1.0)));
                            int length = UploadHelper.BlockSize;
                            // The first block is always part of the hashed bytes. After this read,
                            // iteration i continues from offset (i + 1) * BlockSize.
                            var bytes = br.ReadBytes(length);
                            for (int i = 0; i < blocks; i++)
                            {
                                if (null != cancelTokenSource && cancelTokenSource.IsCancellationRequested)
                                {
                                    return string.Empty;
                                }
                                // Each iteration reads exactly one more block. Only the iterations
                                // at blocks / 2 and blocks - 1 append their bytes to the hashed
                                // data; the others skip past theirs.
                                if (i == blocks / 2)
                                {
                                    bytes = bytes.Concat(br.ReadBytes(BlockSize)).ToArray();
                                }
                                else if (i == blocks - 1)
                                {
                                    bytes = bytes.Concat(br.ReadBytes(BlockSize)).ToArray();
                                }
                                else
                                {
                                    br.ReadBytes(length);
                                }
                                if (progress != null)
                                {
                                    // Hashing fills the first 5% of overall progress. Example:
                                    // with 4 blocks it reports 0.0125, 0.025, 0.0375 and 0.05.
                                    progress((i + 1) * 1.0 / blocks * 0.05);
                                }
                            }
                            return bytes.GetHashString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetLargeFileMd5 ex:{ex}");
            }
            return string.Empty;
        }

        private static string[] CutFile(string filePath, int cutFileSize, string fileName, string cacheFile, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            try
            {
                using (var fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(fs))
                    {
                        double cutProgress = 0.0;
                        byte[] bytes;
                        // Part count, rounded up, so the last part holds the remainder. Example:
                        // 250 MiB at 100 MiB per part gives 3 parts, the last 50 MiB.
                        int blockFile = Convert.ToInt32(Math.Ceiling(fs.Length / (cutFileSize * 1.0)));
                        String[] cutFileName = new string[blockFile];
                        // Parts go into a "Cutfile" subfolder of the cache folder, joined with a
                        // backslash separator.
                        var CacheFile = cacheFile + "\\Cutfile\\";
                        if (!System.IO.Directory.Exists(CacheFile))
                        {
                            System.IO.Directory.CreateDirectory(CacheFile);
                        }
                        for (int i = 0; i < blockFile; i++)
                        {
                            if (null != cancelTokenSource && cancelTokenSource.IsCancellationRequested)
                            {
                                // Cancelling returns an empty array, which UploadLargeFile treats
                                // as having nothing to upload. Parts already written stay on disk.
                                return new string[0];
                            }
                            // Names are "<fileName>.part<i>". UploadLargeFile parses i back from
                            // this suffix to restore the order.
                            string cutFile = System.IO.Path.Combine(CacheFile, fileName) + ".part" + i.ToString();
                            cutFileName[i] = cutFile;
                            bool isZeroByteFile = false;
                            // An existing part is reused unless it is empty. This lets a repeated
                            // run for the same content skip parts already written.
                            if (System.IO.File.Exists(cutFile))
                            {
                                using (System.IO.FileStream fileWriteStream = new System.IO.FileStream(cutFile, System.IO.FileMode.OpenOrCreate))
                                {
                                    if (fileWriteStream.Length == 0)
                                    {
                                        isZeroByteFile = true;
                                    }
                                }
                            }
                            if (!System.IO.File.Exists(cutFile) | isZeroByteFile)
                            {
                                using (System.IO.FileStream fileWriteStream = new System.IO.FileStream(cutFile, System.IO.FileMode.OpenOrCreate))
                                {
                                    using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fileWriteStream))
                                    {
                                        // Seeks to the part's own offset before reading. This is
                                        // required because skipped existing parts leave the reader
                                        // at an earlier position; the long cast keeps i *
                                        // cutFileSize from overflowing int.
                                        fs.Position = (long)i * cutFileSize;
                                        bytes = br.ReadBytes(cutFileSize);
                                        if (bytes.Count() == 0)
                                        {
                                            Logger.WriteLineError("CutFile error,read cutFileName:" + cutFile + " bytes is null");
                                        }
                                        bw.Write(bytes);
                                    }
                                }
                            }
                            // Cutting fills progress from 0.05 to 0.10. Example: with 3 parts it
                            // reports about 0.0667, 0.0833 and 0.1.
                            cutProgress = 0.05 + (i + 1) * 1.0 / (blockFile) * 0.05;
                            if (progress != null)
                            {
                                progress(cutProgress);
                            }
                        }
                        return cutFileName;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"CutFile error:{ex}");
                // Any I/O error yields an empty array rather than an exception, so the caller
                // uploads nothing and returns an empty list.
                return new string[0];
            }
        }
    }
}
