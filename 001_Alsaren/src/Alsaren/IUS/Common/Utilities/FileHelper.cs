/*
 * Static file-system helpers for copying, deleting, sizing and writing files and for clearing
 * directory trees. The delete helpers catch every exception and log it through Logger instead of
 * throwing, while the copy and write helpers let I/O exceptions reach the caller. SaveToJsonFile
 * chains JsonHelper serialisation into the byte-array SaveFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// 文件操作类
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Internal buffer size in bytes passed to the destination FileStream in CopyFile.
        /// </summary>
        private const int BufferSize = 64;
        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="source">源文件</param>
        /// <param name="dest">目标文件</param>
        public static void CopyFile(string source, string dest)
        {
            using (FileStream sourceStream = new FileStream(source, FileMode.Open, FileAccess.Read))
            {
                // FileMode.Create overwrites an existing target, and WriteThrough makes writes go
                // through intermediate caching straight to the device.
                using (FileStream destStream = new FileStream(dest, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, BufferSize, FileOptions.WriteThrough))
                {
                    sourceStream.CopyTo(destStream);
                }
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public static void DeleteFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            try
            {
                if (File.Exists(filePath))
                {
                    //权限
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    // Attributes were reset just above so that read-only files can be deleted too.
                    File.Delete(filePath);

                    // Only paths containing "json" anywhere, including folder names, produce an
                    // info log entry.
                    if (filePath.Contains("json"))
                    {
                        Alsaren.IUS.Common.Log.Logger.WriteLineInfo("Delete ReportTemplate：" + filePath);
                    }
                }

            }
            catch (Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError(string.Format("Exception when delete file {0},detail:{1}", filePath, e));
            }
        }

        /// <summary>
        /// 创建文件并写入
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="data">数据</param>
        public static void SaveFile(string filePath, byte[] data)
        {
            using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                stream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Json文件保存
        /// </summary>
        /// <typeparam name="T">模型</typeparam>
        /// <param name="model">模型对象</param>
        /// <param name="filePath">文件路径</param>
        public static void SaveToJsonFile<T>(T model, string filePath)
        {
            string jsonString = JsonHelper.SerializerToJsonString(model);
            // The JSON is indented, because SerializerToJsonString formats by default, and the
            // target file is overwritten.
            byte[] data = new System.Text.UTF8Encoding().GetBytes(jsonString);

            SaveFile(filePath, data);
        }

        public static long GetFileSize(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // Whole mebibytes, truncated by integer division: a 1.9 MiB file gives 1, and anything
            // under 1048576 bytes gives 0. A missing file throws.
            return fileInfo.Length / 1024 / 1024;
        }

        public static bool HasExceededMaxFileSize(string filePath, int maxFileSize = 4)
        {
            // True only when the size is strictly greater than the limit, so a file of exactly 4
            // MiB with the default does not exceed it; the cast to long keeps the product from
            // overflowing int for large limits.
            return new FileInfo(filePath).Length > (long)maxFileSize * 1024 * 1024;
        }

        /// <summary>
        /// 删除文件夹下文件
        /// </summary>
        /// <param name="directoryPath">文件夹路径</param>
        public static void DeleteFolderAndFiles(string directoryPath)
        {
            try
            {
                // Only the contents are removed and directoryPath itself remains. The first
                // failure stops the whole loop and is logged, so some entries can be left behind.
                string[] fileList = Directory.GetFileSystemEntries(directoryPath);
                foreach (string file in fileList)
                {
                    if (File.Exists(file))
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                        File.Delete(file);
                    }
                    else
                    {
                        // Recursing empties the subdirectory so the non-recursive Directory.Delete
                        // below can remove it.
                        DeleteFolderAndFiles(file);
                    }

                    if (Directory.Exists(file))
                    {
                        Directory.Delete(file);
                    }
                }
            }
            catch (Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError(string.Format("Delete all files error：{0}", e));
            }
        }

        /// <summary>
        /// Deletes every directory below root that holds no file (after its own empty subdirectories are gone);
        /// root itself stays.
        /// </summary>
        public static void DeleteEmptyDirectoryWithGivenRoot(string root)
        {
            if (!Directory.Exists(root)) return;
            foreach (var directory in Directory.GetDirectories(root))
            {
                // Children are handled first, so a chain of nested empty folders collapses from
                // the bottom up in one call.
                DeleteEmptyDirectoryWithGivenRoot(directory);
                if (!Directory.EnumerateFileSystemEntries(directory).Any())
                {
                    Directory.Delete(directory);
                }
            }
        }

        /// <summary>
        /// 获取指定后缀文件
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static IEnumerable<FileInfo> GetFilesByExtension(string folderPath, string extension)
        {
            if (Directory.Exists(folderPath))
            {
                DirectoryInfo folder = new DirectoryInfo(folderPath);
                // Only files directly in the folder are searched. FileInfo.Extension includes the
                // leading dot and the comparison is ordinal and case-sensitive, so pass ".json",
                // not "json" or ".JSON".
                return folder.GetFiles().Where(f => f.Extension == extension);
            }

            return new FileInfo[0];
        }

        /// <summary>
        /// 保存成文件
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="content">内容</param>
        public static void SaveFile(string filePath, string content)
        {
            // Passing false for append means an existing file is replaced.
            using (var stream = new StreamWriter(filePath, false))
            {
                stream.Write(content);
            }
        }
    }
}
