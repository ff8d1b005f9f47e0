/*
 * Static helpers for copying, saving, deleting, sizing and listing files. The delete helpers reset
 * file attributes first so that read-only files can be removed, and they log failures instead of
 * throwing. The copy and save helpers let IO exceptions reach the caller. SaveToJsonFile chains
 * JsonHelper's serializer to SaveFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Utilities
{
    public static class FileHelper
    {
        private const int BufferSize = 64;

        public static void CopyFile(string source, string dest)
        {
            // The destination is created or truncated, uses a 64-byte buffer, and is written
            // through to disk.
            using (var sourceStream = new FileStream(source, FileMode.Open, FileAccess.Read))
            using (var destStream = new FileStream(dest, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite,
                BufferSize, FileOptions.WriteThrough))
            {
                sourceStream.CopyTo(destStream);
            }
        }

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
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    File.Delete(filePath);

                    // After deletion only paths that contain the text json are logged.
                    if (filePath.Contains("json"))
                    {
                        Logger.WriteLineInfo($"Delete ReportTemplate：{filePath}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Exception when delete file {filePath},detail:{ex}");
            }
        }

        public static void SaveFile(string filePath, byte[] data)
        {
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                fs.Write(data, 0, data.Length);
            }
        }

        public static void SaveToJsonFile<T>(T model, string filePath)
        {
            var content = JsonHelper.SerializerToJsonString(model);
            var bytes = new System.Text.UTF8Encoding().GetBytes(content);
            SaveFile(filePath, bytes);
        }

        public static long GetFileSize(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            // Returns whole megabytes, rounded down: a 1,572,864-byte file reports 1, and any file
            // under 1 MiB reports 0.
            return fileInfo.Length / 1024 / 1024;
        }

        public static bool HasExceededMaxFileSize(string filePath, int maxFileSize = 4)
        {
            // The long cast keeps the product from overflowing int; the default of 4 means more
            // than 4,194,304 bytes.
            return new FileInfo(filePath).Length > (long)maxFileSize * 1024 * 1024;
        }

        /// <summary>
        /// Empties the folder recursively but leaves directoryPath itself in place; the first
        /// exception stops the walk and is only logged.
        /// </summary>
        public static void DeleteFolderAndFiles(string directoryPath)
        {
            try
            {
                var entries = Directory.GetFileSystemEntries(directoryPath);
                foreach (var entry in entries)
                {
                    if (File.Exists(entry))
                    {
                        File.SetAttributes(entry, FileAttributes.Normal);
                        File.Delete(entry);
                    }
                    else
                    {
                        DeleteFolderAndFiles(entry);
                    }

                    // A subfolder that the recursive call emptied is removed here, since
                    // Directory.Delete without recursion needs an empty folder.
                    if (Directory.Exists(entry))
                    {
                        Directory.Delete(entry);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete all files error：{ex}");
            }
        }

        public static IEnumerable<FileInfo> GetFilesByExtension(string folderPath, string extension)
        {
            if (Directory.Exists(folderPath))
            {
                var folder = new DirectoryInfo(folderPath);
                // The extension match is exact, case-sensitive and includes the dot, e.g. ".json";
                // a folder that does not exist gives an empty array.
                return folder.GetFiles().Where(f => f.Extension == extension);
            }

            return new FileInfo[] { };
        }

        public static void SaveFile(string filePath, string content)
        {
            // Passing false overwrites the file instead of appending to it.
            using (var writer = new StreamWriter(filePath,false))
            {
                writer.Write(content);
            }
        }
    }
}
