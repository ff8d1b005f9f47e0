/*
 * Builds request URLs and UCloud Authorization headers for one UFile bucket from its UFileConfig,
 * signing locally with the configured private key. One UFileSign is registered per storage node in
 * UFileSignInstance. Callers use GetUrl and SignRequest together for each file, so the URL and the
 * signature name the same object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures.Storage;

namespace Alsaren.vCloud.Common.Storage.ObjectStorageInfo.Authorization
{
    public class UFileSign
    {
        private UFileConfig _ufileConfig;

        public string Id
        {
            get
            {
                return _ufileConfig.Bucket + _ufileConfig.UcloudProxySuffix;
            }
        }

        public UFileSign(UFileConfig ufileConfig)
        {
            _ufileConfig = ufileConfig;
        }

        public UFileConfig GetConfig()
        {
            return _ufileConfig;
        }

        /// <summary>
        /// 获取UCloud请求路径
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string GetUrl(string fileName)
        {
            return
                "http://" + _ufileConfig.Bucket + _ufileConfig.UcloudProxySuffix
                + (string.IsNullOrEmpty(fileName) ? "" : "/" + fileName);
        }

        /// <summary>
        /// 本地签名算法  注意：HTTP_VERB为请求方法，PUT/GET/DELETE/HEAD
        /// https://docs.ucloud.cn/api/ufile-api/sign
        /// </summary>
        /// <param name="method"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string SignRequest(string method, string fileName)
        {
            var contentTypeStr = string.Empty;
            // A content type is included only for PUT requests on names that have an extension.
            // For GET, DELETE or HEAD, the content-type line of the signed text stays empty.
            if (fileName.LastIndexOf(".") > -1 && method == HttpMethod.Put.Method)
            {
                contentTypeStr = HttpClientHelper.GetMimeType(fileName.Substring(fileName.LastIndexOf(".")));
            }

            //签名
            var sign = string.Empty;
            sign += "UCloud ";
            sign += _ufileConfig.UcloudPublicKey;
            sign += ":";

            // The string to sign is method, an empty line, content type, an empty line and
            // "/bucket/fileName", joined by newlines. The server must receive matching values, or
            // the signature will not verify.
            var text = method + "\n";
            text += "\n";
            text += contentTypeStr;
            text += "\n";
            text += "\n";
            text += "/" + _ufileConfig.Bucket + "/" + fileName;

            HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(_ufileConfig.UcloudPrivateKey));
            // The header ends up as "UCloud <publicKey>:<Base64 of the HMAC-SHA1 of the text>".
            var hex = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
            sign += hex;
            return sign;
        }

        /// <summary>
        /// 获取文件签名列表
        /// </summary>
        /// <param name="uFileSignRequests"></param>
        /// <returns></returns>
        public List<ObjectFileSignOutput> GetSignList(List<ObjectFileSignInput> uFileSignRequests)
        {
            var fileSignResults = new ConcurrentBag<ObjectFileSignOutput>();
            // Signing runs in parallel into a ConcurrentBag, so the output order is unrelated to
            // the input order. Callers must match results by RequestUrl, because no input index is
            // carried.
            uFileSignRequests.AsParallel().ForAll(f =>
            {
                fileSignResults.Add(new ObjectFileSignOutput
                {
                    RequestUrl = GetUrl(f.FileName),
                    Authorization = SignRequest(f.Method, f.FileName)
                });
            });

            return fileSignResults.ToList();
        }

        public string GetUFileName()
        {
            // The result has the form "<yyyyMMdd>_<HH>_<id>.dat" in UTC wherever Path.Combine
            // joins with a backslash, because backslashes are replaced by underscores.
            string fileName = IdHelper.Generate<string>() + ".dat";
            var curDatePath = DateTime.UtcNow.ToString("yyyyMMdd");
            var curHourPath = DateTime.UtcNow.ToString("HH");
            return Path.Combine(Path.Combine(curDatePath, curHourPath), fileName).Replace("\\", "_");
        }
    }
}
