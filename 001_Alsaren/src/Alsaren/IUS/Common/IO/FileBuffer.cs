/*
 * Exposes a file on disk as an IBuffer without loading it. The file is opened for shared read and
 * write at construction and hashed from the stream, and writers read it piece by piece through
 * ReadBytes. Size is the stream length cast to int. Dispose or the finalizer closes the stream;
 * DeleteFile closes it and then removes the file.
 */
using System;
using System.IO;

namespace Alsaren.IUS.Common.IO
{
    public class FileBuffer : IBuffer, IDisposable
    {
        private readonly System.IO.Stream _stream;
        private readonly string _filePath;

        #region Implementation of IBuffer

        /// <summary>
        /// The size of buffer.
        /// </summary>
        public int Size => (int) _stream.Length;

        /// <summary>
        /// The hash code of buffer.
        /// </summary>
        public byte[] HashCode { get; }

        /// <summary>
        /// Get raw data from buffer.
        /// </summary>
        /// <returns>Raw data.</returns>
        public byte[] GetBytes()
        {
            throw new InvalidOperationException("Do not call this API because the file size may be very large.");
        }

        public byte[] ReadBytes(int offset, int size)
        {
            // An offset equal to the length is rejected. A read that returns fewer than size
            // bytes, such as one running past the end, throws InvalidOperationException.
            if (offset < 0 || offset >= _stream.Length)
            {
                throw new IndexOutOfRangeException(string.Format("Offset {0} out of range.", offset));
            }
            // Seeking before every read lets callers request blocks in any order.
            _stream.Position = offset;
            var buffer = new byte[size];
            if (_stream.Read(buffer, 0, size) != size)
            {
                throw new InvalidOperationException(string.Format("Can not read {0} bytes.", size));
            }
            return buffer;
        }

        public void DeleteFile()
        {
            // The stream is closed first because it holds the file open.
            Dispose(false);
            if (File.Exists(_filePath))
            {
                File.Delete(_filePath);
            }
        }

        #endregion

        public FileBuffer(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }
            _filePath = filePath;
            _stream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            // The hash is taken only once, so later changes to the file do not show in HashCode.
            HashCode = Utilities.MD5.GetHash(_stream);
        }

        ~FileBuffer()
        {
            Dispose(false);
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

        private bool _disposed;

        public override string ToString()
        {
            return string.Format("FileBuffer, Size:{0}", Size);
        }
    }
}
