/*
 * Keeps a sequence of images in a temporary .ced file beside the given path, and can pack that
 * file into one byte array and rebuild it. The public constructor opens the file in create mode,
 * where AddImage appends each image and records the offset where it starts. FromBytes writes a
 * fresh file and then uses the internal constructor in open mode, where GetImage seeks to a
 * recorded offset and reads one image back. An object is either only written or only read. Add,
 * get, pack and close share one lock because they all move the same stream position, and Close
 * deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenCameraExtendedData : IDisposable
    {
        private const string Header = "ALSAREN Camera Extended Data";
        private readonly OperationMode _operationMode;
        private readonly Stream _stream;
        private readonly AlsarenStreamReader _reader;
        private readonly AlsarenStreamWriter _writer;
        private readonly string _filePath;
        private bool _disposed;
        private bool _closed;
        /// <summary>
        /// Holds the file offset where each image record starts, in the order the images were
        /// added, so entry i locates image i for GetImage.
        /// </summary>
        private readonly List<long> _imagePositionList;

        public int ImageCount { get; private set; }

        public AlsarenCameraExtendedData(string path)
        {
            // FileMode.Create truncates any existing file at this path; in this mode only the
            // writer is set and the reader stays null.
            _filePath = path + ".ced";
            _operationMode =  OperationMode.Create;
            _stream = new FileStream(_filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            _writer = new AlsarenStreamWriter(_stream);
            _imagePositionList = new List<long>();
        }

        internal AlsarenCameraExtendedData(string path, List<long> positionList)
        {
            _filePath = path+".ced";
            _operationMode =  OperationMode.Open;
            _stream = new FileStream(_filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            _reader = new AlsarenStreamReader(_stream);
            // The list is used as given, so its offsets must match the records as they are laid
            // out in this file.
            _imagePositionList = positionList;
            ImageCount = _imagePositionList.Count;
        }

        private readonly object _addGetLocker = new object();

        public void AddImage(AlsarenImage image)
        {
            if (_operationMode != OperationMode.Create)
            {
                throw new InvalidOperationException("Can not add image under open mode.");
            }

            lock (_addGetLocker)
            {
                // The offset is taken before writing, so it points at the start of the block that
                // ReadBytes later reads in GetImage.
                var position = _stream.Position;
                _writer.WriteBytes(image.ToBytes());
                _imagePositionList.Add(position);
                ImageCount++;
            }
        }

        public AlsarenImage GetImage(int index)
        {
            if (_operationMode != OperationMode.Open)
            {
                throw new InvalidOperationException("Can not open image under create mode.");
            }

            // The index is checked against the count fixed at construction, so valid indices run
            // from 0 to ImageCount - 1.
            if (index >= ImageCount || index < 0)
            {
                throw new IndexOutOfRangeException("Can not find image Data");
            }

            lock (_addGetLocker)
            {
                _stream.Position = _imagePositionList[index];
                var imageData = _reader.ReadBytes();
                return AlsarenImage.FromBytes(imageData);
            }
        }

        public void Close()
        {
            if (!_closed)
            {
                lock (_addGetLocker)
                {
                    _stream.Dispose();
                    // The file exists only as long as this object does; after Close, its images
                    // can be recovered only from bytes returned earlier by ToBytes.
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
                // With no images the header is not written either, and the result is a zero-length
                // array.
                if (!_imagePositionList.Any())
                {
                    return new byte[0];
                }

                using (var ms = new MemoryStream())
                {
                    var writer = new AlsarenStreamWriter(ms);
                    writer.WriteString(Header);
                    writer.WriteLongs(_imagePositionList.ToArray());
                    // Rewinding copies the whole file from its start; CopyTo leaves the position
                    // at the end, so a later AddImage still appends.
                    _stream.Position = 0;
                    _stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

        public static AlsarenCameraExtendedData FromBytes(byte[] bytes,string path)
        {
            using (var ms = new MemoryStream(bytes))
            {
                ms.Position = 0;
                var reader = new AlsarenStreamReader(ms);
                var header = reader.ReadString();
                if (!string.Equals(header, Header))
                {
                    return null;
                }

                // These offsets were recorded in the source file. They stay valid because every
                // record is rewritten in the same order, with the same WriteBytes framing,
                // starting at offset 0.
                var positions = reader.ReadLongs();
                using (var fs = new FileStream(path+".ced", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    var writer = new AlsarenStreamWriter(fs);
                    for (var index = 0; index < positions.Length; index++)
                    {
                        writer.WriteBytes(reader.ReadBytes());
                    }
                }
                // The using block has already closed the new file before the open-mode constructor
                // opens it again.
                return new AlsarenCameraExtendedData(path, positions.ToList());
            }
        }
    }
}
