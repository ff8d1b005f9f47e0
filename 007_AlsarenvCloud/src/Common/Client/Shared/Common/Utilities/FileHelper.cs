using System;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Utilities
{
    public static class FileHelper
    {
        #region const field

        /// <summary>
        ///     Buffer size
        /// </summary>
        private const int BufferSize = 64;
        #endregion

        /// <summary>
        /// Copy file
        /// </summary>
        /// <param name="source">source</param>
        /// <param name="dest">destination</param>
        public static void CopyFile(string source, string dest)
        {
            // The source is opened read-only, so a missing source file throws before the
            // destination is created or truncated.
            using (FileStream stream = new FileStream(source, FileMode.Open, FileAccess.Read))
            {
                // FileMode.Create truncates an existing destination; WriteThrough with the small
                // buffer asks the OS to push each write past its cache.
                using (FileStream fileStream = new FileStream(dest, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, BufferSize, FileOptions.WriteThrough))
                {
                    stream.CopyTo(fileStream);
                }
            }
        }

        #region Delete File


        /// <summary>
        /// Deletes file if exists.
        /// </summary>
        /// <param name="filePath">File path</param>
        public static void DeleteFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            // Failures are logged and swallowed, so callers cannot tell whether the file was
            // actually removed.
            try
            {
                if (File.Exists(filePath))
                {
                    // A read-only attribute would make File.Delete throw, so attributes are reset
                    // first.
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Exception when delete file {0},detail:{1}", filePath, ex));
            }
        }

        #endregion

        /// <summary>
        /// Save data to file
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <param name="data">file data</param>
        public static void SaveFile(string filePath, byte[] data)
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                fileStream.Write(data, 0, data.Length);
            }
        }

        #region Save File

        /// <summary>
        /// Save object to json string file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="filePath"></param>
        public static void SaveToJsonFile<T>(T model, string filePath)
        {
            string jsonData = JsonHelper.SerializerToJsonString(model, true);
            // UTF8Encoding.GetBytes emits no byte order mark, so the file holds only the JSON
            // text.
            byte[] dataBytes = new UTF8Encoding().GetBytes(jsonData);
            SaveFile(filePath, dataBytes);
        }

        #endregion Save File

        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="filePath">文件的路径</param>
        /// <returns>返回文件的大小，单位（MB）</returns>
        public static long GetFileSize(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            // Integer division truncates to whole megabytes, e.g. 5,000,000 bytes / 1,048,576
            // gives 4, and a file under 1 MB gives 0.
            return fileInfo.Length / 1048576;
        }

        /// <summary>
        /// 是否超过文件最大限制
        /// </summary>
        /// <param name="filePath"> 文件路径</param>
        /// <param name="maxFileSize">文件最大限制大小，默认为4MB</param>
        /// <returns></returns>
        public static bool HasExceededMaxFileSize(string filePath, int maxFileSize = 4)
        {
            long fileSize = new FileInfo(filePath).Length;
            // Compares in bytes, so with the default of 4 any file larger than exactly 4 MB
            // returns true.
            return fileSize > maxFileSize * 1048576L;
        }
    }
}
