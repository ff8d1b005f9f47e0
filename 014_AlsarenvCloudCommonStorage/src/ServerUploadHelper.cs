/*
 * Static front end that picks an IUploader by StorageInfo.StorageType, passes along the
 * process-wide signing delegates, and logs the resulting URL. For CloudStorage results it prepends
 * "(int)StorageType" and the FileTokenInfo separator, so FileTokenInfo can later read the type
 * back. GetAuthorization and GetCopyAuthorization must be assigned before the first object-storage
 * upload, because the uploader invokes them unchecked.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Utilities;
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Storage.Upload;
using Alsaren.IUS.Common.Log;
using System.Threading;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.IO;
using System.Collections.Concurrent;
using IOFile = System.IO.File;

namespace Alsaren.vCloud.Common.Storage
{
    using static NodeMapping;

    public class ServerUploadHelper
    {
        /// <summary>
        /// Only VCloudStorage and CloudStorage are registered; any other StorageType makes the
        /// indexer lookups below throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<StorageType, IUploader> _storagers;
        private static ConcurrentDictionary<string, StorageUploadConfig> _cloudStorageRoots = new ConcurrentDictionary<string, StorageUploadConfig>();
        /// <summary>
        /// These delegates are shared by every caller in the process; the one set most recently is
        /// used for all later uploads.
        /// </summary>
        public static Func<string, string> GetAuthorization;

        public static Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthorization;


        static ServerUploadHelper()
        {
            _storagers = new Dictionary<StorageType, IUploader>();
            _storagers.Add(StorageType.VCloudStorage, new VCloudStorageUploader());
            _storagers.Add(StorageType.CloudStorage, new ObjectStorageUploader());
        }

        public static string UploadFileOnServer(StorageInfo storageInfo, byte[] fileData, Action<double> progress = null, CancellationTokenSource cancelTokenSource = null)
        {
            var storageType = storageInfo.StorageType;
            // The byte-array overload always requests a CDN URL and always copies to other nodes,
            // whatever the caller might want.
            string fileUrl = _storagers[storageType].UploadFile(storageInfo, fileData, progress, cancelTokenSource, true, true,GetAuthorization, GetCopyAuthorization);
            if (storageType == StorageType.CloudStorage)
            {
                // For example, a CloudStorage URL "u" becomes "<(int)CloudStorage>!U$u"; URLs from
                // other storage types are returned unchanged.
                fileUrl = $"{(int)storageType}{FileTokenInfo.TokenSplitor[0]}{fileUrl}";
            }
            Logger.WriteLineInfo("Upload file data result :" + fileUrl);
            return fileUrl;
        }

        public static async Task<string> UploadFileOnServerAsync(StorageInfo storageInfo,
            byte[] fileData,
            Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null,
            bool isReturnCDNUrl = true,
            bool isCopyFileToOtherNode = false)
        {
            var storageType = storageInfo.StorageType;
            // The async path forwards the caller's CDN and copy flags, unlike the synchronous
            // byte-array overload.
            string fileUrl = await _storagers[storageType].UploadFileAsync(storageInfo, fileData, progress, cancelTokenSource, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthorization, GetCopyAuthorization);
            if (storageType == StorageType.CloudStorage)
            {
                fileUrl = $"{(int)storageType}{FileTokenInfo.TokenSplitor[0]}{fileUrl}";
            }
            Logger.WriteLineInfo("Async Upload file result :" + fileUrl);
            return fileUrl;
        }

        /// <summary>
        /// 文件上传StorageServer
        /// </summary>
        /// <param name="storageInfo">StorageServer节点信息</param>
        /// <param name="filePath">文件路径</param>
        /// <param name="accountId"></param>
        /// <param name="progress">上传进度</param>
        /// <param name="cancelTokenSource">取消对象</param>
        /// <param name="isReturnCDNUrl">是否返回CNDUrl</param>
        /// <param name="isCopyFileToOtherNode">是否复制文件到另外节点</param>
        /// <returns></returns>
        public static string UploadFileOnServer(StorageInfo storageInfo,
            string filePath,
            string accountId,
            Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null,
            bool isReturnCDNUrl = true,
            bool isCopyFileToOtherNode = false
            )
        {
            var storageType = storageInfo.StorageType;
            string fileUrl = _storagers[storageType].UploadFile(storageInfo, filePath, accountId, progress, cancelTokenSource, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthorization, GetCopyAuthorization);
            if (storageType == StorageType.CloudStorage)
            {
                fileUrl = $"{(int)storageType}{FileTokenInfo.TokenSplitor[0]}{fileUrl}";
            }
            Logger.WriteLineInfo("Upload file result :" + fileUrl);
            return fileUrl;
        }

        public static string UploadFileOnServer(StorageInfo storageInfo,
            string filePath,
            string fileName,
            string accountId,
            Action<double> progress = null,
            CancellationTokenSource cancelTokenSource = null,
            bool isReturnCDNUrl = true,
            bool isCopyFileToOtherNode = false)
        {
            var storageType = storageInfo.StorageType;
            // This overload keeps the caller's fileName as the object name instead of deriving it
            // from the content hash.
            string fileUrl = _storagers[storageType].UploadFile(storageInfo, filePath, fileName, accountId, progress, cancelTokenSource, isReturnCDNUrl, isCopyFileToOtherNode, GetAuthorization, GetCopyAuthorization);
            if (storageType == StorageType.CloudStorage)
            {
                fileUrl = $"{(int)storageType}{FileTokenInfo.TokenSplitor[0]}{fileUrl}";
            }
            Logger.WriteLineInfo("Upload file result :" + fileUrl);
            return fileUrl;
        }

    }
}
