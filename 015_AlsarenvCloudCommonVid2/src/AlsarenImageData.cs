/*
 * Reads and writes an image container laid out as a header string, a version, probe bytes, the
 * image format, extended data, a table of image start offsets, and then the image records. In
 * create mode, each added image is streamed into a ".tmp" file and its offset within that file is
 * recorded. Close then writes the header and offset table into the final file, shifts every offset
 * past them, copies the temp body in after them, and deletes the temp file. In open mode the
 * constructor reads the header and offset table, and GetImage seeks to a stored offset to read one
 * record. One lock serializes adding, getting and closing, because all of them move the same
 * stream position.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2
{
    /// <inheritdoc />
    public class AlsarenImageData : IDisposable
    {
        /// <summary>
        /// 操作模式
        /// </summary>
        private OperationMode _operationMode;

        /// <summary>
        /// 基础写流
        /// </summary>
        private readonly Stream _stream;

        /// <summary>
        /// Vinno读操作类
        /// </summary>
        private readonly AlsarenStreamReader _reader;

        /// <summary>
        /// Vinno写操作类
        /// </summary>
        private readonly AlsarenStreamWriter _writer;

        /// <summary>
        /// 添加与获取图片的锁
        /// </summary>
        private readonly object _addGetLocker = new object();

        /// <summary>
        /// 文件路径
        /// </summary>
        private readonly string _filePath;

        /// <summary>
        /// 图片文件头定位列表，在读取时提前生成。
        /// </summary>
        private readonly List<long> _imagePositionList;

        /// <summary>
        /// 是否已进行释放
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// 是否可进行写操作，当对象已经关闭后，不可写
        /// </summary>
        private bool _closed;

        /// <summary>
        /// 文件格式版本
        /// </summary>
        public int Version { get; }

        /// <summary>
        /// 图片数量
        /// </summary>
        public int ImageCount { get; private set; }

        /// <summary>
        /// 通用可扩展头定义
        /// </summary>
        private const string Header = "ALSAREN IMAGE DATA";

        /// <summary>
        /// 缓存数据通用可扩展时头定义
        /// </summary>
        private const string CacheHeader = "VINNOIMGCACHE";

        /// <summary>
        /// 探头信息
        /// </summary>
        public AlsarenProbe Probe { get; private set; }

        /// <summary>
        /// 图片格式
        /// </summary>
        public VidImageFormat ImageFormat { get; }

        /// <summary>
        /// 扩展数据
        /// </summary>
        public byte[] ExtendedData { get; set; }

        /// <summary>
        /// 构造函数，由VID文件创建图片数据对象
        /// </summary>
        /// <param name="filePath">VID文件地址</param>
        /// <param name="mode">操作模式</param>
        public AlsarenImageData(string filePath, OperationMode mode)
        {
            // If anything fails, the catch disposes whatever stream was opened and then rethrows,
            // so a failed construction does not keep the file handle.
            try
            {
                this.ImageFormat = VidImageFormat.Jpeg;
                _filePath = filePath;
                _operationMode = mode;
                this.ExtendedData = new byte[0];
                // Only Create is tested here; every other mode value takes the reading branch,
                // though GetImage still accepts only Open.
                if (mode == OperationMode.Create)
                {
                    //如果为创建模式，生成一个临时文件，每次添加图片都流式写入，当退出时，拷贝正文到文件底部，构建图片定位数组，写入文件头。
                    var tempPath = _filePath + ".tmp";
                    // FileMode.Create truncates a temp file left over from an earlier run, so
                    // recorded offsets always start at 0.
                    _stream =
                        new FileStream(tempPath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    _writer = new AlsarenStreamWriter(_stream);
                    this.Version = 3;
                    //第一次使用需手动添加
                    this.Probe = null;
                    // These entries are offsets within the temp file. Close rebases them to
                    // positions in the final file.
                    _imagePositionList = new List<long>();
                    ImageCount = 0;
                }
                else
                {
                    // When only the temp file exists, it is opened in place of the missing final
                    // file.
                    if (!File.Exists(_filePath) &&
                        File.Exists(_filePath + ".tmp"))
                    {
                        //单帧冻结极有可能保存到一半崩溃，此时只有临时文件。兼容该情况。
                        _filePath = _filePath + ".tmp";
                    }
                    //如果为读取或迭代模式，读取文件头，读取正文定位，并获取文件数。
                    _stream = new FileStream(_filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                    _reader = new AlsarenStreamReader(_stream);
                    // Both header constants are accepted here, whereas the stream constructor
                    // accepts only Header.
                    var head = _reader.ReadString();
                    if (head != Header && head != CacheHeader)
                    {
                        _stream.Dispose();
                        throw new InvalidDataException("File is not a VID file.");
                    }
                    this.Version = _reader.ReadInt();
                    var probeData = _reader.ReadBytes();
                    Probe = AlsarenProbe.FromBytes(probeData);
                    ImageFormat = (VidImageFormat)_reader.ReadInt();
                    ExtendedData = _reader.ReadBytes();
                    // Each stored value is an absolute stream position where a record starts, and
                    // the table length fixes ImageCount for the lifetime of the object.
                    _imagePositionList = new List<long>(_reader.ReadLongs());
                    ImageCount = _imagePositionList.Count;
                }
            }
            catch (Exception)
            {
                _stream?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 构造函数，根据数据流创建图片数据对象
        /// </summary>
        /// <param name="stream">包含图片数据的数据流</param>
        public AlsarenImageData(Stream stream)
        {
            try
            {
                this.ImageFormat = VidImageFormat.Jpeg;
                ExtendedData = new byte[0];
                //初始化流和读取类，读取文件头，读取正文定位，并获取文件数。
                _stream = stream;
                // The object takes ownership of the passed stream and disposes it on failure or in
                // Close. Because _filePath stays null, Close writes and deletes nothing on this
                // path.
                _reader = new AlsarenStreamReader(_stream);
                var head = _reader.ReadString();
                if (head != Header)
                {
                    _stream.Dispose();
                    throw new InvalidDataException("File is not a VID file.");
                }
                this.Version = _reader.ReadInt();
                var probeData = _reader.ReadBytes();
                Probe = AlsarenProbe.FromBytes(probeData);
                ImageFormat = (VidImageFormat)_reader.ReadInt();
                ExtendedData = _reader.ReadBytes();
                _imagePositionList = new List<long>(_reader.ReadLongs());
                ImageCount = _imagePositionList.Count;
            }
            catch (Exception)
            {
                _stream?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// 添加探头信息
        /// </summary>
        /// <param name="probe">AlsarenProbe 探头信息对象</param>
        public void AddProbe(AlsarenProbe probe)
        {
            this.Probe = probe;
        }

        /// <summary>
        /// 添加扩展数据
        /// </summary>
        /// <param name="extendedData">扩展数据</param>
        public void AddExtendedData(byte[] extendedData)
        {
            this.ExtendedData = extendedData;
        }

        /// <summary>
        /// 向数据文件中添加图像
        /// </summary>
        /// <param name="image">包含图像数据的VinnoImage对象</param>
        public void AddImage(AlsarenImage image)
        {
            if (_closed)
                throw new InvalidOperationException("ImageData closed.");
            if (_operationMode != OperationMode.Create)
                throw new InvalidOperationException("Can not add image under open mode.");
            lock (_addGetLocker)
            {
                // The position is captured before writing so that the entry points at the start of
                // the record, and GetImage reads it back with the matching ReadBytes.
                var imagePosition = _stream.Position;
                _writer.WriteBytes(image.ToBytes());
                _imagePositionList.Add(imagePosition);
                ImageCount++;
            }
        }

        /// <summary>
        /// 按序号获取图像数据
        /// </summary>
        /// <param name="index">索引值</param>
        /// <returns>AlsarenImage</returns>
        public AlsarenImage GetImage(int index)
        {
            if (_closed)
                throw new InvalidOperationException("ImageData closed.");
            if (_operationMode != OperationMode.Open)
                throw new InvalidOperationException("Can not open image under create mode.");
            // No lock is needed for this check, because in open mode ImageCount never changes
            // after construction.
            if (index >= ImageCount || index < 0)
                throw new IndexOutOfRangeException("Can not find image Data");
            AlsarenImage result;
            lock (_addGetLocker)
            {
                // The seek and the read happen under the same lock, so another caller cannot move
                // the shared position between them.
                _stream.Position = _imagePositionList[index];
                result = AlsarenImage.FromBytes(_reader.ReadBytes());
            }
            return result;
        }

        /// <summary>
        /// 关闭构造类，并按照创建模式进行写入操作。如果使用using语法或显式调用Dispose()方法可不执行该操作。
        /// </summary>
        public void Close()
        {
            if (!_closed)
            {
                lock (_addGetLocker)
                {
                    // When no images were added, no final file is produced, but the temp file is
                    // still deleted below.
                    if (_operationMode == OperationMode.Create && !string.IsNullOrWhiteSpace(_filePath) && ImageCount > 0)
                    {
                        using (var fileStream = File.Create(_filePath))
                        {
                            var fileWriter = new AlsarenStreamWriter(fileStream);
                            fileWriter.WriteString(Header);
                            fileWriter.WriteInt(Version);
                            fileWriter.WriteBytes(Probe.ToBytes());
                            fileWriter.WriteInt((int)ImageFormat);
                            fileWriter.WriteBytes(ExtendedData);
                            //修正矫正图片位置
                            var indexLength = (_imagePositionList.Count * 8) + 4;
                            // At this point the length equals the bytes written so far. With a
                            // 100-byte header and 3 images, imageOffset is 100+28 = 128, so temp
                            // offsets 0, 500 and 900 become 128, 628 and 1028.
                            var imageOffset = fileStream.Length + indexLength;
                            for (var index = 0; index < _imagePositionList.Count; index++)
                            {
                                // The list is rebased in place, which is correct only because
                                // _closed stops Close from running this a second time.
                                _imagePositionList[index] += imageOffset;
                            }
                            fileWriter.WriteLongs(_imagePositionList.ToArray());
                            // Rewinding to 0 makes the copied body start exactly at imageOffset,
                            // where the rebased offsets expect the first record.
                            _stream.Position = 0;
                            _stream.CopyTo(fileStream);
                        }
                    }
                    // In open mode this releases the source file. In create mode it must happen
                    // before the delete, since the temp file is still held open.
                    _stream?.Dispose();
                    if (_operationMode == OperationMode.Create && !string.IsNullOrWhiteSpace(_filePath))
                    {
                        // The temp file is removed only after its contents were copied, or
                        // immediately if no images were added.
                        File.Delete(_filePath + ".tmp");
                    }
                }
                // This flag is set only after everything above succeeds, so if writing throws, a
                // later Close retries. Afterwards AddImage and GetImage throw.
                _closed = true;
            }
        }

        /// <inheritdoc />
        protected void Dispose(bool disposing)
        {
            // The disposing argument is ignored, and cleanup is simply Close, which itself guards
            // against running twice.
            if (!this._disposed)
            {
                Close();
            }
            this._disposed = true;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
