/*
 * Parses a server file token of the form url/name into its two parts, and ToString joins them back
 * with a slash.
 */
using System;
using System.IO;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{

    /// <summary>
    /// 服务器返回的文件标志
    /// </summary>
    public class FileToken
    {
        /// <summary>
        /// 下载地址
        /// </summary>
        public string Url { get; }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="fileToken">文件标志</param>
        public FileToken(string fileToken)
        {
            // Splits on every '/', so exactly one slash is needed: "abc/x.png" gives Url "abc" and
            // FileName "x.png", while "a/b/c" or a token with no slash throws
            // InvalidDataException.
            var tokens = fileToken.Split('/');
            if (tokens.Length == 2)
            {
                Url = tokens[0];
                FileName = tokens[1];
            }
            else
            {
                throw new InvalidDataException("Wrong file token format");
            }
        }
        /// <summary>
        /// 返回文件名
        /// </summary>
        /// <returns>文件名</returns>
        public override string ToString()
        {
            return Url + "/" + FileName;
        }
    }
}
