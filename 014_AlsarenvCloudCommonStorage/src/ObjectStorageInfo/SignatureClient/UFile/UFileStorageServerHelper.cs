using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Interface;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid;
using Alsaren.vCloud.Protocol.Infrastructures.Storage;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.SignatureClient.UFile
{
    /// <summary>
    /// Holds no state besides the agency passed in, which every server lookup goes through and
    /// which Dispose also disposes.
    /// </summary>
    public class UFileStorageServerHelper:IUFileStorageHelper
    {
        public UFileStorageServerHelper(ILeafAgency leafAgency) { LeafAgency = leafAgency; }
        /// <summary>
        /// 代理层
        /// </summary>
        public ILeafAgency LeafAgency { get; }

        /// <summary>
        /// 根本文件信息从服务端动态获取请求权限凭证,并直接下载到指定路径
        /// </summary>
        /// <param name="fileDownloadInfo">文件实体类信息</param>
        /// <param name="progressCallback">进度回调(可为null)</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <returns></returns>
        public bool DownloadFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, Action<double> progressCallback = null)
        {
            // The local path and the stored file name are both required; without them nothing is
            // requested from the server.
            if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileLocalPath) ||
                string.IsNullOrWhiteSpace(fileDownloadInfo.FileName))
                return false;
            else if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl) || fileDownloadInfo.FileUrl.IndexOf("127.0.0.1") > -1)//腾讯采集Url有bug
            {
                // The replacement entry carries the server's URL and file name but keeps the
                // caller's local path, so the file still lands where requested.
                fileDownloadInfo = GetDownloadInfo(fileDownloadInfo.FileName, fileDownloadInfo.FileLocalPath, storageNode);
                if (fileDownloadInfo == null)
                    return false;
            }
            // Returns whatever the singleton reports; the progress callback is passed through
            // unchanged and may be null.
            return ObjectStorageSingle.Instance.DownloadFile(fileDownloadInfo.FileLocalPath, fileDownloadInfo.FileUrl, progressCallback);
        }
        /// <summary>
        /// 根据断点续传断点信息和文件实体类信息从服务端动态获取请求权限凭证,并直接下载到指定路径
        /// </summary>
        /// <param name="fileDownloadInfo">文件实体类信息</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <param name="from">后台要下载的文件块</param>
        /// <param name="to">后台要下载的文件块终点位置</param>
        /// <param name="progressCallback">进度回调(可为null)</param>
        /// <returns></returns>
        public bool DownloadFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode,long from, long to, Action<double> progressCallback = null)
        {
            if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileLocalPath) ||
                string.IsNullOrWhiteSpace(fileDownloadInfo.FileName))
                return false;
            else if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl) || fileDownloadInfo.FileUrl.IndexOf("127.0.0.1") > -1)//腾讯采集Url有bug
            {
                // Same lookup as the whole-file overload; from and to only affect the transfer
                // below, not the URL request.
                fileDownloadInfo = GetDownloadInfo(fileDownloadInfo.FileName, fileDownloadInfo.FileLocalPath, storageNode);
                if (fileDownloadInfo == null)
                    return false;
            }
            // The byte range is handed on as given; nothing here checks from against to.
            return ObjectStorageSingle.Instance.DownloadFile(fileDownloadInfo.FileLocalPath, fileDownloadInfo.FileUrl ,from,to,progressCallback);
        }
        /// <summary>
        /// 根本文件信息从服务端动态获取请求权限凭证,并从服务端获取对应字节流
        /// </summary>
        /// <param name="fileDownloadInfo">文件实体类信息</param>
        /// <param name="progressCallback">进度回调(可为null)</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <returns></returns>
        public byte[] GetFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, Action<double> progressCallback = null)
        {
            // Unlike the download overloads, a null entry is accepted here and yields null, and no
            // local path is needed.
            if (fileDownloadInfo == null||string.IsNullOrWhiteSpace(fileDownloadInfo.FileName))
                return null;
            else if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl) || fileDownloadInfo.FileUrl.IndexOf("127.0.0.1") > -1)//腾讯采集Url有bug
            {
                // The placeholder path only satisfies the non-blank check in GetDownloadInfo; the
                // bytes are returned in memory and the path is not used afterwards.
                fileDownloadInfo = GetDownloadInfo(fileDownloadInfo.FileName, "ignore", storageNode);
                if (fileDownloadInfo == null)
                    return null;
            }
            return ObjectStorageSingle.Instance.GetFile(fileDownloadInfo.FileUrl,progressCallback);
        }
        /// <summary>
        /// 根据断点续传断点信息和文件实体类信息从服务端动态获取请求权限凭证,并从服务端获取对应字节流
        /// </summary>
        /// <param name="fileDownloadInfo">文件实体类信息</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <param name="from">后台要下载的文件块</param>
        /// <param name="to">后台要下载的文件块终点位置</param>
        /// <param name="progressCallback">进度回调(可为null)</param>
        /// <returns></returns>
        public byte[] GetFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode,long from, long to, Action<double> progressCallback = null)
        {
            if (fileDownloadInfo == null ||string.IsNullOrWhiteSpace(fileDownloadInfo.FileName))
                return null;
            else if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl) || fileDownloadInfo.FileUrl.IndexOf("127.0.0.1") > -1)//腾讯采集Url有bug
            {
                fileDownloadInfo = GetDownloadInfo(fileDownloadInfo.FileName, "ignore", storageNode);
                if (fileDownloadInfo == null)
                    return null;
            }
            return ObjectStorageSingle.Instance.GetFile(fileDownloadInfo.FileUrl,from,to,progressCallback);
        }
        /// <summary>
        /// 根本文件信息从服务端动态获取请求权限凭证,并从服务端批量下载文件到客户端
        /// </summary>
        /// <param name="tempFolder">客户端内部临时文件目录</param>
        /// <param name="fileList">文件实体类信息集合</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <param name="progressCallback">进度回调(可为null)</param>
        /// <returns></returns>
        public bool DownloadFiles(string tempFolder, StorageNodeType storageNode, List<RootPathFileInfo> fileList, Action<double> progressCallback = null)
        {
            // A blank temp folder is rejected before anything is sent, since every local path
            // below is built from it.
            if (string.IsNullOrWhiteSpace(tempFolder))
                return false;

            GetObjectStorageTokenInfoListRequest request = new GetObjectStorageTokenInfoListRequest();
            List<GetObjectStorageTokenInfoRequest> requestList = new List<GetObjectStorageTokenInfoRequest>();
            foreach (RootPathFileInfo model in fileList)
            {
                // Each file gets its local target by replacing every occurrence of the text
                // RootPath in its root path. For example, RootPath\a with a temp folder of D:\tmp
                // gives D:\tmp\a.
                requestList.Add(new GetObjectStorageTokenInfoRequest()
                {
                    FilePath = model.RootPath.Replace("RootPath", tempFolder),
                    FileName = model.UFileName,
                    Method = System.Net.Http.HttpMethod.Get.Method
                });
            }
            request.RequestList = requestList;
            request.StorageNode = storageNode;
            // All files share one round trip; a null converted result makes the whole batch return
            // false without touching storage.
            var result= GetObjectStorageTokenInfoListResult.Convert(LeafAgency.AgencySend(request));
            if (result != null)
            {
                // The server's result list, not the input list, decides which files are downloaded
                // and where, through the returned FilePath.
                List<ObjectFileInfo> realFileList = result.ResultList
                    .Select(info => new ObjectFileInfo
                    {
                        Authorization = info.Authorization,
                        FileName = info.FileName,
                        FilePath = info.FilePath,
                        RequestUrl = info.FileUrl
                    }).ToList();
              // The batch yields a single boolean from the singleton; no per-file outcome is
              // returned here.
              return  ObjectStorageSingle.Instance.DownloadFiles(realFileList, progressCallback);
            }
            return false;
        }
        /// <summary>
        /// 根本文件信息从服务端动态获取请求权限凭证,并从服务端批量删除文件
        /// </summary>
        /// <param name="fileList">文件实体类信息集合</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <param name="progressCallback">进度回调(可为null)</param>
        /// <returns></returns>
        public bool DeleteFiles(StorageNodeType storageNode, List<RootPathFileInfo> fileList, Action<double> progressCallback = null)
        {
            // Delete requests carry only the file name and the DELETE method; no local path or
            // folder check is involved.
            GetObjectStorageTokenInfoListRequest request = new GetObjectStorageTokenInfoListRequest();
            List<GetObjectStorageTokenInfoRequest> requestList = new List<GetObjectStorageTokenInfoRequest>();
            foreach (RootPathFileInfo model in fileList)
            {
                requestList.Add(new GetObjectStorageTokenInfoRequest()
                {
                    FileName = model.UFileName,
                    Method = System.Net.Http.HttpMethod.Delete.Method
                });
            }
            request.RequestList = requestList;
            request.StorageNode = storageNode;
            // As with the download batch, one round trip signs every deletion, and a null
            // converted result returns false.
            var result = GetObjectStorageTokenInfoListResult.Convert(LeafAgency.AgencySend(request));
            if (result != null)
            {
                // FilePath is not copied here; each object gets only the name, the signed URL and
                // its authorization.
                List<ObjectFileInfo> realFileList = result.ResultList
                    .Select(info => new ObjectFileInfo
                    {
                        Authorization = info.Authorization,
                        FileName = info.FileName,
                        RequestUrl = info.FileUrl
                    }).ToList();
                return ObjectStorageSingle.Instance.DeleteFiles(realFileList, progressCallback);
            }
            return false;
        }
        /// <summary>
        /// 指定文件前缀查找文件
        /// </summary>
        /// <param name="fileQuery">文件前缀查询关键字(指存储在服务端的文件名称，非客户端磁盘本地文件名称)</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <returns></returns>
        public ObjectFileItemList SearchFiles(string fileQuery,StorageNodeType storageNode)
        {
            // A blank query returns null without contacting the server.
            if (string.IsNullOrWhiteSpace(fileQuery))
                return null;
            GetObjectStorageTokenInfoRequest request = new GetObjectStorageTokenInfoRequest();
            request.FileName = fileQuery;
            request.StorageNode = storageNode;
            // The query travels as the file name of a GET token request, and the returned URL and
            // authorization are passed as they are to the singleton's search.
            request.Method = System.Net.Http.HttpMethod.Get.Method;
            var objectFileToken = GetObjectStorageTokenInfoResult.Convert(LeafAgency.AgencySend(request));
            if (objectFileToken != null)
                return ObjectStorageSingle.Instance.SearchFiles( objectFileToken.FileUrl,objectFileToken.Authorization);
            return null;
        }
        /// <summary>
        /// 根本文件信息从服务端动态获取请求权限凭证,并从服务端批量获取字节流
        /// </summary>
        /// <param name="fileDownloadInfoList">文件实体类信息</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <param name="progressCallback">进度回调(可为null)</param>
        /// <returns></returns>
        public IEnumerable<byte[]> GetFiles(List<ObjectFileDownloadInfo> fileDownloadInfoList, StorageNodeType storageNode, Action<double> progressCallback = null)
        {
            if (fileDownloadInfoList != null && fileDownloadInfoList.Count > 0)
            {
                // Select is deferred, so each file is fetched only when the sequence is
                // enumerated, and again on every later enumeration. Entries without a usable URL are
                // looked up on the server, and yield an empty array when that lookup fails.
                return fileDownloadInfoList.Select(downloadInfo => !string.IsNullOrWhiteSpace(downloadInfo.FileUrl) && downloadInfo.FileUrl.IndexOf("127.0.0.1") < 0 ? ObjectStorageSingle.Instance.GetFile(downloadInfo.FileUrl,progressCallback) : (GetFile(downloadInfo, storageNode, progressCallback) ?? new byte[] { }));
            }
            // Null or empty input gives an empty list, never null.
            return new List<byte[]>();
        }
        /// <summary>
        /// 从服务端获取文件下载信息
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="storageNode">枚举：1-内部；2-外部；3-CDN</param>
        /// <returns></returns>
        private ObjectFileDownloadInfo GetDownloadInfo(string fileName,string filePath,StorageNodeType storageNode)
        {
            // Both values must be non-blank; the path is not sent to the server, only copied into
            // the result.
            if (string.IsNullOrWhiteSpace(fileName) || string.IsNullOrWhiteSpace(filePath))
                return null;
            GetObjectStorageUrlRequest request = new GetObjectStorageUrlRequest();
            request.FileName = fileName;
            request.StorageNode = storageNode;
            // Only the file name and node type are sent; a null reply or a null conversion both
            // give null to the caller.
            var downloadFileInfoResult = LeafAgency.AgencySend(request);
            if (downloadFileInfoResult != null)
            {
                var objectFileDownloadInfo = GetObjectStorageUrlResult.Convert(downloadFileInfoResult);
                if (objectFileDownloadInfo != null)
                {
                    // The server's FileName replaces the requested one in the returned entry.
                    return new ObjectFileDownloadInfo() {  FileUrl = objectFileDownloadInfo.FileUrl,FileName = objectFileDownloadInfo.FileName,FileLocalPath= filePath };
                }
            }
            return null;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Disposes the agency received in the constructor, so an agency shared with other
            // helpers is disposed for them too.
            if (LeafAgency != null)
                LeafAgency.Dispose();
        }
    }
}
