/*
 * Writes the contents of an IBuffer to a stream or a new file, choosing the copy method by the
 * buffer's concrete type. File buffers are read and written in pieces of 1048576 bytes plus a
 * final shorter piece; byte buffers are written in one call; composite buffers are written child
 * by child in order. Any other IBuffer type writes nothing and raises no error.
 */
using System.Text;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Utilities
{
    public static class BufferSaver
    {
        public static void Save(this IBuffer buffer, System.IO.Stream stream)
        {
            //将指针移到最后
            stream.Position = stream.Length;

            FileBuffer fileBuffer = buffer as FileBuffer;
            //如果是文件缓冲区
            if (fileBuffer != null)
            {
                int size = fileBuffer.Size;
                // Number of whole pieces; for example a Size of 2621440 gives 2 pieces at offsets
                // 0 and 1048576, and the remaining 524288 bytes are read from offset 2097152
                // below.
                int byteCount = size / (1048576);
                for (int i = 0; i < byteCount; i++)
                {
                    //读写字节(读取第i个块，每次1048576读取)
                    byte[] bytes = fileBuffer.ReadBytes(1048576 * i, 1048576);
                    stream.Write(bytes, 0, bytes.Length);
                    size -= 1048576;
                }
                if (size > 0)
                {
                    byte[] bytes = fileBuffer.ReadBytes(1048576 * byteCount, size);
                    stream.Write(bytes, 0, bytes.Length);
                }

            }
            else
            {
                ByteBuffer bytesBuffer = buffer as ByteBuffer;
                //如果是Byte缓冲区
                if (bytesBuffer != null)
                {
                    // Only the first Size bytes of the array are written.
                    stream.Write(bytesBuffer.GetBytes(), 0, bytesBuffer.Size);
                }
                else
                {
                    CompositBuffer compositBuffer = buffer as CompositBuffer;
                    //如果是组合缓冲区
                    if (compositBuffer != null)
                    {
                        foreach (IBuffer tmpBuffer in compositBuffer.Buffers)
                        {
                            // Each child is written through GetBytes and Size directly, so a child
                            // that is itself a file buffer is read in one piece here rather than
                            // in chunks.
                            stream.Write(tmpBuffer.GetBytes(), 0, tmpBuffer.Size);
                        }
                    }
                }
            }
        }

        public static void SaveAs(this IBuffer buffer, string filePath)
        {
            // File.Create overwrites an existing file; unlike Save, writing starts at offset zero,
            // and the stream is closed when the method returns.
            using (var stream = System.IO.File.Create(filePath))
            {
                FileBuffer fileBuffer = buffer as FileBuffer;
                //如果是文件缓冲区
                if (fileBuffer != null)
                {
                    int size = fileBuffer.Size;
                    int byteCount = size / (1048576);
                    for (int i = 0; i < byteCount; i++)
                    {
                        //读写字节(读取第i个块，每次1048576读取)
                        byte[] bytes = fileBuffer.ReadBytes(1048576 * i, 1048576);
                        stream.Write(bytes, 0, bytes.Length);
                        size -= 1048576;
                    }
                    if (size > 0)
                    {
                        byte[] bytes = fileBuffer.ReadBytes(1048576 * byteCount, size);
                        stream.Write(bytes, 0, bytes.Length);
                    }

                }
                else
                {
                    ByteBuffer bytesBuffer = buffer as ByteBuffer;
                    //如果是Byte缓冲区
                    if (bytesBuffer != null)
                    {
                        stream.Write(bytesBuffer.GetBytes(), 0, bytesBuffer.Size);
                    }
                    else
                    {
                        CompositBuffer compositBuffer = buffer as CompositBuffer;
                        //如果是组合缓冲区
                        if (compositBuffer != null)
                        {
                            foreach (IBuffer tmpBuffer in compositBuffer.Buffers)
                            {
                                stream.Write(tmpBuffer.GetBytes(), 0, tmpBuffer.Size);
                            }
                        }
                    }
                }
            }
        }
    }
}
