/*
 * Extension methods that write an IBuffer's bytes, either appended to an existing stream or into a
 * new file. Both choose a path by the buffer's concrete type. A FileBuffer is copied in 1 MiB
 * blocks through ReadBytes so its whole content is never held at once, and a ByteBuffer is written
 * in one call. A CompositBuffer writes each inner buffer in turn. A buffer of any other type
 * writes nothing.
 */
using System.IO;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Utilities
{
    public static class BufferSaver
    {
        public static void Save(this IBuffer buffer, Stream stream)
        {
            // Moving to the end makes Save append after any existing content, so the stream must
            // support seeking and Length.
            stream.Position = stream.Length;
            if (buffer is FileBuffer)
            {
                var size = buffer.Size;
                const int block = 1 * 1024 * 1024;
                // Example: a size of 2.5 MiB gives n = 2 full blocks, and the remaining 0.5 MiB is
                // read as a tail starting at offset 2 MiB.
                var n = size / block;
                for (var i = 0; i < n; i++)
                {
                    var bytes = ((FileBuffer) buffer).ReadBytes(block * i, block);
                    stream.Write(bytes, 0, bytes.Length);
                    size -= block;
                }

                if (size > 0)
                {
                    var bytes = ((FileBuffer) buffer).ReadBytes(n * block, size);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            else if (buffer is ByteBuffer)
            {
                // Writes buffer.Size bytes starting at the beginning of the array.
                stream.Write(((ByteBuffer) buffer).GetBytes(), 0, buffer.Size);
            }
            else if (buffer is CompositBuffer)
            {
                foreach (var b in ((CompositBuffer) buffer).Buffers)
                {
                    stream.Write(b.GetBytes(), 0, b.Size);
                }
            }
        }

        public static void SaveAs(this IBuffer buffer, string filePath)
        {
            // File.Create truncates an existing file, so unlike Save this replaces the content
            // instead of appending.
            using (var fs = File.Create(filePath))
            {
                if (buffer is FileBuffer)
                {
                    var size = buffer.Size;
                    // The block logic is the same as in Save: full 1 MiB blocks first, then one
                    // shorter tail if bytes remain.
                    const int block = 1 * 1024 * 1024;
                    var n = size / block;
                    for (var i = 0; i < n; i++)
                    {
                        var bytes = ((FileBuffer) buffer).ReadBytes(block * i, block);
                        fs.Write(bytes, 0, bytes.Length);
                        size -= block;
                    }

                    if (size > 0)
                    {
                        var bytes = ((FileBuffer) buffer).ReadBytes(n * block, size);
                        fs.Write(bytes, 0, bytes.Length);
                    }
                }
                else if (buffer is ByteBuffer)
                {
                    fs.Write(((ByteBuffer) buffer).GetBytes(), 0, buffer.Size);
                }
                else if (buffer is CompositBuffer)
                {
                    foreach (var b in ((CompositBuffer) buffer).Buffers)
                    {
                        fs.Write(b.GetBytes(), 0, b.Size);
                    }
                }
            }
        }
    }
}
