/*
 * Declares uploads into the storage described by StorageInfo, taking the file as a byte array or a
 * path, and returns the stored file's address as a string. Two flags shape each upload:
 * isReturnCDNUrl chooses which form of address comes back, and isCopyFileToOtherNode asks for an
 * extra copy to another node. Credentials come from caller callbacks: a Func<string, string> for
 * the upload itself, and a Func that also receives header key/value pairs for the copy. CopydFile
 * copies an already-stored file to a named destination server.
 */
using Alsaren.IUS.Common.Network.Leaf;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Storage.Upload
{
    /// <summary>
    /// Only the first byte-array UploadFile leaves progress, cancellation and both flags optional,
    /// with isReturnCDNUrl defaulting to true and isCopyFileToOtherNode to false. The overload
    /// taking filePath, fileName and accountId is the only one that requires GetAuthentication.
    /// </summary>
    public interface IUploader
    {
        /// <summary>
        /// 上传一个文件。
        /// 要上传的文件名将包含在返回的地址中
        /// </summary>
        string UploadFile(
                    StorageInfo storageInfo,
                    byte[] fileData,
                    Action<double> progress = null,
                     CancellationTokenSource cancelTokenSource = null,
                    bool isReturnCDNUrl = true,
                    bool isCopyFileToOtherNode = false,
                    Func<string, string> GetAuthentication = null,
                    Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthorization = null);

        /// <summary>
        /// 上传一个文件。
        /// 要上传的文件名将包含在返回的地址中
        /// </summary>
        string UploadFile(
                    StorageInfo storageInfo,
                    string filePath,
                    string accountId,
                    Action<double> progress,
                    CancellationTokenSource cancelTokenSource,
                    bool isReturnCDNUrl,
                    bool isCopyFileToOtherNode,
                    Func<string, string> GetAuthentication = null,
                    Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthorization = null);

        /// <summary>
        /// 异步上传文件。
        /// 返回上传文件的地址
        /// </summary>
        Task<string> UploadFileAsync(
                            StorageInfo storageInfo,
                            byte[] fileData,
                            Action<double> progress,
                            CancellationTokenSource cancelTokenSource,
                            bool isReturnCDNUrl,
                            bool isCopyFileToOtherNode,
                            Func<string, string> GetAuthentication = null,
                            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthorization = null);

        /// <summary>
        /// 上传文件
        /// 返回上传文件的地址
        /// </summary>
        string UploadFile(StorageInfo storageInfo,
                                        string filePath,
                                        string fileName,
                                        string accountId,
                                        Action<double> progress,
                                        CancellationTokenSource cancelTokenSource,
                                        bool isReturnCDNUrl,
                                        bool isCopyFileToOtherNode,
                                        Func<string, string> GetAuthentication,
                                        Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthorization = null);
        /// <summary>
        /// Returns a list of strings instead of a single address. It is the only member with no
        /// progress callback or cancellation source, and its callback is named
        /// GetCopyAuthentication.
        /// </summary>
        List<string> CopydFile(StorageInfo storageInfo, string filePath, string fileName, string destinationServer,
            Func<string, List<KeyValuePair<string, string>>, string> GetCopyAuthentication = null);
    }
}
