using System.IO;
using System.Linq;

namespace Alsaren.IUS.Common.Utilities
{
    /// <summary>
    /// 16-byte MD5 hashes of buffers, streams and files; GetHashString gives the hash as lowercase hex.
    /// </summary>
    public static class MD5
    {
        public static byte[] GetHash(byte[] data)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return md5.ComputeHash(data);
        }

        /// <summary>
        /// Hashes the stream from its start and leaves it at its start.
        /// </summary>
        public static byte[] GetHash(Stream stream)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                stream.Position = 0;
                var hash = md5.ComputeHash(stream);
                stream.Position = 0;
                return hash;
            }
        }

        public static string GetHashString(Stream stream) => ToHex(GetHash(stream));

        public static string GetHashString(this byte[] data) => ToHex(GetHash(data));

        private static string ToHex(byte[] hash) => string.Concat(hash.Select(b => b.ToString("x2")));
    }
}
