/*
 * Recursive file-system helpers for copying, moving, creating and deleting directory trees.
 * CopyDirectory recreates the source folder itself under the destination, while
 * CopyDirectoryConent merges only the source's contents into the destination. MoveDirectory is a
 * CopyDirectory followed by a recursive delete of the source, with any failure logged and reported
 * as false. DeleteDirectory walks the tree itself so that file attributes can be reset before each
 * file is deleted.
 */
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class DirectoryHelper
    {
        /// <summary>
        /// If the copy fails partway, the source stays intact and a partial copy may remain. If the
        /// delete fails, both copies remain. Either way the exception is logged and false is
        /// returned.
        /// </summary>
        public static bool MoveDirectory(string sourcePath, string destPath)
        {
            try
            {
                CopyDirectory(sourcePath, destPath);
                Directory.Delete(sourcePath, true);
            }
            #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
                #pragma warning restore CA1031 // Do not catch general exception types
            {
                Logger.WriteLineError($"Move directory error:{ex}");
                return false;
            }

            return true;
        }

        public static void CopyDirectory(string sourcePath, string destPath)
        {
            var source = new DirectoryInfo(sourcePath);
            // The source folder's own name is appended. Example: CopyDirectory("C:\a", "D:\b")
            // writes into D:\b\a, and the subfolder C:\a\x goes into D:\b\a\x.
            var dest = Path.Combine(destPath, source.Name);

            if (!Directory.Exists(dest))
            {
                Directory.CreateDirectory(dest);
            }

            foreach (var fileInfo in source.GetFiles())
            {
                // Existing files with the same name are overwritten.
                fileInfo.CopyTo(Path.Combine(dest, fileInfo.Name), true);
            }

            foreach (var directoryInfo in source.GetDirectories())
            {
                // Each subdirectory is passed the new folder as its parent, so the nesting
                // recreated by the line above carries down the tree.
                CopyDirectory(directoryInfo.FullName, dest);
            }
        }
        /// <summary>
        /// Copies what is inside sourcePath straight into destPath, with no extra level. A missing
        /// source does nothing and raises no error.
        /// </summary>
        public static void CopyDirectoryConent(string sourcePath, string destPath)
        {
            if (Directory.Exists(sourcePath))
            {
                if (!Directory.Exists(destPath))
                {
                    Directory.CreateDirectory(destPath);
                }

                var dir = new DirectoryInfo(sourcePath);
                foreach (var f in dir.GetFiles())
                {
                    f.CopyTo(Path.Combine(destPath, f.Name), true);
                }
                foreach (var d in dir.GetDirectories())
                {
                    string newSourpath = Path.Combine(destPath, d.Name);
                    CopyDirectoryConent(d.FullName, newSourpath);
                }
            }
        }

        public static void CopyDirectoryConent(string sourcePath, string destPath, IEnumerable<string> fileExtensions)
        {
            if (Directory.Exists(sourcePath))
            {
                if (!Directory.Exists(destPath))
                {
                    Directory.CreateDirectory(destPath);
                }

                var dir = new DirectoryInfo(sourcePath);
                // FileInfo.Extension includes the leading dot, so entries must look like ".png".
                // Subdirectories are still created even when no file in them matches.
                foreach (var f in dir.GetFiles().Where(f => fileExtensions.Contains(f.Extension)))
                {
                    f.CopyTo(Path.Combine(destPath, f.Name), true);
                }
                foreach (var d in dir.GetDirectories())
                {
                    string newSourpath = Path.Combine(destPath, d.Name);
                    CopyDirectoryConent(d.FullName, newSourpath, fileExtensions);
                }
            }
        }

        public static void CreateDirectory(string directory)
        {
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        public static void DeleteDirectory(string directory)
        {
            // Throws if the directory does not exist.
            var files = Directory.GetFiles(directory);
            var dirs = Directory.GetDirectories(directory);

            foreach (var file in files)
            {
                // Resetting attributes to Normal clears flags such as read-only before the delete.
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (var dir in dirs)
            {
                DeleteDirectory(dir);
            }

            // Non-recursive delete: by this point all files and subfolders have been removed
            // above.
            Directory.Delete(directory, false);
        }
    }
}
