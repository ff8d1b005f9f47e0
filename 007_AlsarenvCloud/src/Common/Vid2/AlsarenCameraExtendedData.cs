/*
 * Keeps serialized images in a side file named after the given path plus ".ced", and records where
 * each image starts. Create mode starts an empty file that AddImage appends to. Open mode is
 * reached only through FromBytes and reads images back by index. ToBytes packs a header string,
 * the offset list and the whole side file into one array, and FromBytes checks that header and
 * rebuilds the side file from it. Add, get, export and close all move the one shared stream
 * position, so they share a single lock; Close deletes the side file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenCameraExtendedData : IDisposable
    {
        /// <summary>
        /// Decides whether AddImage or GetImage may run; only the writer is set in Create mode and
        /// only the reader in Open mode.
        /// </summary>
        private readonly OperationMode _operationMode;
        private readonly Stream _stream;
        private readonly AlsarenStreamReader _reader;
        private readonly AlsarenStreamWriter _writer;
        private readonly string _filePath;

        private bool _disposed = false;
        private bool _closed = false;
        private const string Header = "ALSAREN Camera Extended Data";
        /// <summary>
        /// Byte offset of each image's first byte in the side file, in the order the images were
        /// added; GetImage(i) seeks to entry i.
        /// </summary>
        private readonly List<long> _imagePositionList;
        public int ImageCount { get; private set; }
        /// <summary>
        /// Serializes every use of _stream, whose position is moved by add, get, export and close
        /// alike.
        /// </summary>
        private readonly object _addGetLocker = new object();
        public AlsarenCameraExtendedData(string path)
        {
            // For example, "exam1" becomes "exam1.ced".
            _filePath = path + ".ced";
            _operationMode = OperationMode.Create;
            // FileMode.Create truncates any existing file of that name, so the first image starts
            // at offset 0.
            _stream = new FileStream(_filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            _writer = new AlsarenStreamWriter(_stream);
            _imagePositionList = new List<long>();
        }

        /// <summary>
        /// Used by FromBytes once the side file has been rebuilt; the list passed in is stored by
        /// reference as the offset table.
        /// </summary>
        internal AlsarenCameraExtendedData(string path, List<long> positionList)
        {
            _filePath = path + ".ced";
            _operationMode = OperationMode.Open;
            _stream = new FileStream(_filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            _reader = new AlsarenStreamReader(_stream);
            _imagePositionList = positionList;
            ImageCount = _imagePositionList.Count;
        }

        public void AddImage(AlsarenImage image)
        {
            if (_operationMode != OperationMode.Create)
            {
                throw new InvalidOperationException("Can not add image under open mode.");
            }
            lock (_addGetLocker)
            {
                // The position before the write is the image's offset: if the first framed image
                // takes 1,000 bytes, it is stored at 0 and the second at 1,000.
                var p = _stream.Position;
                _writer.WriteBytes(image.ToBytes());
                _imagePositionList.Add(p);
                ImageCount++;
            }
        }

        public AlsarenImage GetImage(int index)
        {
            if (_operationMode != OperationMode.Open)
            {
                throw new InvalidOperationException("Can not open image under create mode.");
            }
            // Valid indexes run from 0 to ImageCount - 1; the check runs before the lock is taken.
            if (index >= ImageCount || index < 0)
            {
                throw new IndexOutOfRangeException("Can not find image Data");
            }
            lock (_addGetLocker)
            {
                // Seeks to the stored offset so ReadBytes reads exactly one framed image block.
                _stream.Position = _imagePositionList[index];
                var readArray = _reader.ReadBytes();
                return AlsarenImage.FromBytes(readArray);
            }
        }

        public void Close()
        {
            // The _closed flag makes repeated calls harmless; after closing, the side file and its
            // images are gone.
            if (!_closed)
            {
                lock (_addGetLocker)
                {
                    _stream.Dispose();
                    File.Delete(_filePath);
                }
                _closed = true;
            }
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                Close();
                GC.SuppressFinalize(this);
                _disposed = true;
            }
        }

        public byte[] ToBytes()
        {
            lock (_addGetLocker)
            {
                // With no images the result is an empty array with no header.
                if (!_imagePositionList.Any())
                {
                    return new byte[0];
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    AlsarenStreamWriter writer = new AlsarenStreamWriter(stream);
                    writer.WriteString(Header);
                    writer.WriteLongs(_imagePositionList.ToArray());

                    // Rewinds because writes leave the stream at its end; the raw file, offsets
                    // already framed, follows the header and offset list.
                    _stream.Position = 0;

                    _stream.CopyTo(stream);
                    return stream.ToArray();
                }
            }
        }

        public static AlsarenCameraExtendedData FromBytes(byte[] bytes, string path)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                stream.Position = 0;
                AlsarenStreamReader reader = new AlsarenStreamReader(stream);
                // A wrong header makes the method return null rather than throw.
                var checkHeader = reader.ReadString();
                if (!string.Equals(checkHeader, Header))
                {
                    return null;
                }
                var imageIndex = reader.ReadLongs();

                using (FileStream fileStream = new FileStream(path + ".ced", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    var writer = new AlsarenStreamWriter(fileStream);
                    // Copies one framed block per offset in the same order, so the stored offsets
                    // again match the rebuilt file.
                    for (int i = 0; i < imageIndex.Length; i++)
                    {
                        writer.WriteBytes(reader.ReadBytes());
                    }
                }
                // Reopens the file just written in Open mode, using the offsets read from the
                // array.
                return new AlsarenCameraExtendedData(path, imageIndex.ToList());
            }
        }
    }
}
