using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Authorization;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Interface;
using Alsaren.vCloud.Protocol.Infrastructures.Storage;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Authorization
{
    public class UFileWithoutServerHelper : IUFileStorageHelper
    {
        /// <summary>
        /// Held only so that Dispose can release it; no other member here uses it.
        /// </summary>
        public ILeafAgency LeafAgency { get; }
        public UFileWithoutServerHelper(ILeafAgency leafAgency)
        {
            LeafAgency = leafAgency;
        }
        public void Dispose()
        {
            if (LeafAgency != null)
            {
                LeafAgency.Dispose();
            }
        }


        /// <summary>
        /// 获取上传文件名切换sign、http请求节点
        /// </summary>
        /// <param name="fileDownloadInfo"></param>
        /// <param name="storageNode"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public bool DownloadFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode,
            Action<double> progressCallback = null)
        {
            // Both a local path and a URL are required here, so the blank-URL branch below only
            // matters to the byte-returning overloads.
            if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileLocalPath) ||
                string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl))
            {
                return false;
            }

            // A loopback URL is replaced by the bucket URL that the signer builds from FileName,
            // together with the same local path.
            if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl)
                || fileDownloadInfo.FileUrl.IndexOf("127.0.0.1") > -1)
            {
                fileDownloadInfo = GetDownloadInfo(fileDownloadInfo.FileName, fileDownloadInfo.FileLocalPath,
                    storageNode);
                if (fileDownloadInfo == null)
                {
                    return false;
                }
            }

            // Only the path and URL are passed on; the Authorization computed while rebuilding the
            // URL is not forwarded.
            return
                ObjectStorageSingle.Instance.DownloadFile(fileDownloadInfo.FileLocalPath, fileDownloadInfo.FileUrl,
                    progressCallback);
        }
        /// <summary>
        /// Applies the same path checks and URL rebuilding as the overload above, and forwards the
        /// byte range from..to to the transfer layer.
        /// </summary>
        public bool DownloadFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, long from, long to,
            Action<double> progressCallback = null)
        {
            if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileLocalPath) ||
                string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl)
                || fileDownloadInfo.FileUrl.IndexOf("127.0.0.1") > -1)
            {
                fileDownloadInfo = GetDownloadInfo(fileDownloadInfo.FileName, fileDownloadInfo.FileLocalPath,
                    storageNode);
                if (fileDownloadInfo == null)
                {
                    return false;
                }
            }

            return
                ObjectStorageSingle.Instance.DownloadFile(fileDownloadInfo.FileLocalPath, fileDownloadInfo.FileUrl, from, to,
                    progressCallback);
        }

        /// <summary>
        /// 获取文件byte数组
        /// </summary>
        /// <param name="fileDownloadInfo"></param>
        /// <param name="storageNode"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public byte[] GetFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, Action<double> progressCallback = null)
        {
            // FileName is required instead of a local path, because a blank or loopback URL is
            // rebuilt from it.
            if (fileDownloadInfo == null || string.IsNullOrWhiteSpace(fileDownloadInfo.FileName))
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl)
                || fileDownloadInfo.FileUrl.IndexOf("127.0.0.1") > -1)
            {
                // GetDownloadInfo returns null when the path is blank, so a non-blank path is
                // passed even though the bytes are returned rather than saved.
                fileDownloadInfo = GetDownloadInfo(fileDownloadInfo.FileName, "ignore",
                    storageNode);
                if (fileDownloadInfo == null)
                {
                    return null;
                }
            }

            return ObjectStorageSingle.Instance.GetFile(fileDownloadInfo.FileUrl, progressCallback);
        }

        /// <summary>
        /// Applies the same checks and URL rebuilding as the GetFile above, and forwards the byte
        /// range from..to.
        /// </summary>
        public byte[] GetFile(ObjectFileDownloadInfo fileDownloadInfo, StorageNodeType storageNode, long from, long to, Action<double> progressCallback = null)
        {
            if (fileDownloadInfo == null || string.IsNullOrWhiteSpace(fileDownloadInfo.FileName))
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(fileDownloadInfo.FileUrl)
                || fileDownloadInfo.FileUrl.IndexOf("127.0.0.1") > -1)
            {
                fileDownloadInfo = GetDownloadInfo(fileDownloadInfo.FileName, "ignore",
                    storageNode);
                if (fileDownloadInfo == null)
                {
                    return null;
                }
            }

            return ObjectStorageSingle.Instance.GetFile(fileDownloadInfo.FileUrl, from, to, progressCallback);
        }

        /// <summary>
        /// 下载多个不同文件
        /// </summary>
        /// <param name="tempFolder"></param>
        /// <param name="storageNode"></param>
        /// <param name="fileList"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public bool DownloadFiles(string tempFolder, StorageNodeType storageNode, List<RootPathFileInfo> fileList,
            Action<double> progressCallback = null)
        {
            if (string.IsNullOrWhiteSpace(tempFolder))
            {
                return false;
            }

            var objectFileSignClientInputList = new List<ObjectFileSignClientInput>();
            foreach (var downloadFileInfo in fileList)
            {
                objectFileSignClientInputList.Add(new ObjectFileSignClientInput
                {
                    FilePath = downloadFileInfo.RootPath.Replace("RootPath", tempFolder),
                    FileName = downloadFileInfo.UFileName,
                    Method = HttpMethod.Get.Method,
                    StorageNodeType = storageNode
                });
            }

            //获取签名信息
            var fileInfoList = GetSignInfos(objectFileSignClientInputList);
            // GetSignInfos returns one entry per input, so this is false only when fileList is
            // empty.
            if (fileInfoList != null && fileInfoList.Count > 0)
            {
                var objectFileInfoList = fileInfoList.Select(f => new ObjectFileInfo
                {
                    Authorization = f.Authorization,
                    FileName = f.FileName,
                    FilePath = f.FilePath,
                    RequestUrl = f.RequestUrl
                }).ToList();

                //下载文件
                return ObjectStorageSingle.Instance.DownloadFiles(objectFileInfoList, progressCallback);
            }

            return false;
        }
        /// <summary>
        /// 删除多个
        /// </summary>
        /// <param name="storageNode"></param>
        /// <param name="fileList"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public bool DeleteFiles(StorageNodeType storageNode, List<RootPathFileInfo> fileList,
            Action<double> progressCallback = null)
        {
            // Builds signed DELETE requests. No local path is set, because nothing is written to
            // disk.
            var objectFileSignClientInputList = new List<ObjectFileSignClientInput>();
            foreach (var downloadFileInfo in fileList)
            {
                objectFileSignClientInputList.Add(new ObjectFileSignClientInput
                {
                    FileName = downloadFileInfo.UFileName,
                    Method = HttpMethod.Delete.Method,
                    StorageNodeType = storageNode
                });
            }

            //获取签名信息
            var fileInfoList = GetSignInfos(objectFileSignClientInputList);
            // As in DownloadFiles, the count is zero only for an empty fileList.
            if (fileInfoList != null && fileInfoList.Count > 0)
            {
                var objectFileInfodList = fileInfoList.Select(f => new ObjectFileInfo
                {
                    Authorization = f.Authorization,
                    FileName = f.FileName,
                    RequestUrl = f.RequestUrl
                }).ToList();
                return ObjectStorageSingle.Instance.DeleteFiles(objectFileInfodList, progressCallback);
            }

            return false;
        }

        /// <summary>
        /// 查询文件列表
        /// </summary>
        /// <param name="fileQuery"></param>
        /// <param name="storageNode"></param>
        /// <returns></returns>
        public ObjectFileItemList SearchFiles(string fileQuery, StorageNodeType storageNode)
        {
            if (string.IsNullOrWhiteSpace(fileQuery))
            {
                return null;
            }

            // The query text is signed as if it were a file name with a GET request. The resulting
            // URL and Authorization go to SearchFiles, which parses the listing.
            var objectFileInfo = GetSignInfo(new ObjectFileSignClientInput
            {
                FileName = fileQuery,
                Method = HttpMethod.Get.Method,
                StorageNodeType = storageNode
            });
            if (objectFileInfo != null)
            {
                // A null return means either a blank query or no signer registered for
                // storageNode.
                return ObjectStorageSingle.Instance.SearchFiles(objectFileInfo.RequestUrl, objectFileInfo.Authorization);
            }

            return null;
        }
        public IEnumerable<byte[]> GetFiles(List<ObjectFileDownloadInfo> fileDownloadInfoList,
            StorageNodeType storageNode, Action<double> progressCallback = null)
        {
            //查询签名服务
            return GetSignInfos(fileDownloadInfoList.Select(downloadInfo => new ObjectFileSignClientInput
            {
                FileName = downloadInfo.FileName,
                Method = HttpMethod.Get.Method,
                StorageNodeType = storageNode
            }).ToList()).Select(signInfo => !string.IsNullOrWhiteSpace(signInfo.RequestUrl) ?
                        ObjectStorageSingle.Instance.GetFile(signInfo.RequestUrl, progressCallback) : new byte[0]);
        }

        /// <summary>
        /// Returns null when fileName or filePath is blank, or when no signer is registered for
        /// storageNode. Otherwise it returns the signed bucket URL with the given local path.
        /// </summary>
        private ObjectFileDownloadInfo GetDownloadInfo(string fileName, string filePath, StorageNodeType storageNode)
        {
            if (string.IsNullOrWhiteSpace(fileName) || string.IsNullOrWhiteSpace(filePath))
            {
                return null;
            }

            //获取签名信息
            var signClientObj = GetSignInfo(new ObjectFileSignClientInput
            {
                FileName = fileName,
                FilePath = filePath,
                StorageNodeType = storageNode,
                Method = HttpMethod.Get.Method
            });
            if (signClientObj != null)
            {
                return new ObjectFileDownloadInfo
                {
                    FileUrl = signClientObj.RequestUrl,
                    FileName = signClientObj.FileName,
                    FileLocalPath = filePath
                };
            }

            return null;
        }

        /// <summary>
        /// Keeps the input order and adds a null entry wherever GetSignInfo finds no signer, so the
        /// output count always equals the input count.
        /// </summary>
        private List<ObjectFileSignClientOutput> GetSignInfos(List<ObjectFileSignClientInput> uFileSignClientInputs)
        {
            //查询签名服务
            var objectFileInfoList = new List<ObjectFileSignClientOutput>();
            foreach (var input in uFileSignClientInputs)
            {
                //查询签名服务
                objectFileInfoList.Add(GetSignInfo(input));
            }
            return objectFileInfoList;
        }

        private ObjectFileSignClientOutput GetSignInfo(ObjectFileSignClientInput input)
        {
            // Returns null when the node's key was never registered with UFileSignInstance.
            var uFileSign = UFileSignInstance.GetUFileSignNode(input.StorageNodeType);
            if (uFileSign != null)
            {
                var objectFileSign = new ObjectFileSignClientOutput
                {
                    RequestUrl = uFileSign.GetUrl(input.FileName),
                    FileName = input.FileName,
                    FilePath = input.FilePath,
                    Authorization = uFileSign.SignRequest(input.Method, input.FileName)
                };

                // The content type is set for any method when the name has an extension.
                // SignRequest, however, includes it in the signature only for PUT.
                var extensionIndex = input.FileName.LastIndexOf(".");
                if (extensionIndex > -1)
                {
                    var contentType = HttpClientHelper.GetMimeType(input.FileName.Substring(extensionIndex));
                    objectFileSign.ContentType = MediaTypeHeaderValue.Parse(contentType);
                }
                return objectFileSign;
            }

            return null;
        }
    }
}
