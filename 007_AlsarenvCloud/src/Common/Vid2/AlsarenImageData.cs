/*
 * Reads or writes a container file of frames. In Create mode, frames are appended to a side file
 * named with a ".tmp" suffix while their start offsets are recorded. Close then writes the header,
 * probe, format, extended data and offset table to the real path, copies the frames after them and
 * deletes the side file. In Open mode, the constructor reads that header and offset table, and
 * GetImage seeks to one offset to decode a frame. One lock orders stream access so that a seek and
 * its read, or a position capture and its write, are not interleaved.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2
{
    public class AlsarenImageData : IDisposable
    {
        private readonly OperationMode _operationMode;
        private readonly Stream _stream;
        private readonly AlsarenStreamReader _reader;
        private readonly AlsarenStreamWriter _writer;
        private readonly string _filePath;
        /// <summary>
        /// Offsets of each frame's length prefix: in Create mode they are relative to the start of
        /// the side file until Close shifts them; in Open mode they are absolute within the file.
        /// </summary>
        private readonly List<long> _imagePositionList;
        private bool _disposed = false;
        private bool _closed;
        private const string Header = "ALSAREN IMAGE DATA";

        public int Version { get; }

        public int ImageCount { get; private set; }

        public AlsarenProbe Probe { get; private set; }

        /// <summary>
        /// ImageFormat is only assigned from the file in Open mode, so a created file always
        /// records Jpeg.
        /// </summary>
        public VidImageFormat ImageFormat { get; } = VidImageFormat.Jpeg;

        public byte[] ExtendedData { get; set; }

        private readonly object _addGetLocker = new object();

        public AlsarenImageData(string filePath, OperationMode mode)
        {
            _filePath = filePath;
            _operationMode = mode;
            ExtendedData = new byte[0];
            if (mode == OperationMode.Create)
            {
                var tempFilePath = _filePath + ".tmp";
                // ReadWrite access lets Close rewind this stream and copy it into the final file.
                _stream = new FileStream(tempFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                _writer = new AlsarenStreamWriter(_stream);
                Version = 3;
                Probe = null;
                _imagePositionList = new List<long>();
                ImageCount = 0;
            }
            else
            {
                _stream = new FileStream(_filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                _reader = new AlsarenStreamReader(_stream);
                var header = _reader.ReadString();
                // A header mismatch disposes the stream before throwing, since a failed
                // constructor leaves the caller no object to close.
                if (header != Header)
                {
                    _stream.Dispose();
                    throw new InvalidDataException("File is not a VID file.");
                }

                Version = _reader.ReadInt();
                var probeBytes = _reader.ReadBytes();
                Probe = AlsarenProbe.FromBytes(probeBytes);
                ImageFormat = (VidImageFormat) _reader.ReadInt();
                ExtendedData = _reader.ReadBytes();
                _imagePositionList = new List<long>(_reader.ReadLongs());
                ImageCount = _imagePositionList.Count;
            }
        }

        public void AddProbe(AlsarenProbe probe)
        {
            Probe = probe;
        }

        public void AddExtendedData(byte[] extendedData)
        {
            ExtendedData = extendedData;
        }

        public void AddImage(AlsarenImage image)
        {
            if (_closed)
            {
                throw new InvalidOperationException("ImageData closed.");
            }

            if (_operationMode != OperationMode.Create)
            {
                throw new InvalidOperationException("Can not add image under open mode.");
            }

            lock (_addGetLocker)
            {
                // The position is captured before writing, so the stored offset points at the
                // 4-byte length prefix that GetImage's ReadBytes expects.
                var position = _stream.Position;
                _writer.WriteBytes(image.ToBytes());
                _imagePositionList.Add(position);
                ImageCount++;
            }
        }

        public AlsarenImage GetImage(int index)
        {
            if (_closed)
            {
                throw new InvalidOperationException("ImageData closed.");
            }

            if (_operationMode != OperationMode.Open)
            {
                throw new InvalidOperationException("Can not open image under create mode.");
            }

            if (index >= ImageCount || index < 0)
            {
                throw new IndexOutOfRangeException("Can not find image Data");
            }

            lock (_addGetLocker)
            {
                _stream.Position = _imagePositionList[index];
                var imageBytes = _reader.ReadBytes();
                return AlsarenImage.FromBytes(imageBytes);
            }
        }

        public void Close()
        {
            if (!_closed)
            {
                lock (_addGetLocker)
                {
                    if (_operationMode == OperationMode.Create)
                    {
                        using (var newStream = File.Create(_filePath))
                        {
                            var writer = new AlsarenStreamWriter(newStream);
                            writer.WriteString(Header);
                            writer.WriteInt(Version);
                            writer.WriteBytes(Probe.ToBytes());
                            writer.WriteInt((int) ImageFormat);
                            writer.WriteBytes(ExtendedData);
                            // The offset table is written with WriteLongs as a 4-byte length plus
                            // 8 bytes per entry, and the frames follow it. For example, with 100
                            // bytes of header so far and 3 frames, offset is 28 and addOffset is
                            // 128, so a frame at side-file position 0 lands at 128.
                            var offset = _imagePositionList.Count * 8 + 4;
                            var addOffset = newStream.Length + offset;
                            for (var i = 0; i < _imagePositionList.Count; i++)
                            {
                                _imagePositionList[i] = _imagePositionList[i] + addOffset;
                            }
                            writer.WriteLongs(_imagePositionList.ToArray());
                            // Rewinding is needed because after AddImage the stream sits at its
                            // end.
                            _stream.Position = 0;
                            _stream.CopyTo(newStream);
                        }
                    }

                    // The side stream is disposed before the delete so the file is no longer held
                    // open.
                    _stream.Dispose();
                    if (_operationMode == OperationMode.Create)
                    {
                        var tempFilePath = _filePath + ".tmp";
                        File.Delete(tempFilePath);
                    }
                }

                _closed = true;
            }
        }

        /// <summary>
        /// Close runs only on the first call; later calls just keep the flag set.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_disposed)
                Close();
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
