/*
 * Declares storage operations that work directly on request URLs: uploading from a path or byte
 * array, server-side copy, multi-file upload, whole or ranged download, delete and listing. Each
 * call receives its own URL plus either a header dictionary or an authorization string, so nothing
 * in the interface binds an instance to one endpoint or credential.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Solid;
using System.Net.Http.Headers;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo
{
    public interface IObjectStorage
    {
        /// <summary>
        /// 上传单个文件
        /// </summary>
        bool UploadFile(string filePath, string mimeType, string requestUrl, Dictionary<string, string> heads, ProductInfoHeaderValue productInfoHeader,
            Action<double> progressCallback = null);

        /// <summary>
        /// 上传单个文件
        /// </summary>
        bool UploadFile(byte[] fileData, MediaTypeHeaderValue mediaTypeHeaderValue, string requestUrl, Dictionary<string, string> heads, ProductInfoHeaderValue productInfoHeader,
            Action<double> progressCallback = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// 复制文件
        /// </summary>
        bool CopyFile(string destinationUrl, string sourceFileUrl, Dictionary<string, string> heads);

        /// <summary>
        /// 上传多个文件
        /// </summary>
        bool UploadFiles(List<ObjectFileInfo> uFileInfos, Dictionary<string, string> heads, ProductInfoHeaderValue productInfoHeader);

        /// <summary>
        /// 下载单个文件
        /// </summary>
        bool DownloadFile(string filePath, string requestUrl, Action<double> progressCallback = null, CancellationTokenSource cancelTokenSource = null);

        /// <summary>
        /// 下载多个文件
        /// </summary>
        bool DownloadFiles(List<ObjectFileInfo> uFileInfos, Action<double> progressCallback = null);

        /// <summary>
        /// 批量删除文件
        /// </summary>
        bool DeleteFile(string requestUrl, string authorization);

        /// <summary>
        /// 查找文件列表
        /// </summary>
        ObjectFileItemList SearchFiles(string requestUrl, string authorization);

        /// <summary>
        /// Returns the range bounded by from and to as a byte array in memory instead of writing it
        /// to a file.
        /// </summary>
        byte[] GetFile(string requestUrl, long from, long to, Action<double> progressCallback = null);

        /// <summary>
        /// Ranged counterpart of DownloadFile that writes the range bounded by from and to into
        /// filePath.
        /// </summary>
        bool DownloadFile(string filePath, string requestUrl, long from, long to, Action<double> progressCallback = null);
    }
}
