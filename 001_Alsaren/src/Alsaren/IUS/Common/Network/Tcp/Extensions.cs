/*
 * Writes and reads the small values of a handshake directly on a link's streams. An int goes out
 * as its four BitConverter bytes, and a string as its byte count followed by its bytes. Every
 * write is flushed, so each value leaves at once. Reads go through Read or ReadAsync, which keep
 * reading until the exact byte count has arrived.
 */
using System;
using System.Text;
using System.Threading.Tasks;

namespace Alsaren.IUS.Common.Network.Tcp.Extensions
{
    /// <summary>
    /// Handshake values on a TCP link: ints little-endian as BitConverter writes them, strings as an int byte
    /// count followed by UTF-8 bytes.
    /// </summary>
    public static class TcpExtensions
    {
        public static void WriteInt(this ITcp tcp, int value)
        {
            var bytes = BitConverter.GetBytes(value);
            tcp.WriteStream.Write(bytes, 0, bytes.Length);
            tcp.WriteStream.Flush();
        }

        public static void WriteString(this ITcp tcp, string value)
        {
            // A null string is sent as an empty one: a zero count and no bytes. ReadString then
            // returns an empty string, not null.
            var bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            tcp.WriteInt(bytes.Length);
            tcp.WriteStream.Write(bytes, 0, bytes.Length);
            tcp.WriteStream.Flush();
        }

        public static int ReadInt(this ITcp tcp) => BitConverter.ToInt32(Read(tcp, 4), 0);

        public static string ReadString(this ITcp tcp)
        {
            var size = tcp.ReadInt();
            // A count of 0 skips the read loop and gives an empty string.
            return Encoding.UTF8.GetString(Read(tcp, size));
        }

        public static async Task WriteIntAsync(this ITcp tcp, int value)
        {
            var bytes = BitConverter.GetBytes(value);
            await tcp.WriteStream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
            await tcp.WriteStream.FlushAsync().ConfigureAwait(false);
        }

        public static async Task WriteStringAsync(this ITcp tcp, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            await tcp.WriteIntAsync(bytes.Length).ConfigureAwait(false);
            await tcp.WriteStream.WriteAsync(bytes, 0, bytes.Length).ConfigureAwait(false);
            await tcp.WriteStream.FlushAsync().ConfigureAwait(false);
        }

        public static async Task<int> ReadIntAsync(this ITcp tcp) => BitConverter.ToInt32(await ReadAsync(tcp, 4).ConfigureAwait(false), 0);

        private static byte[] Read(ITcp tcp, int size)
        {
            var bytes = new byte[size];
            // A stream read may return fewer bytes than asked, so the loop keeps reading into the
            // rest of the array. For example, 4 bytes arriving as 3 and then 1 take two reads. A
            // return of 0 means the peer closed the link before the value was complete.
            for (int read = 0, count; read < size; read += count)
                if ((count = tcp.ReadStream.Read(bytes, read, size - read)) == 0)
                    throw new ConnectionAbortException();
            return bytes;
        }

        private static async Task<byte[]> ReadAsync(ITcp tcp, int size)
        {
            var bytes = new byte[size];
            // Same loop as Read, awaiting each chunk instead of blocking the thread.
            for (int read = 0, count; read < size; read += count)
                if ((count = await tcp.ReadStream.ReadAsync(bytes, read, size - read).ConfigureAwait(false)) == 0)
                    throw new ConnectionAbortException();
            return bytes;
        }
    }
}
