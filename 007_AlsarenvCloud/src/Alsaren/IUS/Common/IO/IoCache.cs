/*
 * Pairs a cache file path with its open stream.
 */
using System.IO;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.IO
{
    public class IoCache
    {
        public string CacheFile { get; }
        public Stream Stream { get; }

        public IoCache(string cacheFile, Stream stream)
        {
            CacheFile = cacheFile;
            Stream = stream;
        }

        /// <summary>
        /// Creates the Cache folder under the data folder if needed and opens a new read-write file
        /// named by IdHelper. FileMode.Create truncates any file already at that path, and the
        /// caller owns and must dispose the returned stream.
        /// </summary>
        public static IoCache CreateCache()
        {
            var cacheDirectory = Path.Combine(CommonParameters.DataFolder, "Cache");
            if (!Directory.Exists(cacheDirectory))
            {
                Directory.CreateDirectory(cacheDirectory);
            }

            var fileName = IdHelper.Generate<string>() + ".cache";
            var cacheFile = Path.Combine(cacheDirectory, fileName);
            var stream = new FileStream(cacheFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);

            return new IoCache(cacheFile, stream);
        }
    }
}
