/*
 * Exposes an existing file as a buffer that is read in slices by offset, with its hash computed
 * once when opened. The stream stays open for reading and writing, with shared access, until
 * Dispose or DeleteFile closes it.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.IO
{
    public class FileBuffer : IBuffer, IDisposable
    {
        public int Size => (int)_stream.Length;
        public byte[] HashCode { get; }
        private Stream _stream;
        private string _filePath;
        private bool _disposed;

        public FileBuffer(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }

            _filePath = filePath;
            _stream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

            HashCode = MD5.GetHash(_stream);
        }

        ~FileBuffer()
        {
            Dispose(false);
        }

        public byte[] GetBytes()
        {
            // Always throws, so callers must read the file in slices with ReadBytes.
            throw new InvalidOperationException("Do not call this API because the file size may be very large.");
        }

        public byte[] ReadBytes(int offset, int size)
        {
            // Offset must lie in [0, length); the position is set on every call, so earlier reads
            // do not affect later ones.
            if (offset < 0 || offset >= _stream.Length)
            {
                throw new IndexOutOfRangeException($"Offset {offset} out of range.");
            }

            _stream.Position = offset;
            byte[] bytes = new byte[size];
            int readBytes = _stream.Read(bytes, 0, size);
            // A short read throws: with a 100-byte file, ReadBytes(90, 20) reads 10 bytes and
            // fails.
            if (readBytes != size)
            {
                throw new InvalidOperationException($"Can not read {size} bytes.");
            }

            return bytes;
        }

        public void DeleteFile()
        {
            // The stream is closed first so the file is no longer held open when it is deleted.
            Dispose(false);
            if (File.Exists(_filePath))
            {
                File.Delete(_filePath);
            }
        }

        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _stream.Dispose();
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public override string ToString()
        {
            return $"FileBuffer, Size:{Size}";
        }
    }
}
