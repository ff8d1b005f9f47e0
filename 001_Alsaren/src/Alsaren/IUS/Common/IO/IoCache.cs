/*
 * Pairs a cache file path with its open stream. CreateCache creates the Cache folder under
 * CommonParameters.DataFolder if needed. It then creates a .cache file named from
 * IdHelper.Generate, truncating any file of that name, and opens it for shared read and write.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.IO
{
    public class IoCache
    {
        public string CacheFile { get; }

        public System.IO.Stream Stream { get; }

        public IoCache(string cacheFile, System.IO.Stream stream)
        {
            CacheFile = cacheFile;
            Stream = stream;
        }

        public static IoCache CreateCache()
        {
            string folder = Path.Combine(CommonParameters.DataFolder, "Cache");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string fileName = IdHelper.Generate<string>() + ".cache";
            string filePath = Path.Combine(folder, fileName);
            var stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            return new IoCache(filePath, stream);
        }
    }
}
