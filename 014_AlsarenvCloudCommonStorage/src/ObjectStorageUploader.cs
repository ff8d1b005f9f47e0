/*
 * Uploads bytes or file contents to object storage through ObjectStorageSingle and returns either
 * a CDN-mapped URL or the direct bucket URL. It can also copy the stored object to other
 * configured buckets. Every public entry point first resolves a cached StorageUploadConfig with
 * GetCloudStorageRoot and then calls DoUploadFile. Unless the caller supplies a name, the object
 * name comes from an MD5 of the content plus the current UTC hour. The signing delegates supplied
 * by the caller are invoked without null checks, so they must be present whenever an upload or
 * copy actually runs.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Utilities;

using Alsaren.IUS.Common.Log;
using IOFile = System.IO.File;
using System.IO;
using System.Threading;
using Alsaren.vCloud.Common.Storage.Upload;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Storage
{
    public class ObjectStorageUploader : IUploader
    {
        /// <summary>
        /// The cache is keyed by the StorageInfo.Config string. The first StorageInfo seen with a
        /// given key supplies the StorageUploadConfig, and later calls with the same key reuse that
        /// object even if their own StorageUploadConfig differs.
        /// </summary>
        private ConcurrentDictionary<string, StorageUploadConfig> _storageConfigRoot = new ConcurrentDictionary<string, StorageUploadConfig>();

        public string UploadFile(StorageInfo storageInfo,
            byte[] fileData,
            Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null,
            bool isReturnCDNUrl = true,
            bool isCopyFileToOtherNode = false,
            Func<string, string> GetAuthentication = null,
            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var cloudStorageConfig = storageInfo.Config;

            // The name depends only on the content and the UTC hour, so identical bytes uploaded
            // within the same hour map to the same object URL.
            string fileMd5 = MD5.GetHashString(fileData);
            string fileName = GetUFileStorageName(fileMd5);
            var cloudStorageRoot = GetCloudStorageRoot(storageInfo);
            return DoUploadFile(cloudStorageRoot, fileName, fileData, progress, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthentication, GetCopyAuthentication, cancelTokenSource);
        }

        public string UploadFile(StorageInfo storageInfo,
            string filePath,
            string accountId,
            Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null,
            bool isReturnCDNUrl = true,
            bool isCopyFileToOtherNode = false,
            Func<string, string> GetAuthentication = null,
            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var cloudStorageConfig = storageInfo.Config;

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The whole file is loaded into one buffer before hashing, so memory use grows
                // with the file size.
                var fileByte = new byte[fs.Length];
                fs.Read(fileByte, 0, fileByte.Length);
                string fileMd5 = MD5.GetHashString(fileByte);
                string fileName = GetUFileStorageName(fileMd5);
                var cloudStorageRoot = GetCloudStorageRoot(storageInfo);
                return DoUploadFile(cloudStorageRoot, fileName, fileByte, progress, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthentication, GetCopyAuthentication, cancelTokenSource);
            }
        }

        /// <summary>
        /// Only for copy file to another buckets
        /// </summary>
        /// <param name="storageInfo"></param>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <param name="destinationServer"></param>
        /// <param name="GetCopyAuthentication"></param>
        /// <returns></returns>
        public List<string> CopydFile(StorageInfo storageInfo,
            string filePath,
            string fileName,
            string destinationServer,
            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var cloudStorageRoot = GetCloudStorageRoot(storageInfo);
            // filePath is used as the source URL. An empty destinationServer copies to every
            // configured copy bucket; otherwise only buckets whose name contains destinationServer
            // are used.
            return this.DoCopyFile(cloudStorageRoot, filePath, fileName, GetCopyAuthentication, destinationServer);
        }

        /// <summary>
        /// Unlike the other overloads, this one stores the object under the caller's fileName
        /// instead of the MD5-based name, and GetAuthentication has no default.
        /// </summary>
        public string UploadFile(StorageInfo storageInfo,
            string filePath,
            string fileName,
            string accountId,
            Action<double> progress,
            CancellationTokenSource cancelTokenSource,
            bool isReturnCDNUrl,
            bool isCopyFileToOtherNode,
            Func<string, string> GetAuthentication,
            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var cloudStorageConfig = storageInfo.Config;
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var fileByte = new byte[fs.Length];
                fs.Read(fileByte, 0, fileByte.Length);

                var cloudStorageRoot = GetCloudStorageRoot(storageInfo);
                return DoUploadFile(cloudStorageRoot, fileName, fileByte, progress, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthentication, GetCopyAuthentication, cancelTokenSource);
            }
        }

        public async Task<string> UploadFileAsync(StorageInfo storageInfo,
            byte[] fileData,
            Action<double> progress,
            CancellationTokenSource cancelTokenSource,
            bool isReturnCDNUrl = true,
            bool isCopyFileToOtherNode = false,
            Func<string, string> GetAuthentication = null,
            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null)
        {
            var cloudStorageConfig = storageInfo.Config;
            // Hashing and the blocking upload run on a thread-pool thread through Task.Run; the
            // awaited result is the same URL the synchronous path returns.
            return await Task.Run(() =>
            {
                string fileMd5 = MD5.GetHashString(fileData);
                string fileName = GetUFileStorageName(fileMd5);
                var cloudStorageRoot = GetCloudStorageRoot(storageInfo);
                return DoUploadFile(cloudStorageRoot, fileName, fileData, progress, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthentication, GetCopyAuthentication);
            });
        }

        private string GetUFileStorageName(string fileMd5)
        {
            // Produces "yyyyMMdd_HH_<md5>.dat" from UTC time; FileTokenInfo later takes the <md5>
            // part as the token id.
            return DateTime.UtcNow.ToString("yyyyMMdd") + "_" + DateTime.UtcNow.ToString("HH") + "_" + fileMd5 + ".dat";
        }

        private string DoUploadFile(StorageUploadConfig cloudStorageConfig,
            string fileName,
            byte[] fileData,
            Action<double> progress = null,
            bool isReturnCDNUrl = true,
            bool isCopyFileToOtherNode = false,
            Func<string, string> GetAuthentication = null,
            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null,
            CancellationTokenSource cancelTokenSource = null)
        {
            var headers = new Dictionary<string, string>();
            // The signature covers only the file name and becomes the Authorization header; a null
            // GetAuthentication throws here before any request is sent.
            var sign = GetAuthentication(fileName);
            headers.Add("Authorization", sign);

            // No separator is inserted, so any '/' between bucket and name must already end
            // UrlBucket.
            string fileUrl = cloudStorageConfig.UrlBucket + fileName;
            MediaTypeHeaderValue contentType = MediaTypeHeaderValue.Parse("application/octet-stream");
            var userAgent = default(ProductInfoHeaderValue);
            var heads = cloudStorageConfig.Heads;
            if (heads != null)
            {
                foreach (var item in heads.RequestHeads)
                {
                    // Dictionary.Add throws ArgumentException on a duplicate key, so a configured
                    // head named "Authorization", or a repeated key, fails the upload.
                    headers.Add(item.HeadKey, item.HeadValue);
                }
                var tmpUserAgent = heads.UserAgent;
                if (tmpUserAgent != null)
                {
                    var pInfoHeaderValue = tmpUserAgent.ProductInfoHeaderValue;
                    // The user agent is rebuilt from the configured product name and version; when
                    // none is configured it stays null.
                    userAgent = new ProductInfoHeaderValue(pInfoHeaderValue.ProductName, pInfoHeaderValue.Version);
                }
            }

            Logger.WriteLineInfo("DoUploadFile fileUrl:" + fileUrl);
            bool isSuccess = ObjectStorageSingle.Instance.UploadFile(fileData, contentType, fileUrl, headers, userAgent, (f) =>
            {
                // The reported value is scaled by 1/100, so 50 reaches the caller as 0.5.
                progress?.Invoke(f / 100d);
            }, cancelTokenSource);
            if (!isSuccess)
            {
                // Throwing here guarantees that copying and CDN mapping only happen after a
                // successful upload.
                throw new Exception("Upload file failed!");
            }
            if (isSuccess && isCopyFileToOtherNode)
            {
                // The list of copied URLs is discarded. A failed copy throws out of this method
                // even though the primary upload has already completed.
                this.DoCopyFile(cloudStorageConfig, fileUrl, fileName, GetCopyAuthentication);
            }

            if (isReturnCDNUrl)
            {
                // The URL is passed through NodeMapping.DoCDNMapping; with isReturnCDNUrl false,
                // the raw bucket URL is returned instead.
                return NodeMapping.DoCDNMapping(fileUrl);
            }
            else
            {
                return fileUrl;
            }
        }

        /// <summary>
        /// Returns the destination URLs of the copies made. The list is empty when no copy buckets
        /// are configured or none match.
        /// </summary>
        private List<string> DoCopyFile(StorageUploadConfig cloudStorageConfig,
            string fileUrl,
            string fileName,
            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null,
            string destinationServer = "")
        {
            var result = new List<string>();

            if (cloudStorageConfig?.CopyUrlBuckets?.Count > 0)
            {
                string repPrefix = $"{(int)StorageType.CloudStorage}{FileTokenInfo.TokenSplitor[0]}";
                string localFileUrl = fileUrl.Replace("https://", "").Replace("http://", "").Replace(repPrefix, "");
                List<string> bucketList = new List<string>();
                if (string.IsNullOrEmpty(destinationServer))
                {
                    bucketList = cloudStorageConfig.CopyUrlBuckets;
                }
                else
                {
                    // Matching is by substring, so a short destinationServer can select several
                    // buckets.
                    bucketList = cloudStorageConfig.CopyUrlBuckets.FindAll(c => c.Contains(destinationServer));
                }
                if (bucketList?.Count > 0)
                {
                    foreach (var bucket in bucketList)
                    {
                        // Buckets already present in the source URL, also by substring, are
                        // skipped so an object is not copied onto itself.
                        if (!fileUrl.Contains(bucket))
                        {
                            // These two headers are handed to GetCopyAuthentication so the
                            // signature can include the copy source and the target host.
                            List<KeyValuePair<string, string>> snapshotHead = new List<KeyValuePair<string, string>>()
                            {
                                new KeyValuePair<string, string>("x-cos-copy-source",localFileUrl),
                                new KeyValuePair<string, string>("host",bucket)
                            };

                            var sign = GetCopyAuthentication.Invoke(fileName, snapshotHead);

                            var headers = new Dictionary<string, string>();
                            headers.Add("Authorization", sign);
                            var desFile = "https://" + bucket + "/" + fileName;
                            var response = ObjectStorageSingle.Instance.CopyFile(desFile, localFileUrl, headers);
                            if (!response)
                            {
                                // The first failed copy aborts the loop; buckets after it are not
                                // tried and the URLs already copied are not returned.
                                throw new Exception("Copy file failed!");
                            }
                            result.Add(desFile);
                        }
                    }
                }
            }
            return result;
        }

        private StorageUploadConfig GetCloudStorageRoot(StorageInfo storageInfo)
        {
            string config = storageInfo.Config;
            if (string.IsNullOrEmpty(config))
            {
                // A null or empty Config is rejected before the cache is used, because it serves
                // as the dictionary key.
                throw new ArgumentNullException("cloud storage config is null");
            }
            // Under concurrent first use the factory may run more than once, but only one value is
            // stored and returned for the key.
            return _storageConfigRoot.GetOrAdd(config, (c) =>
            {
                return storageInfo.StorageUploadConfig;
            });
        }
    }

}
